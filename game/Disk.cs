/*
 * Turns this object 90° about z over one second each time Turn is called, while Update
 * interpolates the angle; calls made during a turn are ignored.
 */
using UnityEngine;

public class Disk : MonoBehaviour {

	private const float rotAmount = 90;
	private const float rotDuration = 1f;
	
	private bool startRotating;
	private bool isRotating;
	private float angle;
	private float startRot;
	private float startRotLight;
	private float rotStartTime;
	
	public void Turn () {
		if (isRotating)
		{
			return;
		}
		isRotating = true;
		startRot = transform.eulerAngles.z;
		startRotating = true;
		rotStartTime = Time.time;
	}
	// Update is called once per frame
	void Update () {
		if (startRotating)
		{
			float rotPercRaw = (Time.time - rotStartTime)/rotDuration;
			if (rotPercRaw >= 1)
			{
				startRotating = false;
				// Snapping to startRot + 90 ends the turn exactly. For example, starting from 30°,
				// halfway through gives 75° and the end gives 120°.
				transform.eulerAngles = new Vector3(0, 0, startRot + rotAmount);
				isRotating = false;
			}
			else
			{
				angle = Mathf.LerpAngle(startRot, startRot + rotAmount, rotPercRaw);
				transform.eulerAngles = new Vector3(0, 0, angle);
			}
		}
	}
}
