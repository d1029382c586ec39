/*
 * Moves the main camera each frame in one of two modes chosen by tribeFollowMode. In follow mode
 * it trails the averaged position of every Animal in the scene. In mouse mode the camera drifts
 * slightly toward the cursor, and Tab eases it up and back into an overview and down again. Both
 * modes use the camera position captured in Start as their reference, so the starting camera
 * placement sets both the follow offset and the rest position. SetOverview only starts a
 * transition; the 0.4-second ease runs in the per-frame update, and new requests are ignored until
 * it finishes.
 */
using UnityEngine;

public class KameraBewegen : MonoBehaviour
{
    /// <summary>
    /// Read every frame by Update, so changing it at runtime switches modes on the next frame.
    /// </summary>
    public bool tribeFollowMode = true;

    //offset zum x-niveau der karte *1difference
    private const float maxUnitOffsetX = 1.5f;
    /// <summary>
    /// With the mouse at the top or bottom edge, the camera shifts this many units vertically from
    /// its start position.
    /// </summary>
    private const float maxUnitOffsetY = 1.5f; //depends also on height of camera

    //Vector3 to save the calculated position
    private Vector3 neuePosition;

    public GameObject follow;

    private Camera pseudoKamera;

    /// <summary>
    /// Captured once in Start; it is added as an offset in follow mode and serves as the rest
    /// position in mouse mode.
    /// </summary>
    private Vector3 mainCamOriginalPos;

    private Vector3 tribeFollowTarget = new Vector3();


    //Overview mode/position: This mode is activated by pressing the tabulator key and shows the movements
    //of your animals in real time
    private bool overviewMode = false;
    /// <summary>
    /// True while an overview transition runs; during it, the mouse drift and new toggle requests
    /// are ignored.
    /// </summary>
    private bool ovIsLerping = false;

    //cam linear movement parameters
    private float ovLerpStartTime;
    /// <summary>
    /// Each transition interpolates height, depth and pitch between the Min values (normal view)
    /// and the Max values (overview).
    /// </summary>
    private float ovLerpDuration = 0.4f; //in seconds
                                         //beginning position parameters
    private float ovAngleMin = 37.0f;
    private float ovAngleMax = 50.0f;
    private float ovHeightMin = 32.67f;
    private float ovHeightMax = 40.0f;
    private float ovDepthMin = -26.0853f;
    private float ovDepthMax = -20.0f;


    void Start()
    {
        
        mainCamOriginalPos = Camera.main.transform.position;
    }

    /// <summary>
    /// Ignores a request that matches the current mode or arrives mid-transition. Otherwise it
    /// flips the mode and records the start time, so the update can compute progress from
    /// Time.time.
    /// </summary>
    public void SetOverview(bool inState)
    {

        if (this.overviewMode == inState || ovIsLerping)
        {
            return;
        }

        this.overviewMode = inState;
        this.ovLerpStartTime = Time.time;
        this.ovIsLerping = true;

    }

    void Update()
    {
        if(tribeFollowMode) CamMovementTribeFollow();
        else CamMovementOldStyle();
    }

