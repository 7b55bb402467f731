/*
 * Runs a single persistent music player that exists only in "SampleScene" and destroys itself in
 * any other active scene. Awake assigns the clip, keeps only the first instance, and starts
 * looping playback at the volume the "Music" preference gives. Update reapplies that preference
 * when Variables.CheckSound is 1, and lowers the volume while Variables.GameSoundPause is 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class backgSoundd : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip BackgAudio;
    public bool AudioStarted = false;
    public static backgSoundd Instance{
        get{return instance;}
    }

    private  static backgSoundd instance;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    void Awake(){
        audioSource.clip = BackgAudio;
        if(instance != null && instance != this){
            Destroy(this.gameObject);
            return;
        }
        else instance = this;
        audioSource.Play();
        audioSource.loop = true;
         DontDestroyOnLoad(gameObject);

         if(PlayerPrefs.GetString("Music") == "OFF"){
            audioSource.volume = 0;
        }
        if(PlayerPrefs.GetString("Music") == "ON"){
            audioSource.volume = 1;
        }

     Variables.CheckSound = 0;
    }
    // Update is called once per frame
    void Update()
    {

        if (SceneManager.GetActiveScene().name != "SampleScene") {
            Destroy(this.gameObject);
        }

       

        if(Variables.CheckSound == 1){
            if(PlayerPrefs.GetString("Music") == "OFF"){
                audioSource.volume = 0;
            }

        if(PlayerPrefs.GetString("Music") == "ON"){
            audioSource.volume = 1;
        }
             Variables.CheckSound = 0;
         }

        // With music ON, a pause lowers the volume to 0.3 on each frame. If returnGameSoundPause
        // is also 1, the inner block raises it back to 1 in the same frame and clears
        // GameSoundPause, which ends the lowering. returnGameSoundPause itself is not reset here.
        if(Variables.GameSoundPause == 1){
            if(PlayerPrefs.GetString("Music") == "ON"){
                audioSource.volume = 0.3f;
            }

            if(Variables.returnGameSoundPause == 1){
                if(PlayerPrefs.GetString("Music") == "ON"){
                    audioSource.volume = 1;
                }
                Variables.GameSoundPause = 0;
            }
        }

        
    }
}
