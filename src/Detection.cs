/*
 * Runs a countdown bar while the object sits on a collider named Parking, and when the bar empties
 * it sends SetGameOverWithCrash with 1 to the object tagged GamePlay. Update raycasts downward and
 * sets startDetection. OnGUI reads that flag to shrink and draw the bar, and any frame spent off
 * Parking refills it. Nothing changes while GamePlayScript reports a crash, game over or pause.
 */
using UnityEngine;

public class Detection : MonoBehaviour {

    private RaycastHit hit;
    private int layerMask = 8;
    public bool startDetection = false;
    public float start;

    private Texture2D loading1, loading2;
    private Rect rect1;
    void Start()
    {
        startDetection = false;

        start = Time.time;

        loading1 = Resources.Load("GamePlay/loading1", typeof(Texture2D)) as Texture2D;
        loading2 = Resources.Load("GamePlay/loading2", typeof(Texture2D)) as Texture2D;


        rect1 = new Rect(Screen.width / 2 - (Utils.getX(116) / 2), Utils.getY(100), Utils.getX(116), Utils.getY(20));

    }
    void Update()
    {
    
        if (!GamePlayScript.isCrashed && !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused)
        {
            Vector3 tUp = transform.TransformDirection(Vector3.up);
            startDetection = false;

            // The ray points opposite the object's local up axis, so it follows the object's tilt,
            // and it reaches at most 20 units.
            if (Physics.Raycast(transform.position, -tUp, out hit, 20))
            {
                
                if (hit.collider.name == "Parking" && !GamePlayScript.isCrashed && !GamePlayScript.isGameOver)
                {
                    Debug.DrawLine(transform.position, hit.point);
                    startDetection = true;

                    
                }
                else
                {
                    startDetection = false;
                    start = Time.time;
                    rect1.width = Utils.getX(116);
                    
                }
            }
            else
            {
                if (hit.collider == null && startDetection == false)
                {
                    start = Time.time;
                    rect1.width = Utils.getX(116);
                    startDetection = false;
                }
                else
                {
                    start = Time.time;
                    rect1.width = Utils.getX(116);
                    startDetection = false;
                }
            }
        } 
    }
    void OnGUI()
    {

        if (startDetection && !GamePlayScript.isCrashed && !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused)
        {
            if (rect1.width > 0)
            {
                // The shrink happens on each OnGUI call, and Unity calls OnGUI more than once per
                // frame (layout and repaint events), so the countdown length depends on the number
                // of events rather than on elapsed time.
                rect1.width -= Utils.getX(0.8f);

                GUI.DrawTexture(new Rect(Screen.width / 2 - (Utils.getX(116) / 2), Utils.getY(100), Utils.getX(116), Utils.getY(20)), loading1);
                // The texture coordinates crop the fill image to the same fraction as the bar, so
                // at half width only the left half of loading2 is shown instead of the whole image
                // squeezed.
                GUI.DrawTextureWithTexCoords(rect1, loading2, new Rect(0, 0, rect1.width / Utils.getX(116), 1));
            }
            else
            {
                startDetection = false;
                GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 1);
          
            }

        }

    }
}
