/*
 * Adds the Field on the same GameObject to the environment's allNestFields list when StartManuell
 * runs; the nest tutorial step counts that list.
 */
using UnityEngine;

public class Nest : FieldObject
{
    // ----------------------------------------------------------------------------
    public override void StartManuell() 
    {
        GameChef myChef = GameObject.Find("GameChef").GetComponent<GameChef>();
        myChef.Environment.allNestFields.Add(gameObject.GetComponent<Field>());
    }

    // ----------------------------------------------------------------------------

}
