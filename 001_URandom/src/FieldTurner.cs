using UnityEngine;

public class FieldTurner : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // The integer Random.Range excludes 7, so this picks one of 7 values 0..6; 6 * 60 = 360
        // equals 0, making the unrotated facing twice as likely as the other five.
        int randNumber = Random.Range(0, 7);

        Vector3 vectorTemp = new Vector3(transform.eulerAngles.x, randNumber * 60, transform.eulerAngles.z);

        transform.eulerAngles = vectorTemp;
	}
}
