/*
 * Turns this field object to a random whole-degree yaw from -50 to 49 when StartManuell runs.
 */
using UnityEngine;

public class GrassGreen : FieldObject
{

    public override void StartManuell()
    {
        // randomize orientation
        int randomRot = Random.Range(-50, 50);
        transform.eulerAngles = new Vector3(0, randomRot, 0);
    }
}
