/*
 * A FieldObject subclass whose StartManuell override does nothing.
 */
using UnityEngine;

public class GrassDry : FieldObject
{
   
    public override void StartManuell() {
    }
}
