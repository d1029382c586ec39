/*
 * Moves sunObject along the upper half of a circle of radius 24 around this object. Its x sweeps
 * from -24 to +24 at 10 units per second, taking 4.8 seconds, then jumps back to the start.
 */
using UnityEngine;

public class Sun : MonoBehaviour
{
    public float radius;
    public Vector3 target;
    public float inputX;
    public GameObject sunObject;
    // Start is called before the first frame update
    void Start()
    {
        radius = 24;
        inputX = -radius;
    }

    // Update is called once per frame
    void Update()
    {
        inputX += 10 * Time.deltaTime;
        if(inputX >= radius)
        {
            inputX = -radius;
        }
        sunObject.transform.position = CalculateTarget();
        Debug.Log("Sun inputX: " + inputX);
    }

    private Vector3 CalculateTarget()
    {
        float posX, posY, posZ;
        posX = this.transform.position.x + inputX;

        posY = inputX;

        // Height on the circle is sqrt(r² - x²): inputX 0 gives the top, 24 above the centre, and
        // ±24 is level with the centre. Update keeps inputX within [-24, 24), so the root never
        // goes negative.
        posY = this.transform.position.y + (Mathf.Sqrt(((radius * radius) - (posY * posY))));

        posZ = this.transform.position.z;

        return target = new Vector3(posX, posY, posZ);
    }
}
