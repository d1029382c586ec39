/*
 * Moves a detached target point from WASD or arrow keys, screen-edge mouse positions,
 * middle-button drags and right or middle clicks, clamps it to a rectangle, then eases the camera
 * toward it in x and z at a fixed height. MouseClickDrag supplies the click and drag flags, so
 * StartMouse runs in Start and UpdateMouse first in Update.
 */
using UnityEngine;

public class CameraBaseWASD : MouseClickDrag
{
	public Transform targetTransform;
	private bool initSet  = false;
	public float speed;
	public AnimationCurve speedZoomCurve;
	private GameChef chef;
	/// <summary>
	/// Height captured in Start; every frame writes it back, so panning never changes the camera's
	/// y.
	/// </summary>
	private float orig_y;
	
	public bool enableBorderMove = true;
	public float mouseMoveTop = 0.1f;
	public float mouseMoveDown = 0.1f;
	public float mouseMoveSides = 0.1f;
	
	public bool speedZoomInfluence = true;
	
	public float alphaMove = 0.05f;
	
	/* min - max area in which camera is allowed to move */
	public bool enableMinMaxArea = true;
	public float minX = 100.0f;
	public float maxX = 200.0f;
	public float minZ = 100.0f;
	public float maxZ = 200.0f;
	
	public void OnDrawGizmos ()
	{
		Gizmos.color = Color.cyan;
		Gizmos.DrawCube (transform.position, new Vector3 (0.4f, 0.4f, 0.4f));
	}
	
	void Start ()
	{
		StartMouse ();
		chef = GameObject.Find ("GameChef").GetComponent<GameChef> ();
		orig_y = transform.position.y;
		
		if (Application.loadedLevelName.Equals ("MainDevelopment1")) {
			enableBorderMove = false;
		}
	}
	
	void Update ()
	{
		UpdateMouse ();
		Vector3 orig = transform.position;

		// Unparenting keeps the target from moving along with this camera as the camera eases
		// toward it.
		if (targetTransform.parent != null) {
			targetTransform.SetParent (null);
		}
		
		// move camera target to the clicked point
		if (IsRealClick (1) || IsRealClick (2)) {
			// A click moves the target to the point where the ray from the Camera object hits a
			// collider; a miss leaves it unchanged.
			Ray r = GameObject.Find ("Camera").GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit ();
			if (Physics.Raycast (r, out hit)) {
				targetTransform.position = hit.point;
			}
		}
		
		// keyboard and mouse movement
		bool fine = false;
		Vector3 lookDir = new Vector3 (0, 0, 0);
		
		Vector2 mousePercentage = Input.mousePosition;
		// Dividing by screen size gives fractions from 0 to 1; for example, y=1040 on a 1080
		// screen is about 0.963, and 1-0.963=0.037 is below mouseMoveTop 0.1, so the camera moves
		// forward.
		mousePercentage.x /= (float)Screen.width;
		mousePercentage.y /= (float)Screen.height;
		
		if (Input.GetKey (KeyCode.W) // move by keys
			|| (enableBorderMove && 1.0f - mousePercentage.y < mouseMoveTop) // move by mouse
			|| Input.GetKey (KeyCode.UpArrow)) { // same in arrowkeys 
			lookDir += transform.forward;
			fine = true; 
		} 
		if (Input.GetKey (KeyCode.S) 
			|| (enableBorderMove && mousePercentage.y < mouseMoveDown)
			|| Input.GetKey (KeyCode.DownArrow)) {
			lookDir += -transform.forward;
			fine = true;
		} 
		if (Input.GetKey (KeyCode.D) 
			|| (enableBorderMove && 1.0f - mousePercentage.x < mouseMoveSides)
			|| Input.GetKey (KeyCode.RightArrow)) {
			lookDir += transform.right;
			fine = true;
		} 
		if (Input.GetKey (KeyCode.A) 
			|| (enableBorderMove && mousePercentage.x < mouseMoveSides)
			|| Input.GetKey (KeyCode.LeftArrow)) {
			lookDir += -transform.right;
			fine = true; 
		}
		
		if (fine) {
			// bewegung
			lookDir.y = 0;
			// y is zeroed before normalizing so movement stays horizontal and holding two
			// directions is no faster than holding one.
			lookDir.Normalize ();
			float zoomCurScale = transform.localScale.x;
			float spd = speed;
			if (speedZoomInfluence) {
				float zoomSpeed = speed * speedZoomCurve.Evaluate (zoomCurScale);
				spd = zoomSpeed;
			}
			// A negative curve value would reverse movement, so the speed is floored at zero.
			if (spd < 0)
				spd = 0;
			targetTransform.Translate (lookDir * spd * Time.deltaTime);
		}
		
		if (IsRealDrag (2)) {
			// normal drag move
			Vector2 mouseDifference = GetMouseDirection ();
			Vector3 dragAxis = transform.right;
			dragAxis.y = 0.0f;
			dragAxis.Normalize ();
			// GetMouseDirection is the last position minus the current one, so the target moves
			// opposite to the mouse's motion, scaled by mouseDirectionScale.
			targetTransform.Translate (dragAxis * mouseDifference.x * mouseDirectionScale);
			dragAxis = transform.forward;
			dragAxis.y = 0.0f;
			dragAxis.Normalize ();
			targetTransform.Translate (dragAxis * mouseDifference.y * mouseDirectionScale);
		}
		
		if (enableMinMaxArea) {
			Vector3 clampedTarget = targetTransform.position;
			if (clampedTarget.x > maxX)
				clampedTarget.x = maxX;
			if (clampedTarget.x < minX)
				clampedTarget.x = minX;
			if (clampedTarget.z > maxZ)
				clampedTarget.z = maxZ;
			if (clampedTarget.z < minZ)
				clampedTarget.z = minZ;
			targetTransform.position = clampedTarget;
		}
		
		Vector3 o = targetTransform.position;
		// Each frame covers the alphaMove fraction of the remaining gap: with 0.05 and a target 10
		// units away, the camera steps 0.5 units.
		Vector3 s = Vector3.Lerp (orig, o, alphaMove);
		transform.position = new Vector3 (s.x, orig_y, s.z);
	} // end of Update
}
