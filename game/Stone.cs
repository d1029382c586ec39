/*
 * Turns the object to a random whole-degree yaw from 0 to 359 when StartManuell runs.
 */
using UnityEngine;

public class Stone : FieldObject
{
    public override void StartManuell()
    {

        // randomize orientation
        int randomRot = Random.Range(0, 360);
        transform.eulerAngles = new Vector3(0, randomRot, 0);

    }
}
