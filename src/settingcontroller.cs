/*
 * Runs the settings scene, where two buttons flip the saved Music and Volume preferences between
 * "ON" and "OFF". An Off overlay sprite is shown over whichever setting is off, and a Back button
 * or the escape key returns to Menu. Awake sizes the button array and reads both preferences
 * before Start, which fills slots 1 and 2 through initializeSounds and then slot 0 with Back.
 * Update runs the shared tap animation, scaling each overlay along with its button. A finished
 * toggle returns its button to idle instead of leaving the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class settingcontroller : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip audioClick;
    void Awake()
    {
       // Replaces any inspector-assigned array with three empty slots before Start fills them.
       AnimObjArr= new GameObject[3];
      Variables.Scene="settings";
        // These values are read once for the initial overlays, while Update reads PlayerPrefs
        // afresh on every toggle.
        Volumes=PlayerPrefs.GetString("Volume");
        Musics=PlayerPrefs.GetString("Music");
    }

    public Vector3 FirstPos;
    public GameObject backg3120;
    public GameObject backg2960;
    public GameObject backg2560;
    public GameObject backg;

    public GameObject Volume;
    public GameObject Music;
    public GameObject Off;
    public GameObject Back;

public GameObject MusicOffObj;
public GameObject VolumeOffObj;
public GameObject OBJ;
public string Volumes;
public string Musics;
    public int[] ClickAnimation = new int[3];
    public bool[] reverse = new bool[3];
    public GameObject[] AnimObjArr = new GameObject[3];
    public float[] ClickAn = new float[3];



    // Start is called before the first frame update
    void Start()
    {

 
        initializeSounds();

         for(int i=0; i<3; i++){
            ClickAn[i] = 0.5f;
            reverse[i] = false;
            ClickAnimation[i] = 0;
         }

         OBJ=Off;
        Debug.Log("Music"+PlayerPrefs.GetString("Music"));
         Debug.Log("Volume"+PlayerPrefs.GetString("Volume"));
        if(Volumes=="OFF"){
            // Overlays use the buttons' x positions, -2 for Volume and 2 for Music.
            VolumeOffObj =Instantiate(OBJ, new Vector3(-2F, 0, -2), Quaternion.identity);
        }
         if(Musics=="OFF"){
             MusicOffObj =Instantiate(OBJ, new Vector3(2F, 0, -2), Quaternion.identity);
        }

         if(Variables.AspectRatio> 0.5142857F){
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

         AnimObjArr[0] =Instantiate(Back, new Vector3(5F, 10.5f, -2), Quaternion.identity);
    }
    void initializeSounds()
    {
        // Music goes in slot 1 and Volume in slot 2, and Update's toggle branches rely on that.
        AnimObjArr[1] =Instantiate(Music, new Vector3(2F, 0, -1), Quaternion.identity);
        

          AnimObjArr[2] =Instantiate(Volume, new Vector3(-2F, 0, -1), Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
          // Escape leaves at once without the tap animation.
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

              if(myTouch.phase==TouchPhase.Began)
            {
                FirstPos=Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
               for(int i = 0; i < 3; i++)
                  {
                   // The sprite's height is used for both axes, so each hit area is a square of
                   // side height/100 around the button's centre.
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
           
      for(int i = 0; i < 3; i++)
      {
         if(ClickAnimation[i]==1)
         {
            if(reverse[i]==false)
                {
                    AnimObjArr[i].gameObject.transform.localScale -= new Vector3(0.02f, 0.02f,0.0F);
                    // The overlay shrinks and grows with its button so the two stay the same size
                    // during the animation.
                    if(i==1 && MusicOffObj!=null ){
                         MusicOffObj.gameObject.transform.localScale -= new Vector3(0.02f, 0.02f,0.0F);
                    }
                     if(i==2 && VolumeOffObj!=null ){
                         VolumeOffObj.gameObject.transform.localScale -= new Vector3(0.02f, 0.02f,0.0F);
                    }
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
                     if(i==1 && MusicOffObj!=null){
                         MusicOffObj.gameObject.transform.localScale += new Vector3(0.02f, 0.02f,0.0F);
                    }
                     if(i==2 && VolumeOffObj!=null ){
                         VolumeOffObj.gameObject.transform.localScale += new Vector3(0.02f, 0.02f,0.0F);
                    }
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
      for(int i = 0; i < 3; i++)
      {
     
      
      if(ClickAnimation[i]==2 && i==0)
         {
          
             Variables.Scene="Menu";
            SceneManager.LoadScene("Menu");
         }

         if(ClickAnimation[i]==2 && i==1)
         {
           // Only the exact values "ON" and "OFF" are flipped. A key never written matches neither
           // and is left unchanged, though the button still resets and CheckSound is still raised.
           if(PlayerPrefs.GetString("Music") == "ON"){
               PlayerPrefs.SetString("Music", "OFF");
              MusicOffObj =Instantiate(Off, new Vector3(2F, 0, -2), Quaternion.identity);
           }else if(PlayerPrefs.GetString("Music") == "OFF"){
               PlayerPrefs.SetString("Music", "ON");
                // After Destroy the field still holds the reference, but Unity's overloaded !=
                // treats a destroyed object as null, so the scaling steps skip it.
                Destroy(MusicOffObj);
           }
           
          // Resetting to idle keeps the scene open and lets the button be tapped again. Without
          // it, state 2 would toggle the setting on every frame.
          ClickAn[i] = 0.5f;
          reverse[i] = false;
          ClickAnimation[i] = 0;
         
             // PlayerPrefs.Save writes the change to storage immediately rather than waiting for
             // the app to quit.
             PlayerPrefs.Save();
              // This flag is raised only after a music toggle, not a volume toggle.
              Variables.CheckSound=1;
         }
         if(ClickAnimation[i]==2 && i==2)
         {
            if(PlayerPrefs.GetString("Volume") == "ON"){
                PlayerPrefs.SetString("Volume", "OFF"); 
              VolumeOffObj=Instantiate(Off, new Vector3(-2F, 0, -2), Quaternion.identity);
            }else if(PlayerPrefs.GetString("Volume") == "OFF"){
                PlayerPrefs.SetString("Volume", "ON");
                Destroy(VolumeOffObj);
            }
            
                ClickAn[i] = 0.5f;
          reverse[i] = false;
          ClickAnimation[i] = 0;
             // The volume toggle is saved in the same way, and Update's click sound checks it from
             // the next tap on.
             PlayerPrefs.Save();
         }
            
      }
    }
}
