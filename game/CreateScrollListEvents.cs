using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The event list: one entry per night event in the content panel, shown once the event has
/// happened.
/// </summary>
public class CreateScrollListEvents : MonoBehaviour
{
    public GameObject entryPrefab;
    public Transform contentPanel;

    private Dictionary<NightEvent, GameObject> allEntries = new Dictionary<NightEvent, GameObject>();

    public void PopulateList(EventManager inManager)
    {
        foreach (NightEvent tempEvent in inManager.allEvents)
        {
            if (allEntries.ContainsKey(tempEvent))
            {
                continue;
            }

            GameObject tempEntry = Instantiate(entryPrefab) as GameObject;
            tempEntry.name = "Event_" + tempEvent.myEventName;
            tempEntry.transform.SetParent(contentPanel, false);
            // The wild animal event has no text of its own.
            tempEntry.transform.Find("Text").GetComponent<Text>().text = tempEvent.myText != null ? tempEvent.myText : tempEvent.myEventName.ToString();
            allEntries.Add(tempEvent, tempEntry);
        }
    }

    public void FilterEvents(EventManager inManager)
    {
        foreach (NightEvent tempEvent in inManager.allEvents)
        {
            GameObject tempEntry = null;
            if (allEntries.TryGetValue(tempEvent, out tempEntry))
            {
                tempEntry.SetActive(tempEvent.isNew == false);
            }
        }
    }
}
