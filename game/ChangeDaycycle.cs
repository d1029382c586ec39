/*
 * Lets the player drag a day-cycle handle: a mouse press starts dragging, each frame while
 * dragging the handle's parent turns to face the cursor's point on the plane, and releasing the
 * button stops it. Every frame the handle's position also yields an angle that tilts worldMiddle.
 * A locked state plays a timed z rotation of referencePoint by rotAmount over rotDuration seconds.
 */
using UnityEngine;

public class ChangeDaycycle : MonoBehaviour {

	private MouseStates mouseState;
	
	private Vector3 startPosition;
	
	public Transform light;
	public Light lightLight;
	public Transform worldMiddle;
	
	public Color startColorLerp;
	public Color endColorLerp;
	
	public System.Collections.Generic.List<GameObject> changePhaseObjects;
	
	private GameChef chef;
	
	private const float rotDuration = 1f;
	private const float rotAmount = -90;
	private float rotStartTime;
	
	private float startRot;
	
	private Transform referencePoint;
	
	private enum MouseStates
	{
		waiting,
		dragging,
		locked
	}

	// Use this for initialization
	void Start () {
		mouseState = MouseStates.waiting;
		chef = GameObject.Find("GameChef").GetComponent<GameChef>();
	}
	
	// Update is called once per frame
	void Update () {
		//angel between position diskmiddle & currentHourVector and sunVector
		float angle = 180 - Mathf.Atan2(transform.position.y+3.3f, transform.position.x-8.5f) * Mathf.Rad2Deg;
		Color MixedColor = Color.Lerp(startColorLerp,endColorLerp,angle/180);
		
		// The angle comes from the handle's offset from (8.5, -3.3). For example, an offset along
		// +y gives atan2 = 90°, so angle is 90 and the x tilt is (90 - 90) / 2 = 0; an offset
		// along +x gives angle 180 and a tilt of 45.
		worldMiddle.localEulerAngles = new Vector3((angle-90)/2, -45, 0);
		
		if (mouseState == MouseStates.dragging)
		{
			//let plane look at mouse pointer
			transform.parent.LookAt(GetMousePos());
			

		}
		// This check runs before the locked branch, so a release in the same frame also leaves the
		// locked state.
		if (Input.GetMouseButtonUp(0))
		{
			mouseState = MouseStates.waiting;
		}

		if (mouseState == MouseStates.locked) {
			
			
			float rotPercRaw = (Time.time - rotStartTime)/rotDuration;
			if (rotPercRaw >= 1)
			{
				mouseState = MouseStates.waiting;
				// At rotPercRaw 1 the end angle is set exactly, so the rotation does not stop just
				// short of it.
				referencePoint.transform.eulerAngles = new Vector3(0, 0, startRot + rotAmount);
			}
			else
			{
				angle = Mathf.LerpAngle(startRot, startRot + rotAmount, rotPercRaw);
				referencePoint.transform.eulerAngles = new Vector3(0, 0, angle);
			}
		}
	}
	
	public void RotateSunAutomatically() {
	
	}
	
	void OnMouseDown()
	{
		mouseState = MouseStates.dragging;
		startPosition = transform.parent.position;
	}
	
	Vector3 GetMousePos()
	{
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		Debug.DrawRay(ray.origin, ray.direction*150, Color.red);
		// Only colliders on layer 8 are hit, and RaycastAll does not sort its hits, so the first
		// DaycyclePlane in the array is used.
		int layerMask = 1 << 8;
		RaycastHit[] hits = Physics.RaycastAll(ray.origin, ray.direction, 150, layerMask);
		foreach (RaycastHit hit in hits)
		{
			if(hit.collider.name == "DaycyclePlane")
			{
				return hit.point;
			}
			else
			{
				// Another layer-8 collider: the remaining hits are checked.
				continue;
			}
		}
		
		// If no plane was hit, the cursor is projected at the z distance between the camera and
		// the handle's parent.
		return Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.parent.position.z - Camera.main.transform.position.z));
	}
	
}
