using UnityEngine;

/// <summary>
/// Persists the Levels object as a serialized string under the PlayerPrefs key "save".
/// </summary>
public class SaveManager : MonoBehaviour
{
    public static SaveManager Instance { get; set; }
    public Levels levels;


    private void Awake()//marks a script as something we want to keep as we load new scene
    {
        // Kept alive across scene loads. A copy from a reloaded scene destroys itself, so the
        // first instance stays the only one.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        Instance = this;
        Load();
        Debug.Log(Helper.Serialize<Levels>(levels));
    }

    public void Save()
    {
       PlayerPrefs.SetString("save", Helper.Serialize<Levels>(levels));
    }

    public void Load()
    {
        if (PlayerPrefs.HasKey("save"))
        {
           
               levels = Helper.Deserialize<Levels>(PlayerPrefs.GetString("save"));
        }
        else
        {
            // First run: create defaults and write them at once so HasKey succeeds next launch.
            levels = new Levels();
            Save();
            Debug.Log("No save file found, creating a new one!");
        }
    }
}
