/*
 * Builds the achievement list once per achievement and then keeps it current. PopulateList creates
 * any missing entries from the prefab under the content panel and sets the solved mark of each
 * one, so calling it again after an achievement is solved adds no duplicates.
 * FilterAchievementButtons only shows or hides entries that already exist, so entries of a type
 * never populated stay absent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The achievement list: one entry per achievement (instruction, reward, solved mark) in the
/// content panel, built from the entry prefab.
/// </summary>
public class CreateScrollList : MonoBehaviour
{
    public GameObject entryPrefab;
    public Transform contentPanel;

    /// <summary>
    /// Maps each achievement to its entry; this is what makes repeated PopulateList calls add
    /// nothing new.
    /// </summary>
    private Dictionary<Achievement, GameObject> allEntries = new Dictionary<Achievement, GameObject>();

    public void PopulateList(AchievementTypes inType, AchievementManager inManager)
    {
        foreach (Achievement tempAchievement in inManager.allAchievements)
        {
            if (inType != AchievementTypes.All && tempAchievement.myAchievementType != inType)
            {
                continue;
            }

            GameObject tempEntry = null;
            // An achievement that already has an entry only gets its solved mark refreshed.
            if (allEntries.TryGetValue(tempAchievement, out tempEntry) == false)
            {
                tempEntry = Instantiate(entryPrefab) as GameObject;
                tempEntry.name = "Achievement_" + tempAchievement.myAchievementName;
                tempEntry.transform.SetParent(contentPanel, false);
                tempEntry.transform.Find("Text").GetComponent<Text>().text = tempAchievement.myAchievementText;
                // The gene point reward is shown as its number, so a reward of 5 shows as "5".
                tempEntry.transform.Find("Reward").GetComponent<Text>().text = string.Empty + tempAchievement.myGenePointAmout;
                allEntries.Add(tempAchievement, tempEntry);
            }
            tempEntry.transform.Find("Solved").gameObject.SetActive(tempAchievement.solved);
        }
    }

    public void FilterAchievementButtons(AchievementTypes inType)
    {
        foreach (KeyValuePair<Achievement, GameObject> tempEntry in allEntries)
        {
            // All shows every entry; any other type shows only entries of that type.
            tempEntry.Value.SetActive(inType == AchievementTypes.All || tempEntry.Key.myAchievementType == inType);
        }
    }
}
