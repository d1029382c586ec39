/*
 * Holds two static events, for the start of the tasks phase and the end of the night, and raises
 * each only when a handler is attached.
 */
using UnityEngine;

public class EventsManager : MonoBehaviour {



	public delegate void StartPhaseTasks();
	public static event StartPhaseTasks OnStartPhaseTasks;

	public delegate void EndPhaseNight();
	public static event EndPhaseNight OnEndPhaseNight;

	public static void EventCallerOnStartTasks()
	{
	
		if(OnStartPhaseTasks != null)
		{
			OnStartPhaseTasks();
		}

	}

	public static void EventCallerOnEndPhaseNight()
	{
		if(OnEndPhaseNight != null)
		{
			OnEndPhaseNight();
		}
	}



}
