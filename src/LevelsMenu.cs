/*
 * Builds the level-select screen for the stage in Variables.Stage and turns taps into scene loads.
 * Start spawns a back button and one button per level in two interleaved passes. It picks the
 * current, open or locked prefab for each button from the unlocked count saved in PlayerPrefs,
 * then chooses a background by aspect ratio. Update plays click sounds, runs a frame-by-frame
 * shrink-then-grow animation per tapped button, and loads SampleScene or StageLevels when that
 * animation ends. AnimObjArr, NumbersObj, ClickAnimation, reverse and ClickAn are parallel
 * per-button arrays, with the back button at objs - 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelsMenu : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip audioClick, audioClickLocked;
    public GameObject level, Lockedlevel, Curlevel, Back, StageLabel, backg3120, backg2960, backg2560, backg, Lock;
    public GameObject[] Numbers, NumbersObj;
    public Vector3 FirstPos;
    public GameObject[] AnimObjArr;
    /// <summary>
    /// Holds the per-button state: -1 is locked and never animates, 0 is idle, 1 is animating after
    /// a tap, and 2 is finished, which makes Update load a scene.
    /// </summary>
    public int[] ClickAnimation;
    /// <summary>
    /// Stays false during the shrink phase and true during the grow phase. ClickAn counts each
    /// phase down from 0.5 in steps of 0.1 per frame.
    /// </summary>
    public bool[] reverse;
    public float[] ClickAn;
    /// <summary>
    /// Counts the buttons including back. The Inspector value is kept only for stage 1; every other
    /// stage forces 15, meaning 14 levels plus back.
    /// </summary>
    public int objs;
    void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        int stagelevel = Variables.Stage;
        if (Variables.Stage != 1)
        {
            objs = 15;
        }
        // The Inspector-sized arrays must hold at least objs entries, or these writes throw.
        for (int i = 0; i < objs; i++)
        {
            ClickAn[i] = 0.5f;
            reverse[i] = false;
            ClickAnimation[i] = 0;
        }
        float GridYPos = -3.5f, GridXPos = -3.5f;
        int trueNum = 0;
        AnimObjArr[objs - 1] = Instantiate(Back, new Vector3(5f, 10.5f, -2f), Quaternion.identity);
        // With objs of 13, each pass lays out three rows. Otherwise GridYPos drops to -8.5, and
        // the first pass gets a fourth row at the bottom.
        int end = 2;
        if (objs != 13)
        {
            end = 3;
            GridYPos -= 5;
        }
        // Each row places two buttons, then trueNum skips 2. This pass therefore fills indices
        // 0,1,4,5,8,9 (and 12,13 with four rows) at x -1.5 and 3.5, with y values 6.5, 1.5, -3.5
        // (and -8.5).
        for (int i = end; i >= 0; i--)
        {
            for (int j = 0; j < 2; j++)
            {
                // The saved value is the highest unlocked level number. A missing key gives 0, so
                // every button locks. The newest level uses Curlevel only when CurLev matches
                // "stage,n", for example "2,5".
                if (trueNum + 1 == PlayerPrefs.GetInt("S" + stagelevel + "level"))
                {
                    if (PlayerPrefs.GetString("CurLev") == "" + stagelevel + "," + (trueNum + 1))
                        AnimObjArr[trueNum] = Instantiate(Curlevel, new Vector3(-1.5f + j * 5, GridYPos + i * 5, -2), Quaternion.identity);
                    else
                        AnimObjArr[trueNum] = Instantiate(level, new Vector3(-1.5f + j * 5, GridYPos + i * 5, -2), Quaternion.identity);
                }
                else if (trueNum + 1 < PlayerPrefs.GetInt("S" + stagelevel + "level"))
                    AnimObjArr[trueNum] = Instantiate(level, new Vector3(-1.5f + j * 5, GridYPos + i * 5, -2), Quaternion.identity);
                else if (trueNum + 1 > PlayerPrefs.GetInt("S" + stagelevel + "level"))
                    AnimObjArr[trueNum] = Instantiate(Lockedlevel, new Vector3(-1.5f + j * 5, GridYPos + i * 5, -2), Quaternion.identity);

                // Numbers is indexed by level number, so Numbers[0] goes unused and the array
                // needs objs entries. Locked buttons get a Lock sprite and state -1 instead, and
                // their NumbersObj slot is never set.
                if (trueNum + 1 <= PlayerPrefs.GetInt("S" + stagelevel + "level"))
                    NumbersObj[trueNum] = Instantiate(Numbers[trueNum + 1], new Vector3(-1.5f + j * 5, GridYPos + i * 5, -3), Quaternion.identity);
                else
                {
                    Instantiate(Lock, new Vector3(-1.5f + j * 5, GridYPos + i * 5, -3), Quaternion.identity);
                    ClickAnimation[trueNum] = -1;
                }
                trueNum++;
            }
            trueNum += 2;
        }
        // The second pass fills indices 2,3,6,7,10,11 at x -4 and 1 and y = -6 + 5i, giving rows
        // at 4, -1 and -6. These sit between the first pass's rows.
        trueNum = 2;
        for (int i = 2; i >= 0; i--)
        {
            for (int j = 0; j < 2; j++)
            {
                if (trueNum + 1 == PlayerPrefs.GetInt("S" + stagelevel + "level"))
                {
                    if (PlayerPrefs.GetString("CurLev") == "" + stagelevel + "," + (trueNum + 1))
                        AnimObjArr[trueNum] = Instantiate(Curlevel, new Vector3(-4 + j * 5, -2.5f + GridXPos + i * 5, -2), Quaternion.identity);
                    else
                        AnimObjArr[trueNum] = Instantiate(level, new Vector3(-4 + j * 5, -2.5f + GridXPos + i * 5, -2), Quaternion.identity);
                }
                else if (trueNum + 1 < PlayerPrefs.GetInt("S" + stagelevel + "level"))
                    AnimObjArr[trueNum] = Instantiate(level, new Vector3(-4 + j * 5, -2.5f + GridXPos + i * 5, -2), Quaternion.identity);
                else if (trueNum + 1 > PlayerPrefs.GetInt("S" + stagelevel + "level"))
                    AnimObjArr[trueNum] = Instantiate(Lockedlevel, new Vector3(-4 + j * 5, -2.5f + GridXPos + i * 5, -2), Quaternion.identity);

                if (trueNum + 1 <= PlayerPrefs.GetInt("S" + stagelevel + "level"))
                    NumbersObj[trueNum] = Instantiate(Numbers[trueNum + 1], new Vector3(-4 + j * 5, -2.5f + GridXPos + i * 5, -3), Quaternion.identity);
                else
                {
                    Instantiate(Lock, new Vector3(-4 + j * 5, -2.5f + GridXPos + i * 5, -3), Quaternion.identity);
                    ClickAnimation[trueNum] = -1;
                }
                trueNum++;
            }
            trueNum += 2;
        }
        // A 9:16 screen (0.5625) takes backg2560, as does any ratio from about 0.545 to 0.6.
        // Ratios from about 0.486 up to 0.514 take backg2960, and everything else falls through to
        // backg3120.
        if (Variables.AspectRatio == 0.5625f || (Variables.AspectRatio <= 0.6f && Variables.AspectRatio >= 0.54545456f))
            backg = backg2560;
        else if (Variables.AspectRatio == 0.4864865f || Variables.AspectRatio == 0.5f || (Variables.AspectRatio <= 0.51428574f && Variables.AspectRatio > 0.5f) || (Variables.AspectRatio < 0.5f && Variables.AspectRatio > 0.4864865f))
            backg = backg2960;
        else if (Variables.AspectRatio == 0.46153846f || (Variables.AspectRatio <= 0.47368422f && Variables.AspectRatio > 0.46153846f))
            backg = backg3120;
        else
            backg = backg3120;
        Instantiate(backg, new Vector3(0f, 0f, 0f), Quaternion.identity);
        Instantiate(StageLabel, new Vector3(0f, 10.5f, -2f), Quaternion.identity);
    }
    int GetNumObject(int a, int n)
    {
        // Returns the decimal digit of n at position a, counting from the right with 0 as the ones
        // place. The loop runs a + 1 times. For a = 1 and n = 357, it reads 7 and then 5, and
        // returns 5. A negative a returns -1, and a position past the last digit returns 0.
        int end = -1;
        while (a >= 0)
        {
            a--;
            end = n % 10;
            n = n / 10;
        }
        return end;
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            audioSource.clip = audioClick;
            if (PlayerPrefs.GetString("Volume") == "ON")
                audioSource.Play();
            Variables.Scene = "StageLevels";
            SceneManager.LoadScene("StageLevels");
        }
        // Only the first touch is read, and only in its Began phase.
        if (Input.touchCount > 0) //if there is any touch
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                FirstPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                for (int i = 0; i < objs; i++)
                {
                    // The hit test is a square centred on the button, with a half-size taken from
                    // the sprite's pixel height. A 200-pixel sprite gives 0.6 world units for a
                    // level and 1.0 for the back button.
                    float scale = AnimObjArr[i].GetComponent<SpriteRenderer>().sprite.rect.height;
                    if (i < objs - 1)
                        scale = ((scale / 200) * 0.6f);
                    else scale /= 200;
                    if (Mathf.Abs(FirstPos.x - AnimObjArr[i].gameObject.transform.position.x) <= scale)
                    {
                        if (Mathf.Abs(FirstPos.y - AnimObjArr[i].gameObject.transform.position.y) <= scale)
                        {
                            // Locked buttons only play the locked sound and never change state.
                            if (ClickAnimation[i] != -1)
                            {
                                ClickAnimation[i] = 1;
                                audioSource.clip = audioClick;
                                if (PlayerPrefs.GetString("Volume") == "ON")
                                    audioSource.Play();
                            }
                            else
                            {
                                audioSource.clip = audioClickLocked;
                                if (PlayerPrefs.GetString("Volume") == "ON")
                                    audioSource.Play();
                            }
                        }
                    }
                }
            }
        }
        // While shrinking, scale drops by 0.02 per frame until ClickAn reaches zero, roughly five
        // frames. On that same frame reverse flips and the button starts growing by the same
        // steps, then state 2 is set. Timing counts frames, so the duration depends on frame rate.
        // The back button has no number object, so only its own scale changes.
        for (int i = 0; i < objs; ++i)
        {
            if (ClickAnimation[i] == 1)
            {
                if (!reverse[i])
                {
                    AnimObjArr[i].gameObject.transform.localScale -= new Vector3(0.02f, 0.02f, 0);
                    if (i < objs - 1)
                        NumbersObj[i].gameObject.transform.localScale -= new Vector3(0.02f, 0.02f, 0);
                    ClickAn[i] -= 0.1f;
                }
                if (ClickAn[i] <= 0)
                {
                    reverse[i] = true;
                    ClickAn[i] = 0.5f;
                }
                if (reverse[i])
                {
                    AnimObjArr[i].gameObject.transform.localScale += new Vector3(0.02f, 0.02f, 0);
                    if (i < objs - 1)
                        NumbersObj[i].gameObject.transform.localScale += new Vector3(0.02f, 0.02f, 0);
                    ClickAn[i] -= 0.1f;
                    if (ClickAn[i] <= 0)
                    {
                        reverse[i] = false;
                        ClickAnimation[i] = 2;
                        ClickAn[i] = 0.5f;
                    }
                }
            }
        }
        // A finished level button stores its 1-based level number, clears the random-level fields
        // and loads SampleScene. The back button at objs - 1 loads StageLevels.
        for (int i = 0; i < objs; i++)
        {
            if (ClickAnimation[i] == 2)
            {
                if (i < objs - 1)
                {
                    Variables.StageLv = i + 1;
                    Variables.RandomLevel = "";
                    Variables.RandomStage = false;
                    SceneManager.LoadScene("SampleScene");
                }
                if (i == objs - 1)
                    SceneManager.LoadScene("StageLevels");
            }
        }
    }
}
