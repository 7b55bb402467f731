/*
 * Runs the stage-select scene. Start reads the saved lock state of stages 2 and 3, spawns the lock
 * sprites, the five buttons and a background chosen by aspect ratio. Update turns a tap on a
 * button into a short shrink-and-grow animation and then loads that button's scene. The per-button
 * arrays share one index, and ClickAnimation holds the state: 0 is idle, 1 is animating, and 2
 * means finished, which triggers the scene switch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Stage select: Back, three stage buttons and the random-board button, with locks over stages 2
/// and 3 while their saved value is "locked".
/// </summary>
public class StageLevels : MonoBehaviour
{
    public AudioSource audioSource;
   public AudioClip audioClick;
    public AudioClip audioClickLocked;
    void Awake()
    {
       
      Variables.Scene="StageLevels";
    }

    public Vector3 FirstPos;
    public GameObject backg3120;
    public GameObject backg2960;
    public GameObject backg2560;
    public GameObject backg;
    public GameObject Stage56;
    public GameObject Stage66;
    public GameObject Stage76;
    public GameObject StageRandom56;
    public GameObject Back;
    public GameObject Lock;

  public  string Stage2;
  public  string Stage3;
    /// <summary>
    /// Arrays hold five slots: Back, the three stages, and the random-board button at index 4.
    /// </summary>
    public int[] ClickAnimation = new int[5];
    public bool[] reverse = new bool[5];
    public GameObject[] AnimObjArr = new GameObject[5];
    /// <summary>
    /// Countdown for each half of a button's tap animation. It starts at 0.5 and loses 0.1 per
    /// frame until it reaches zero or below.
    /// </summary>
    public float[] ClickAn = new float[5];
    // Start is called before the first frame update
    void Start()
    {

        ClickAn[0] = 0.5f;
        ClickAn[1] = 0.5f;
        ClickAn[2] = 0.5f;
        ClickAn[3] = 0.5f;
        ClickAn[4] = 0.5f;
 
        reverse[0] = false;
        reverse[1] = false;
        reverse[2] = false;
        reverse[3] = false;
        reverse[4] = false;
 
        ClickAnimation[0] = 0;
        ClickAnimation[1] = 0;
        ClickAnimation[2] = 0;
        ClickAnimation[3] = 0;
        ClickAnimation[4] = 0;
 
        // Lock state is read once here, and Update compares these cached strings. Only the exact
        // value "locked" shows a lock and blocks the stage.
        Stage2 = PlayerPrefs.GetString("Stage2");
        Stage3 = PlayerPrefs.GetString("Stage3");
        if(Stage2=="locked"){
            // The lock sprites sit at the heights of the Stage66 and Stage76 buttons, to their
            // left.
            Instantiate(Lock, new Vector3(-2.5f, 0.5f, -3), Quaternion.identity);
        }
        if(Stage3=="locked"){
            Instantiate(Lock, new Vector3(-2.5f, -4, -3), Quaternion.identity);
        }
        

         // Index order matters: Update maps slot 0 to Menu, slots 1 to 3 to the three stages and
         // slot 4 to the random board.
         AnimObjArr[0] =Instantiate(Back, new Vector3(5F, 10.5f, -2), Quaternion.identity);
         
         AnimObjArr[1]= Instantiate(Stage56, new Vector3(0f, 5f, -2), Quaternion.identity);

         AnimObjArr[2]= Instantiate(Stage66, new Vector3(0f, 0.5f, -2), Quaternion.identity);

         AnimObjArr[3]= Instantiate(Stage76, new Vector3(0f, -4f, -2), Quaternion.identity);

         AnimObjArr[4]= Instantiate(StageRandom56, new Vector3(0f, -8.5f, -2), Quaternion.identity);
         // Aspect ratio is width over height, set by the menu. A ratio above 0.5142857 picks the
         // 2560 background, 0.4864865 through 0.5142857 picks 2960, and anything narrower picks
         // 3120. For example, 1080x1920 gives 0.5625, 1080x2160 gives 0.5 and 1080x2400 gives
         // 0.45.
         if(Variables.AspectRatio>0.5142857F){
            backg=backg2560;
        }else if(Variables.AspectRatio==0.4864865F || Variables.AspectRatio==0.5F
            || (Variables.AspectRatio<=0.5142857F && Variables.AspectRatio>0.5F)
            || (Variables.AspectRatio<0.5F && Variables.AspectRatio>0.4864865F)
         ){
           backg=backg2960;
        }else if(Variables.AspectRatio==0.46153846F || (Variables.AspectRatio<=0.47368422F && Variables.AspectRatio>0.46153846F) ){
            backg=backg3120;
        }
        else{
            backg=backg3120;
        }
         Instantiate(backg, new Vector3(0, 0, 0), Quaternion.identity);

        
        
        

        
    }

    // Update is called once per frame
    void Update()
    {
        // Escape leaves at once without the tap animation, starting the click sound just before
        // the scene load.
        if (Input.GetKeyDown("escape"))
        {
             audioSource.clip = audioClick;
                        if(PlayerPrefs.GetString("Volume") == "ON"){
                          audioSource.Play();
                        }
             Variables.Scene="Menu";
            SceneManager.LoadScene("Menu");
        }
        if (Input.touchCount > 0)
        {
            Touch myTouch = Input.GetTouch(0);

              // Only the first touch, on the frame it begins, is hit-tested against all five
              // buttons.
              if(myTouch.phase==TouchPhase.Began)
            {
                FirstPos=Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
               for(int i = 0; i < 5; i++)
                  {
                     
                        Rect rect = AnimObjArr[i].GetComponent<SpriteRenderer>().sprite.rect;
                       
                     // Half-extents are the sprite's pixel size divided by 200, which is half its
                     // world size at 100 pixels per unit and scale 1. A 400x200 sprite accepts
                     // taps within 2 units horizontally and 1 unit vertically of its centre.
                     float halfWidth=rect.width/200.0F;
                   
                      float halfHeight=AnimObjArr[i].GetComponent<SpriteRenderer>().sprite.rect.height/200.0F;
                  
                     if(Mathf.Abs(FirstPos.x-AnimObjArr[i].gameObject.transform.position.x) <= halfWidth)
                     {
                          if(Mathf.Abs(FirstPos.y-AnimObjArr[i].gameObject.transform.position.y) <= halfHeight)
                          {
                                
                                ClickAnimation[i]=1;
                                // Locked stages are put back to idle right after the tap, so they
                                // never reach state 2 and never load. Only the sound tells the
                                // player the tap registered.
                                if(Stage2=="locked"){
                                    ClickAnimation[2]=0;
                                }
                                if(Stage3=="locked"){
                                    ClickAnimation[3]=0;
                                }
                                if(i>0){
                                    // Button index i reads the key "Stage"+i, so slots 1 to 3
                                    // check Stage1 to Stage3 and slot 4 reads Stage4.
                                    if(PlayerPrefs.GetString("Stage"+i) != "locked"){
                                       
                                        audioSource.clip = audioClick;
                                        if(PlayerPrefs.GetString("Volume") == "ON"){
                                            audioSource.Play();
                                        }
                                    }else{
                                        
                                        audioSource.clip = audioClickLocked;
                                        if(PlayerPrefs.GetString("Volume") == "ON"){
                                            audioSource.Play();
                                        }
                                    }
                                }else{
                                   
                                    audioSource.clip = audioClick;
                                    if(PlayerPrefs.GetString("Volume") == "ON"){
                                    audioSource.Play();
                                     }
                                }
                          }
                     }

               
                  }
            }
            
            }
           
      // Both halves start at 0.5 and subtract the same 0.1 until at or below zero. Shrink and grow
      // therefore apply the same number of 0.02 steps, and the scale ends where it started. The
      // frame that finishes shrinking also runs the first grow step.
      for(int i = 0; i < 5; i++)
      {
         if(ClickAnimation[i]==1)
         {
            if(reverse[i]==false)
                {
                    AnimObjArr[i].gameObject.transform.localScale -= new Vector3(0.02f, 0.02f,0.0F);
                        ClickAn[i] -= 0.1f;
                }
            if(ClickAn[i] <=0.0F)
                {
                    reverse[i]=true;
                    ClickAn[i] = 0.5f;
                }
            if(reverse[i]==true)
                {
                    AnimObjArr[i].gameObject.transform.localScale += new Vector3(0.02f, 0.02f,0.0F);
                    ClickAn[i] -= 0.1f;
                    if(ClickAn[i] <=0.0F)
                    {
                        reverse[i]=false;
                        ClickAnimation[i]=2;
                        ClickAn[i] = 0.5f;
                    }
                }
         }
      }
      // State 2 triggers the load, and each branch records its target in Variables first so the
      // next scene can read which stage to show.
      for(int i = 0; i < 5; i++)
      {
      
      if(ClickAnimation[i]==2 && i==0)
         {
          
             Variables.Scene="Menu";
            SceneManager.LoadScene("Menu");
         }

         if(ClickAnimation[i]==2 && i==1)
         {
                Variables.Stage=1;
             Variables.Scene="Stage56";
            SceneManager.LoadScene("Stage56");
         }

         if(ClickAnimation[i]==2 && i==2)
         {
                Variables.Stage=2;
             Variables.Scene="Stage66";
            SceneManager.LoadScene("Stage66");
         }

         if(ClickAnimation[i]==2 && i==3)
         {
            Variables.Stage=3;
             Variables.Scene="Stage76";
            SceneManager.LoadScene("Stage76");
         }
            
            
            if(ClickAnimation[i]==2 && i==4)
         {
            
            // The random board reuses SampleScene with stage 1, sets RandomStage and clears
            // RandomLevel.
            Variables.Stage=1;
             Variables.Scene="SampleScene";
              Variables.RandomStage=true;
              Variables.RandomLevel="";
            SceneManager.LoadScene("SampleScene");
         }
      }
    }
}
