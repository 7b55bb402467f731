/*
 * Runs the main menu. Start stores the screen size and aspect ratio in Variables, spawns a
 * background prefab and four buttons. Update turns a tap into the shared shrink-and-grow animation
 * before switching scene. Play resumes at the highest unlocked stage with its saved level, while
 * the other buttons open stage select, settings and how-to-play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip audioClick;
    void Awake()
    {
       
      Variables.Scene="menu";
    }

    public Vector3 FirstPos;
    public GameObject stage16_9;
    public GameObject stage18_5_9;
    public GameObject stage19_5_9;
    public GameObject background;

    public GameObject PlayS;
    public GameObject SettingsS;
    public GameObject InstS;
    public GameObject FacebookS;

    public GameObject HowToPlayS;
    public GameObject Levels;
    public GameObject Play;

    public int[] ClickAnimation = new int[4];
    public bool[] reverse = new bool[4];
    public GameObject[] AnimObjArr = new GameObject[4];
    public float[] ClickAn = new float[4];
    // Start is called before the first frame update
    void Start()
    {
       Variables.ScreenH= Screen.height;
       Variables.ScreenW= Screen.width;
       // The cast happens before dividing so the ratio is a float: 1080 by 1920 gives 0.5625, not
       // integer 0.
       Variables.AspectRatio=  (float)Screen.width/Screen.height;
        ClickAn[0] = 0.5f;
        ClickAn[1] = 0.5f;
        ClickAn[2] = 0.5f;
        ClickAn[3] = 0.5f;
 
        reverse[0] = false;
        reverse[1] = false;
        reverse[2] = false;
        reverse[3] = false;
 
        ClickAnimation[0] = 0;
        ClickAnimation[1] = 0;
        ClickAnimation[2] = 0;
        ClickAnimation[3] = 0;
 
      
        GameObject go=null;
         // This check uses >=, where the other scenes use >, so a ratio of exactly 0.5142857 picks
         // the 16:9 prefab here. Ratios from 0.4864865 up to that value pick 18.5:9, and narrower
         // ones pick 19.5:9.
         if(Variables.AspectRatio>= 0.5142857F){
            go=stage16_9;
        }else if(Variables.AspectRatio==0.4864865F || Variables.AspectRatio==0.5F
            || (Variables.AspectRatio<=0.5142857F && Variables.AspectRatio>0.5F)
            || (Variables.AspectRatio<0.5F && Variables.AspectRatio>0.4864865F)
         ){
           go=stage18_5_9;
        }else if(Variables.AspectRatio==0.46153846F || (Variables.AspectRatio<=0.47368422F && Variables.AspectRatio>0.46153846F) ){
            go=stage19_5_9;
        }
        else{
            go=stage19_5_9;
        }
         background =Instantiate(go, new Vector3(0, 0, 0), Quaternion.identity);
        
         // Slot order decides the action in Update: 0 is Play, 1 is stage select, 2 is Settings
         // and 3 is How to Play.
         AnimObjArr[0] =Instantiate(PlayS, new Vector3(0, -2.64F, -2), Quaternion.identity);
         
        
         AnimObjArr[1]= Instantiate(Levels, new Vector3(-2.318F, -8.34F, -2), Quaternion.identity);
         
        
         AnimObjArr[2] = Instantiate(SettingsS, new Vector3(1.57F, -8.62F, -2), Quaternion.identity);


         AnimObjArr[3]= Instantiate(HowToPlayS, new Vector3(4.81F, -6.4F, -2), Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            // Escape quits the application from the menu instead of changing scene.
            Application.Quit();
        }
        if (Input.touchCount > 0)
        {
            Touch myTouch = Input.GetTouch(0);

              if(myTouch.phase==TouchPhase.Began)
            {
                FirstPos=Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
               for(int i = 0; i < 4; i++)
                  {
                   // The sprite's height is used for both axes, so each hit area is a square. A
                   // sprite 300 pixels tall accepts taps within 1.5 units of its centre in both
                   // directions.
                   float halfWidth=AnimObjArr[i].GetComponent<SpriteRenderer>().sprite.rect.height/200.0F;
                      
                     if(Mathf.Abs(FirstPos.x-AnimObjArr[i].gameObject.transform.position.x) <= halfWidth)
                     {
                          if(Mathf.Abs(FirstPos.y-AnimObjArr[i].gameObject.transform.position.y) <= halfWidth)
                    {
                        ClickAnimation[i]=1;
                       
                        audioSource.clip = audioClick;
                        if(PlayerPrefs.GetString("Volume") == "ON"){
                          audioSource.Play();
                        }
                    }
                     }

               
                  }
            }
            
            }
           
      // This runs the same countdown as the other scenes. A button reaches state 2 after equal
      // numbers of 0.02 shrink and grow steps, leaving its scale unchanged.
      for(int i = 0; i < 4; i++)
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
      for(int i = 0; i < 4; i++)
      {

      
      if(ClickAnimation[i]==2 && i==0)
         {
             int level=1;
            int stageNum=1;
            // Stage 3 is checked before stage 2, so the highest stage saved exactly as "unlocked"
            // wins, and any other value falls through to stage 1. A missing level key reads as 0
            // from PlayerPrefs.GetInt.
            string Stage3 = PlayerPrefs.GetString("Stage3");
                string Stage2 = PlayerPrefs.GetString("Stage2");
                string Stage1 = PlayerPrefs.GetString("Stage1");
             if(Stage3=="unlocked"){
                  level=PlayerPrefs.GetInt("S3level");
                  stageNum=3;
             }else if(Stage2=="unlocked"){
                  level=PlayerPrefs.GetInt("S2level");
                  stageNum=2;
             }else{
                    level=PlayerPrefs.GetInt("S1level");
                   stageNum=1;
             }
            
             Variables.Stage=stageNum;
             Variables.StageLv=level;
             // RandomStage is cleared so SampleScene loads the saved level rather than a random
             // board.
             Variables.RandomStage=false;
             Variables.Scene="SampleScene";
            SceneManager.LoadScene("SampleScene");
         }

         if(ClickAnimation[i]==2 && i==1)
         {
           
             Variables.Scene="StageLevels";
            SceneManager.LoadScene("StageLevels");
         }
         if(ClickAnimation[i]==2 && i==2)
         {
            
             Variables.Scene="Settings";
            SceneManager.LoadScene("Settings");
         }
            if(ClickAnimation[i]==2 && i==3)
         {
            
             Variables.Scene="HowToPlay";
            SceneManager.LoadScene("HowToPlay");
         }
         
      }
    }
}
