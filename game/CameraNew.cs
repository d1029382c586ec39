using UnityEngine;
using UnityEngine.EventSystems;

public class CameraNew : MouseClickDrag
{
	public GameObject lookAt;
	
	/* * * * * * * * * * * * * * * * */
	// zoom
	public float targetZoom = 1.0f;
	public float currentAlphaZoom; // le alpha actual
	public float alphaZoom = 0.05f;
	
	// pan (left || right)
	public float targetPan;
	public float currentAlphaPan;
	public float alphaPan = 0.05f;
	
	// lookAt
	public float alphaLookAt = 0.05f;
	
	public float speedZoom;
	public float speedPan = 0.3f;
	
	public float minZoom = 0.1f;
	public float maxZoom = 5.0f;

	public bool useAlphaLerping = true;
	public float alphaAlphaIncrease = 0.05f;
	public float alphaAlphaDecrease = 0.15f;
	
	public bool enableMouseRotByDrag = true;
	
	public bool enablePanMinMax = true;
	public float minPan = -67.0f;
	public float maxPan = 67.0f;
	
	// private
	private float zoom;
	private float pan;
	private GameChef chef;
	
	// dev
	private bool activeDragPan = false;
	private float dragPanStart = 0.0f;
	
	void Start ()
	{
		StartMouse ();
		transform.LookAt (transform.parent.transform);
		chef = GameObject.Find ("GameChef").GetComponent<GameChef> ();
		// The rig starts at its targets, so it is not scaled to zero before the first zoom.
		zoom = targetZoom;
		pan = targetPan;
	}
	
