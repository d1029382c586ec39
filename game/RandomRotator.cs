/*
 * Turns rotateObject once, on Start, to a random multiple of 60 degrees about the Y axis.
 */
using UnityEngine;

public class RandomRotator : MonoBehaviour {
	public GameObject rotateObject;
	private int rotation;
	void Start() {
		rotation = Random.Range(0, 7);
		rotateObject.transform.eulerAngles = new Vector3(0, rotation* 60, 0);
	}

	void Update () 
	{

	}
}
