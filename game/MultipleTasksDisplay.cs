/*
 * Component holding a task button reference and a stored position, with no behaviour of its own.
 */
using UnityEngine;

public class MultipleTasksDisplay : MonoBehaviour {

    public ButtonTask myTaskButton;

	public Vector3 myPosition;


}