	/// <summary>
	/// Zoom scales the parent rig; pan is the parent's yaw. Both ease toward their targets with
	/// alphas that ramp up while keys are held.
	/// </summary>
	void Update ()
	{
		UpdateMouse ();
		bool modifiedZoomByKey = false; // unallowed to zoom with key and mouse at the same time
		bool modifiedPanByKey = false;
		
		// zoom with r and f
		// r = heran   f = weg
		if (!chef.Gui.achievementImage.IsActive ()) { // abort input listener
			if (Input.GetKey (KeyCode.R) || Input.GetAxis ("Mouse ScrollWheel") > 0) {
				if (Input.GetAxis ("Mouse ScrollWheel") != 0) {
					// The wheel axis is positive when scrolling up, so this lowers targetZoom,
					// which means zooming in.
					targetZoom -= speedZoom * Input.GetAxis ("Mouse ScrollWheel") * Time.deltaTime;
				} else {
					targetZoom -= speedZoom * 0.2f * Time.deltaTime;
				}
				modifiedZoomByKey = true;
			} else if (Input.GetKey (KeyCode.F) || Input.GetAxis ("Mouse ScrollWheel") < 0) {
				if (Input.GetAxis ("Mouse ScrollWheel") != 0) {
					targetZoom -= speedZoom * Input.GetAxis ("Mouse ScrollWheel") * Time.deltaTime;
				} else {
					targetZoom += speedZoom * 0.2f * Time.deltaTime;
				}
				modifiedZoomByKey = true;
			}
		}
		
		if (Input.GetKey (KeyCode.Q)) {
			targetPan += speedPan;
			modifiedPanByKey = true;
		} else if (Input.GetKey (KeyCode.E)) {
			targetPan -= speedPan;
			modifiedPanByKey = true;
		}
		
		// A right-button drag rotates the rig by the angle the cursor sweeps around the camera
		// target on the ground.
		if (IsRealDrag (1)) {
			// get the camera target position -> parent's CameraBaseWASD target
			bool foundTargetPos = false;
			Vector3 cameraTargetPosition = new Vector3 ();
			try {
				cameraTargetPosition = transform.parent.gameObject.GetComponent <CameraBaseWASD > ().targetTransform.position;
				foundTargetPos = true;
			} catch (UnityException) {
				Debug.LogWarning ("Camera could not pan-by-drag b/c no targetPos found");
			} finally {
				if (foundTargetPos) {
				
					// first scenario : projected positions
					Vector3 mouse = GetCurrentMousePositionProjected ();
					Vector3 mouseStart = GetStartDragPositionProjected ();
					Vector2 camTargetPos = new Vector2 (cameraTargetPosition.x, cameraTargetPosition.z);
					Vector2 currentPos = new Vector2 (mouse.x, mouse.z);
					Vector2 startDragPos = new Vector2 (mouseStart.x, mouseStart.z);
					// both normalized
					Vector2 p1 = (camTargetPos - startDragPos).normalized;
					Vector2 p2 = (camTargetPos - currentPos).normalized;
					// the angles
					float p1Angle = Mathf.Atan2 (p1.y, p1.x) * Mathf.Rad2Deg;
					float p2Angle = Mathf.Atan2 (p2.y, p2.x) * Mathf.Rad2Deg;
                
					// dragging active?
					if (!activeDragPan) {
						activeDragPan = true;
						dragPanStart = targetPan;
					}
               
					float rOrig = p1Angle - p2Angle;
					// Takes the shortest angular gap; the sign comes from rOrig mod 360 in (0,
					// 180]. E.g. angles 10 and 350 give gap 20 with rOrig -340, mod 20, so
					// positive.
					float rDif = Utils.ModularDistance (p1Angle, p2Angle, 360.0f);
					float rangeCheck = Utils.Mod (rOrig, 360.0f);
					if (rangeCheck > 0 && rangeCheck <= 180.0f) {
						rDif *= 1;
					} else {
						rDif *= -1;
					}
					rOrig = rDif;
               
					float perDragPanStart = dragPanStart - rOrig;
					if (enableMouseRotByDrag) {
						targetPan = perDragPanStart;
						modifiedPanByKey = true;
					}
				}
			}
		} else {
			activeDragPan = false;
		}

        
		// clamp
		if (targetZoom > maxZoom) {
			targetZoom = maxZoom;
		}
		if (targetZoom < minZoom) {
			targetZoom = minZoom;
		}
		
		// lerping
		if (useAlphaLerping) {
			// zoom
			if (modifiedZoomByKey) {
				// Exponential blend: with increase 0.05 the alpha moves 5% toward alphaZoom each
				// frame held, then decays 15% per frame toward 0 after release.
				currentAlphaZoom = currentAlphaZoom * (1.0f - alphaAlphaIncrease) + (alphaZoom) * alphaAlphaIncrease;
			} else {
				currentAlphaZoom = currentAlphaZoom * (1.0f - alphaAlphaDecrease) + 0.0f * alphaAlphaDecrease;
			}
			// pan
			if (modifiedPanByKey) {
				currentAlphaPan = currentAlphaPan * (1.0f - alphaAlphaIncrease) + (alphaPan) * alphaAlphaIncrease;
			} else {
				currentAlphaPan = currentAlphaPan * (1.0f - alphaAlphaDecrease) + 0.0f * alphaAlphaDecrease;
			}
			
		} else {
			currentAlphaZoom = alphaZoom;
			currentAlphaPan = alphaPan;
		}
		
		if (lookAt != null) {
			lookAtLerp (lookAt.transform);
		}
		// With the alpha at 0 the zoom freezes, so released keys settle only while some alpha
		// remains; a drag keeps the pan alpha up like a held key.
		zoom = zoom * (1.0f - currentAlphaZoom) + (targetZoom) * currentAlphaZoom;
		transform.parent.localScale = new Vector3 (zoom, zoom, zoom);
		
		pan = pan * (1.0f - currentAlphaPan) + (targetPan) * currentAlphaPan;
		// Clamping both the value and the target keeps targetPan from running far beyond the
		// limits while Q/E is held.
		if (enablePanMinMax) {
			pan = Mathf.Clamp (pan, minPan, maxPan);
			targetPan = Mathf.Clamp (targetPan, minPan, maxPan);
		}
		transform.parent.eulerAngles = new Vector3 (
		transform.parent.eulerAngles.x,
		pan,
		transform.parent.eulerAngles.z);
	} // end of update
	
	/// <summary>
	/// Eases the camera from where it stood toward facing the target, by alphaLookAt each frame.
	/// </summary>
	void lookAtLerp (Transform lookTarget)
	{
		// calculate
		Vector3 startPosition = transform.position;
		Quaternion startRotation = transform.rotation;
		transform.LookAt (lookTarget);
		transform.position = Vector3.Lerp (startPosition, transform.position, alphaLookAt);
		transform.rotation = Quaternion.Lerp (startRotation, transform.rotation, alphaLookAt);
	} // entd of lookAt
}
