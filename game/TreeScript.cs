/*
 * When StartManuell runs, gives the tree a random whole-degree yaw from 0 to 359 and sets its
 * state to TreeState.Opaque.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreeScript : FieldObject
{   
    public GameObject model;
    public Field myField;
    public TreeState myState;

    public List<Material> treeMaterials = new List<Material>();

    public override void StartManuell() 
    {
        // randomize orientation for trees
        int randomRot = Random.Range(0, 360);
        transform.eulerAngles = new Vector3(0, randomRot, 0);

        myState = TreeState.Opaque;
    }
}
