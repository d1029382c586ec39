/*
 * A FieldObject subclass whose StartManuell override does nothing.
 */
using UnityEngine;

public class Snow : FieldObject
{

    public override void StartManuell()
    {
    }
}
