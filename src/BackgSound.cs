/*
 * Keeps one background music player alive across scene loads. Awake keeps the first instance,
 * destroys later copies, starts looping playback and sets the volume from the "Music" preference.
 * Update removes the player once "SampleScene" becomes active, and reapplies the preference
 * whenever Variables.CheckSound is 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class BackgSound : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip BackgAudio;
    public bool AudioStarted = false;
    public static BackgSound Instance{
        get{return instance;}
    }

    private  static BackgSound instance;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        audioSource.clip = BackgAudio;

         audioSource.Play();
         audioSource.loop = true;
    }

    void Awake(){
        // A second copy that arrives with a newly loaded scene is destroyed, so only one player
        // ever plays.
        if(instance != null && instance != this){
            Destroy(this.gameObject);
            return;
        }
        else instance = this;
        audioSource.Play();
        audioSource.loop = true;
         DontDestroyOnLoad(gameObject);

         // A preference value other than "ON" or "OFF" leaves the volume as the AudioSource
         // already has it.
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
        if (SceneManager.GetActiveScene().name == "SampleScene") {
            Destroy(gameObject);
        }

        if(Variables.CheckSound == 1){
            if(PlayerPrefs.GetString("Music") == "OFF"){
                audioSource.volume = 0;
            }

        if(PlayerPrefs.GetString("Music") == "ON"){
            audioSource.volume = 1;
        }
             // Clearing the flag means the preference is reread once per request rather than on
             // every frame.
             Variables.CheckSound = 0;
         }

        
    }
}
