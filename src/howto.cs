/*
 * Drives the how-to-play screen. Start picks a background prefab by the aspect ratio stored in
 * Variables and spawns the instructions image, the back button and the background. Each frame,
 * Escape goes straight to the Menu scene, while a touch on the back button plays a click when
 * Volume is ON and starts a shrink-then-grow animation that ends by loading Menu. The one-element
 * arrays hold that animation's state, with index 0 for the back button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class howto : MonoBehaviour
{

    public AudioSource audioSource;
    public AudioClip audioClick;
    public Vector3 FirstPos;
    public GameObject backg3120;
    public GameObject backg2960;
    public GameObject backg2560;
    public GameObject backg;
    public GameObject Back;
    public GameObject HowtoPlayIm;
    /// <summary>
    /// Animation state per button: 0 idle, 1 animating, 2 finished and ready to change scene.
    /// </summary>
    public int[] ClickAnimation = new int[1];
    public bool[] reverse = new bool[1];
    public GameObject[] AnimObjArr = new GameObject[1];
    /// <summary>
    /// Countdown for each animation half; it starts at 0.5 and drops 0.1 per frame, so each half
    /// lasts about five frames.
    /// </summary>
    public float[] ClickAn = new float[1];

    void Start()
    {
        for (int i = 0; i < 1; i++)
        {
            ClickAn[i] = 0.5f;
            reverse[i] = false;
            ClickAnimation[i] = 0;

        }
        if (Variables.AspectRatio > (18f / 35f))
        {
            backg = backg2560;
        }
        else
        {
            // Both bands from 18/37 up to 18/35 share backg2960, and every narrower ratio uses
            // backg3120.
            if (Variables.AspectRatio == (18f / 37f) || Variables.AspectRatio == (1f / 2f)
              || (Variables.AspectRatio <= (18f / 35f) && Variables.AspectRatio > (1f / 2f))
              || (Variables.AspectRatio < (1f / 2f) && Variables.AspectRatio > (18f / 37f)))
            {
                backg = backg2960;
            }
            else
            {
                if (Variables.AspectRatio == (6f / 13f) || (Variables.AspectRatio <= (9f / 19f)
                             && Variables.AspectRatio > (6f / 13f)))
                {
                    backg = backg3120;
                }
                else
                {
                    backg = backg3120;
                }
            }

        }

        Instantiate(HowtoPlayIm, new Vector3(0f, 0f, -3f), Quaternion.identity);

        // The back button is kept in AnimObjArr so Update can hit-test and scale it.
        AnimObjArr[0] = Instantiate(Back, new Vector3(5f, 10.5f, -2f), Quaternion.identity);

        Instantiate(backg, new Vector3(0f, 0f, 0f), Quaternion.identity);

    }

    void Update()
    {
        // Escape leaves without playing the button animation.
        if (Input.GetKeyDown("escape"))
        {
            audioSource.clip = audioClick;
            if (PlayerPrefs.GetString("Volume") == "ON")
                audioSource.Play();
            Variables.Scene = "Menu";
            SceneManager.LoadScene("Menu");
        }

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                FirstPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                for (int i = 0; i < 1; i++)
                {
                    // Uses half the sprite's pixel height over 100 for both axes, which assumes
                    // 100 pixels per world unit and ignores scale; a 120-pixel-high sprite gives a
                    // 0.6-unit half-size square.
                    float halfWidth = AnimObjArr[i].GetComponent<SpriteRenderer>().sprite.rect.height / 200;
                    if (Mathf.Abs(FirstPos.x - AnimObjArr[i].gameObject.transform.position.x) <= halfWidth &&
                        Mathf.Abs(FirstPos.y - AnimObjArr[i].gameObject.transform.position.y) <= halfWidth)
                    {
                        ClickAnimation[i] = 1;
                        audioSource.clip = audioClick;
                        if (PlayerPrefs.GetString("Volume") == "ON")
                            audioSource.Play();
                    }


                }
            }
        }

        for (int i = 0; i < 1; i++)
        {
            if (ClickAnimation[i] == 1)
            {

                if (!reverse[i])
                {
                    AnimObjArr[i].gameObject.transform.localScale -= new Vector3(0.02f, 0.02f, 0);
                    ClickAn[i] -= 0.1f;
                }

                // When the shrink half ends, reverse flips and the grow step below runs in the
                // same frame.
                if (ClickAn[i] <= 0)
                {
                    reverse[i] = true;
                    ClickAn[i] = 0.5f;
                }
                if (reverse[i])
                {
                    AnimObjArr[i].gameObject.transform.localScale += new Vector3(0.02f, 0.02f, 0);
                    ClickAn[i] -= 0.1f;
                    if (ClickAn[i] <= 0)
                    {
                        // After the grow steps the scale is roughly back where it started, having
                        // lost and regained about 0.1 on each axis.
                        reverse[i] = false;
                        //change scene
                        ClickAnimation[i] = 2;
                        ClickAn[i] = 0.5f;
                    }
                }
            }
        }
        for (int i = 0; i < 1; i++)
        {
            // Runs in the same frame the animation finishes, so Menu loads right after the last
            // grow step.
            if (ClickAnimation[i] == 2)
            {
                if (i == 0)
                {

                    Variables.Scene = "Menu";
                    SceneManager.LoadScene("Menu");
                }



            }

        }



    }

}
