using UnityEngine;

/// <summary>
/// Tracks left, right and middle buttons, sorting each press into a click or a drag by how long it
/// was held.
/// </summary>
public class MouseClickDrag : MonoBehaviour
{
	private bool[] isDragActive; // general for each mouse button
	private bool[] downInPreviousFrame; // general for each mouse button
	private float[] lastDownStart; // general for each mouse button
	
	/// <summary>
	/// Both flags hold for a single frame only; UpdateMouse resets them first on every call.
	/// </summary>
	private bool[] isRealClick; // unreal between 0.1f: drag
	private bool[] isRealDrag; // trigger drag commands
	
	private Vector2 lastMousePos = new Vector2 ();
	private Vector2 currentMousePos = new Vector2 ();
	private Vector2 startDragMousePos = new Vector2 ();
	
	private Vector3 lastMousePosProjected = new Vector3 ();
	private Vector3 currentMousePosProjected = new Vector3 ();
	private Vector3 startDragMousePosProjected = new Vector3 ();
	
	public float clickDragThreshold = 0.1f;
	public float mouseDirectionScale = 0.05f;
	
	/// <summary>
	/// Must run before UpdateMouse, which uses these arrays. -1000 makes an early press look like
	/// it has been held a long time.
	/// </summary>
	protected void StartMouse ()
	{
		isDragActive = new bool[3];
		isRealClick = new bool[3];
		isRealDrag = new bool[3];
		downInPreviousFrame = new bool[3];
		lastDownStart = new float[] { -1000, -1000, -1000 };
	}
	
	/// <summary>
	/// Call once per frame before reading any getter; the projected position keeps its old value
	/// when the ray hits nothing.
	/// </summary>
	protected void UpdateMouse ()
	{
		// update last mouse position
		lastMousePos.x = currentMousePos.x;
		lastMousePos.y = currentMousePos.y;
		currentMousePos = Input.mousePosition;
		
		lastMousePosProjected.x = currentMousePosProjected.x;
		lastMousePosProjected.y = currentMousePosProjected.y;
		lastMousePosProjected.z = currentMousePosProjected.z;
		Ray r = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit = new RaycastHit ();
		if (Physics.Raycast (r, out hit)) {
			currentMousePosProjected.x = hit.point.x;
			currentMousePosProjected.y = hit.point.y;
			currentMousePosProjected.z = hit.point.z;
		}
		
		for (int i = 0; i < isDragActive.Length; i++) { 
			// drag and click check
			isRealClick [i] = false;
			isRealDrag [i] = false;
			if (Input.GetMouseButton (i)) {
				// A drag starts on the frame the button goes down, so a press of one frame still
				// ends in a click.
				if (downInPreviousFrame [i] || Input.GetMouseButtonDown (i)) {
					if (isDragActive [i]) {
						// check if its a real drag and not a very very slow click
						if (Time.timeSinceLevelLoad - lastDownStart [i] > clickDragThreshold) {
							OnDragging (i);
							isRealDrag [i] = true;
						}
					} else { // dragging start
						isDragActive [i] = true;
						lastDownStart [i] = Time.timeSinceLevelLoad;
						OnDraggingStart (i);
						
						startDragMousePos.x = currentMousePos.x;
						startDragMousePos.y = currentMousePos.y;
						
						startDragMousePosProjected.x = currentMousePosProjected.x;
						startDragMousePosProjected.y = currentMousePosProjected.y;
						startDragMousePosProjected.z = currentMousePosProjected.z;
					}
				}
				downInPreviousFrame [i] = true;
			} else {
				if (isDragActive [i]) {
					isDragActive [i] = false; // stop dragging
					// On release, a hold of at most 0.1 s counts as a click; longer holds end the
					// drag.
					if (Time.timeSinceLevelLoad - lastDownStart [i] > clickDragThreshold) {
						// it was another slow click move?
						OnDraggingEnd (i);
					} else {
						isRealClick [i] = true;
						OnClick (i);
					}
				}
				downInPreviousFrame [i] = false;
			}
		}
	} // end of update
	
	protected bool IsRealClick (int mouseButton)
	{
		return isRealClick [mouseButton];
	}
	
	protected bool IsRealDrag (int mouseButton)
	{
		return isRealDrag [mouseButton];
	}
	
	protected Vector2 GetCurrentMousePosition ()
	{
		return currentMousePos;
	}
	
	protected Vector2 GetMouseDirection ()
	{
		// Last minus current: the result points opposite to the mouse's motion.
		return lastMousePos - currentMousePos;
	}
	
	protected Vector2 GetStartDragPosition ()
	{
		return startDragMousePos;
	}
	
	protected Vector3 GetCurrentMousePositionProjected ()
	{
		return currentMousePosProjected;
	}
	
	protected Vector3 GetMouseDirectionProjected ()
	{
		return lastMousePosProjected - currentMousePosProjected;
	}
	
	protected Vector3 GetStartDragPositionProjected ()
	{
		return startDragMousePosProjected;
	}
	
	// called when start dragging
	public virtual void OnDraggingStart (int mouseButton)
	{
	}
	
	// called every frame while dragging
	public virtual void OnDragging (int mouseButton)
	{
	}
	
	// called when stop dragging
	public virtual void OnDraggingEnd (int mouseButton)
	{
	}
	
	// called after full click
	public virtual void OnClick (int mouseButton)
	{
	}
}
