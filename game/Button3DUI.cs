/*
 * Clickable 3D object that forwards mouse events to the GameChef's GUI: hovering sets it as
 * chef.Gui.uiGameObject, leaving clears it, and a click opens the screen or ends the phase chosen
 * by myType.
 */
using UnityEngine;

public class Button3DUI : MonoBehaviour
{
	private GameChef chef;
	public ButtonType myType = ButtonType.GeneUnlocking;
	
	void Start ()
	{
		chef = GameObject.Find ("GameChef").GetComponent<GameChef> ();
		Debug.Log ("Start 3D UI Button");
	}
	
	void OnMouseEnter ()
	{
		chef.Gui.uiGameObject = gameObject;
	}
	
	void OnMouseExit ()
	{
		chef.Gui.uiGameObject = null;
	}
	
	void OnMouseDown ()
	{
		Debug.Log ("Clicked 3D UI Button");
		if (myType == ButtonType.GeneUnlocking) {
			chef.Gui.ButtonOpenGeneUnlocking ();		
		} else if (myType == ButtonType.Achievements) {
			chef.Gui.ButtonOpenAchievements ();
		} else if (myType == ButtonType.EndDay) {
			chef.Gui.ButtonEndTaskPhase ();
		}
	}
}
