using UnityEngine;

public class InitCamToAnimal : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// occupy before the camera inits its values
		AnimalManager animalManager = GameObject.Find ("AnimalManager").GetComponent<AnimalManager> ();
		Animal intro = null;
		try {
			// An empty list throws ArgumentOutOfRangeException.
			intro = animalManager.allAnimalsList [0];
		} catch (System.ArgumentOutOfRangeException) {
			Debug.LogWarning ("Cam init could not find animal to look at");
		}
		if (intro != null) {
			Vector3 p = intro.myField.gameObject.transform.position;
			// Z is multiplied by 1.5 while X is kept, so the start point is offset from the animal
			// along z.
			transform.position = new Vector3 (p.x, transform.position.y, p.z * 1.5f);
		}
	}
}
