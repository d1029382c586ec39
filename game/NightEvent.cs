/*
 * Describes one night event: a check delegate tested with the shared nightly roll, an action
 * delegate, its shared Chance, and display flags.
 */
using UnityEngine;

public class NightEvent {

	public delegate bool MyCheckDelegate(int inRandom);

	public delegate void MyExecuteDelegate();

	public bool isNew;
	public Chance myChance;

	public bool showEventImage;
	public EventName myEventName;
	public MyCheckDelegate myCheckDelegate;
	public MyExecuteDelegate myExecuteDelegate;
	public string myText;

	public int dangerLevel;
}
