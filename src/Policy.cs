using UnityEngine;

/// <summary>
/// This has no behaviour; attaching it has no effect.
/// </summary>
public class Policy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
