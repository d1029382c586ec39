using UnityEngine;

public class FieldTurner : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // The integer Random.Range excludes 6, so this picks one of the six facings 0..5.
        int randNumber = Random.Range(0, 6);

        transform.eulerAngles = new Vector3(transform.eulerAngles.x, randNumber * 60, transform.eulerAngles.z);
	}
}
