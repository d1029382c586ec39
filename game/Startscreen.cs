/*
 * Empty component whose per-frame update does nothing.
 */
using UnityEngine;

public class Startscreen : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        
    }
}
