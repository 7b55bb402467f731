/*
 * Places three copies of an object and removes whichever one is tapped. Start gives the source
 * object a polygon collider and clones it at y 0, 3 and -3. Update raycasts from the first touch's
 * world point and destroys the object it hits. Separately, it logs the collider under the mouse on
 * every frame the left button is held.
 */
using UnityEngine;

public class detecttouch : MonoBehaviour
{
   public Vector3 touchPosWorld;
   public GameObject rectsample;
    // Start is called before the first frame update
    void Start()
    {
        // The collider is added before cloning so that each copy carries it, which the raycasts in
        // Update need in order to register a hit.
        rectsample.AddComponent<PolygonCollider2D>();
        Instantiate(rectsample, new Vector3(0f, 0f, -1f), Quaternion.identity);
        Instantiate(rectsample, new Vector3(0f, 3f, -1f), Quaternion.identity);
        Instantiate(rectsample, new Vector3(0f, -3f, -1f), Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
       
        if(Input.touchCount > 0){
            Touch touch = Input.GetTouch(0);
            // Only the Began phase counts, so a held or moving finger destroys at most one object
            // per tap.
            if(touch.phase == TouchPhase.Began){
                touchPosWorld = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                Vector2 touchPosition = new Vector2(touchPosWorld.x, touchPosWorld.y);

                RaycastHit2D hit = Physics2D.Raycast(touchPosition, Camera.main.transform.forward);
                if(hit.collider != null){
                    GameObject touchedObject = hit.transform.gameObject;
                    Destroy(touchedObject);
                    Debug.Log("Touched " + touchedObject.transform.name);
                }
            }
        }
        
         if (Input.GetMouseButton(0)) {
        //calculate origin
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint( Input.mousePosition), transform.forward);
         
        //if there is something hit
        if (hit) {
            Debug.Log("touch" + hit.collider.gameObject.GetComponent<Collider2D>().name);
        }
    }

    }
}
