/*
 * Fits the camera to the device screen once at start. It stores the screen size and the
 * width/height ratio in Variables, then picks a fixed camera aspect and orthographic size based on
 * the band the ratio falls in.
 */
using UnityEngine;

public class camAspect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {


        Variables.ScreenH = Screen.height;
        Variables.ScreenW = Screen.width;
        Variables.AspectRatio = (float)Screen.width / Screen.height;

        Camera cam = GetComponent<Camera>();
        cam.enabled = true;

        // Each test below reads as "equal OR in range", since && binds tighter than ||. For
        // example, 1080x1920 gives 0.5625 and takes this branch, while 1080x2160 gives exactly 0.5
        // and reaches the 1:2 branch.
        if (Variables.AspectRatio > 0.51428571428f)  {
                    //vertical above 9:16
                    cam.aspect = 9f/16f; //9:16
                    cam.orthographicSize = 12.8f;
            }
     else if (Variables.AspectRatio == 18f/37f || Variables.AspectRatio < 0.5f &&  Variables.AspectRatio > 0.4864864864f) { 
                     cam.aspect = 0.4864864864f; // 18 :37  default
                      cam.orthographicSize =  14.8047f;

        }
     else if (Variables.AspectRatio == 1f/2f || Variables.AspectRatio<=0.51428571428f && Variables.AspectRatio >  0.5f) { // 9:18
                      cam.aspect = 1f/2f; //9:18
                     cam.orthographicSize =  14.4313f;
        }
         else if (Variables.AspectRatio == 0.46153846153f || Variables.AspectRatio <=0.47368421052f && Variables.AspectRatio > 0.46153846153f) { // 18:39
                      cam.aspect = 18f/39f; //18:39
                     cam.orthographicSize =  15.6f;
        }
        else { //for ipad 
                      cam.aspect = 18f/39f; //18:39
                     cam.orthographicSize =  15.6f;
        }
        
        

    }

    // Update is called once per frame
    void Update()
    {
        
    }

   
}
