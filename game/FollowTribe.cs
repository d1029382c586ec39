/*
 * Each frame, eases this object toward the average origPos of every animal's field, so it follows
 * the group.
 */
using UnityEngine;

public class FollowTribe : MonoBehaviour
{
	private GameChef chef;
	public float alphaMul = 1.0f;
	
	void Start ()
	{
		chef = GameObject.Find ("GameChef").GetComponent<GameChef> ();
	}
	
	void Update ()
	{
		TribeFollow ();
	}
	
	void TribeFollow ()
	{
		/* run this to avoid that the camera stares into void space */
		Vector3 pos = new Vector3 ();
		Animal[] animals = chef.Animals.allAnimalsList.ToArray ();
		// With no animals the average would divide by zero, so the position is left as it is.
		if (animals.Length == 0) {
			return;
		}
		
		foreach (Animal animal in animals) {
			pos += animal.myField.origPos;
		}
		pos /= animals.Length;
		transform.position = Vector3.Lerp (transform.position, pos, Time.deltaTime * alphaMul);
	}
	
	
}