    private void CamMovementTribeFollow()
    {
        Vector3 tribeCenter = new Vector3();

        // Searches the whole scene every frame; with no Animal present the camera stays put, which
        // also avoids dividing by zero below.
        Animal[] tribeAnimals = FindObjectsOfType<Animal>();
        if (tribeAnimals.Length == 0) return;

        foreach(Animal anim in tribeAnimals)
        {
            tribeCenter += anim.gameObject.transform.position;
        }
        tribeCenter /= tribeAnimals.Length;

        // Adding the start position as an offset keeps the camera placed relative to the tribe
        // centre the way it was placed relative to the world origin at start.
        tribeCenter.x += mainCamOriginalPos.x;
        tribeCenter.y += mainCamOriginalPos.y;
        tribeCenter.z += mainCamOriginalPos.z;

        // A Lerp factor of Time.deltaTime covers that fraction of the remaining distance each
        // frame (about one sixtieth at 60 fps), giving a smooth catch-up rather than a snap.
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, tribeCenter, Time.deltaTime);
    }

    private void CamMovementOldStyle()
    {
        // pseudocamera is used as ReferenceCamera for the mouse position (by convention)
        // in the oldstyle transition game

        if (pseudoKamera == null)
        {
            // The first call only looks up the reference camera and returns, so mouse handling
            // begins one frame later.
            pseudoKamera = GameObject.Find("ReferenceCamera").GetComponent<Camera>();
            return;
        }

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            this.SetOverview(!this.overviewMode);
        }
        if (ovIsLerping)
        {
            Vector3 oldPos = Camera.main.transform.position;
            Vector3 oldDir = Camera.main.transform.eulerAngles;

            Vector3 newPos = Vector3.zero;
            Vector3 newDir = Vector3.zero;

            // Elapsed fraction of the transition; for example, 0.2 s after the start gives 0.5.
            float durationCoefficient = (Time.time - ovLerpStartTime) /
                ovLerpDuration;



            // On the last frame it snaps to the exact end values and clears the flag, since the
            // fraction usually overshoots 1.
            if (durationCoefficient >= 1)
            {
                ovIsLerping = false;

                if (overviewMode)
                {

                    newPos = new Vector3(oldPos.x, ovHeightMax, ovDepthMax);
                    newDir = new Vector3(ovAngleMax, oldDir.y, oldDir.z);
                }
                else
                {
                    newPos = new Vector3(oldPos.x, ovHeightMin, ovDepthMin);
                    newDir = new Vector3(ovAngleMin, oldDir.y, oldDir.z);
                }
            }
            else if (overviewMode)
            {
                // Rising into overview, height goes 32.67 to 40, depth -26.09 to -20 and pitch 37°
                // to 50°; x is kept so the horizontal framing stays.
                newPos = new Vector3(oldPos.x,
                                         Mathf.Lerp(ovHeightMin, ovHeightMax, durationCoefficient),
                                         Mathf.Lerp(ovDepthMin, ovDepthMax, durationCoefficient));
                newDir = new Vector3(Mathf.LerpAngle(ovAngleMin, ovAngleMax, durationCoefficient),
                 oldDir.y, oldDir.z);
            }
            else
            {
                // Not in overview mode, so transition from top
                // to bottom

                newPos = new Vector3(oldPos.x,
                                         Mathf.Lerp(ovHeightMax, ovHeightMin, durationCoefficient),
                                         Mathf.Lerp(ovDepthMax, ovDepthMin, durationCoefficient));
                newDir = new Vector3(Mathf.LerpAngle(ovAngleMax, ovAngleMin, durationCoefficient),
                 oldDir.y, oldDir.z);
            }

            Camera.main.transform.position = newPos;
            Camera.main.transform.eulerAngles = newDir;

        }

        if (!overviewMode && !ovIsLerping)
        {
            Vector3 mouse = Input.mousePosition;

            Vector2 point = pseudoKamera.ScreenToViewportPoint(mouse);

            // Maps the viewport range 0..1 to -1..1. With 1.5 as the maximum offset, the mouse at
            // the right edge gives an x offset of +1.5 units, and the centre gives 0.
            float ScreenMouseX = (point.x - 0.5f) * 2; // -1 to 1
            float ScreenMouseY = (point.y - 0.5f) * 2; // -1 to 1
            float posCamPlayX = ScreenMouseX * maxUnitOffsetX;
            float posCamPlayY = ScreenMouseY * maxUnitOffsetY;



            Vector2 neuePosition = new Vector3(mainCamOriginalPos.x + posCamPlayX,
                mainCamOriginalPos.y + posCamPlayY, mainCamOriginalPos.z);

            Vector3 newPosition = Vector3.Lerp(Camera.main.transform.position,
                neuePosition, Time.deltaTime);

            // Eases toward the offset target with the same deltaTime factor as follow mode; z is
            // kept from the current camera, so only x and y drift.
            Camera.main.transform.position = new Vector3(newPosition.x,
               newPosition.y, Camera.main.transform.position.z);
        }
    }



}
