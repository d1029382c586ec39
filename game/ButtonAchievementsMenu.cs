/*
 * Makes this button bob along its local z axis, but only while the achievements menu is closed.
 */
using UnityEngine;

public class ButtonAchievementsMenu : MonoBehaviour
{
	GUIManager manager;
	
	// Use this for initialization
	void Start ()
	{
		manager = GameObject.Find ("GUIManager").GetComponent<GUIManager> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!manager.openedAchievements) {
			float sinMul = 5;
			float sinBase = Mathf.PI / 20f;
			float wave = Mathf.Sin (Time.time * sinMul + sinBase);
		
			// Each frame's step is added to the current z, so the sine is accumulated rather than
			// followed; at 7e-6 per frame the motion stays tiny.
			float move = wave * 0.000007f;
			transform.localPosition = new Vector3 (
			transform.localPosition.x,
			transform.localPosition.y,
			transform.localPosition.z + move);
		}
	}
}
