using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One achievement or tutorial step. Its check method sets solved (and pays the gene points); the
/// manager then calls SetSolvedState on every update, which acts only once.
/// </summary>
public class Achievement
{
    public delegate void MyCheckDelegate(Achievement inAchievement);

    public AchievementTypes myAchievementType;
    public AchievementNames myAchievementName;
    public string myAchievementText;
    public int myGenePointAmout;

    public bool solved;
    public bool available;

    public List<AchievementNames> newAvailableAchievements = new List<AchievementNames>();

    private MyCheckDelegate myCheckDelegate;
    private AchievementManager manager;
    private bool solvedStateSet;

    public Achievement(AchievementTypes inType, AchievementNames inName, string inText, MyCheckDelegate inCheckDelegate, AchievementManager inManager, int inGenePointAmount)
    {
        myAchievementType = inType;
        myAchievementName = inName;
        myAchievementText = inText;
        myCheckDelegate = inCheckDelegate;
        manager = inManager;
        myGenePointAmout = inGenePointAmount;

        manager.allAchievements.Add(this);
    }

    public void CheckStatus()
    {
        if (available == true)
        {
            myCheckDelegate(this);
        }
    }

    public void SetSolvedState()
    {
        if (solvedStateSet == true)
        {
            return;
        }
        solvedStateSet = true;

        manager.allUnlockedAchievements.Add(this);
        // Called again, the list adds no entry but shows the solved state of each.
        manager.chef.Gui.GetComponent<CreateScrollList>().PopulateList(AchievementTypes.All, manager);

        if (AchievementManager.currentlyActiveAchivement == this)
        {
            foreach (Achievement tempAchievement in manager.allAchievements)
            {
                if (newAvailableAchievements.Contains(tempAchievement.myAchievementName))
                {
                    tempAchievement.available = true;
                    AchievementManager.currentlyActiveAchivement = tempAchievement;
                }
            }

            // The buttons of the animal in hand now offer the actions of the next step.
            if (AnimalManager.animalInHand != null)
            {
                manager.chef.Gui.HandleTaskButtons();
            }
        }
    }
}
