/*
 * Tracks a chained tutorial and a set of general goals, and adds gene points when a goal is met.
 * The constructor builds every Achievement, giving each a check method from this class. It then
 * fills the achievement scroll list and uses GameChef.playRound and the scene name to decide
 * whether the tutorial UI is shown. UpdateAchievements walks allAchievements: it refreshes the
 * active tutorial text, then either reapplies each entry's solved state or asks the entry to check
 * again. The check methods read counters on GameChef's managers and on static fields, and set
 * solved. Static flags such as tutorialFinished and currentlyActiveAchivement are shared with
 * other classes and are reset each time this class is constructed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class AchievementManager
{
    /// <summary>
    /// Source of every manager and GUI reference used here; it is assigned first in the constructor
    /// because CreateAllAchievements already reads chef.Gui.
    /// </summary>
    public GameChef chef;

    /// <summary>
    /// Public flags read by the move and scout tutorial checks; the constructor resets both to
    /// false, and nothing in this class sets them to true.
    /// </summary>
    public bool animalHasBeenMoved;
    public bool animalHasScouted;
    public static bool allTutorialStepsCompleted;
    /// <summary>
    /// Static, so one value is shared by every instance. While it is false, UpdateAchievements
    /// evaluates Tutorial entries; once it is true, it skips them. It becomes true from playRound 1
    /// onwards, in the development scene, or when the achievement-menu step is active.
    /// </summary>
    public static bool tutorialFinished;

    public static bool gameTippsDisplayed;

    /// <summary>
    /// Counter for the nest tutorial that starts at 0 on each construction; it only changes through
    /// SetUncoveredFieldsForNestTutorialNumber, which adds to it.
    /// </summary>
    private int numberOfUncoveredFieldsinNestTutorial;

    /// <summary>
    /// The tutorial step whose text is shown and, for most tutorial checks, the only step that can
    /// become solved. It starts as the click step and is set to null when the tutorial is skipped.
    /// </summary>
    public static Achievement currentlyActiveAchivement;

    /// <summary>
    /// Iterated by UpdateAchievements; nothing in this class adds to it, although the Achievement
    /// constructor receives this manager.
    /// </summary>
    public List<Achievement> allAchievements = new List<Achievement>();
    public List<Achievement> allUnlockedAchievements = new List<Achievement>();
    // ---------------------------------------------------------------------------
    public AchievementManager(GameChef inChef)
    {
        chef = inChef;

        // CreateAllAchievements must run before the tutorial decision below, because it sets
        // currentlyActiveAchivement to the click step and the skip branch then clears it.
        CreateAllAchievements();
        DenfineAchievementsAtGameStart();
        // Reset on every construction because the field is static and may still hold true from an
        // earlier manager. Any round from 1 on skips the tutorial: playRound 0 shows it, playRound
        // 1 does not.
        tutorialFinished = false;

        if(GameChef.playRound >= 1)
        {
            tutorialFinished = true;
        }

        // Application.loadedLevelName is the current scene's name; in the named development scene
        // the tutorial is always skipped and a warning is logged.
        if (Application.loadedLevelName == "MainDevelopment1")
        {
            Debug.LogWarning("You are in the developer scene, DEACTIVATE TUTORIAL!");
            tutorialFinished = true;
        }

        allTutorialStepsCompleted = true;
        animalHasBeenMoved = false;
        animalHasScouted = false;
        numberOfUncoveredFieldsinNestTutorial = 0;

        // Tutorial mode: only the tutorial canvas stays active, and the normal and animal info
        // canvases are hidden.
        if (tutorialFinished == false)
        {
            chef.Gui.tutorialCanvas.gameObject.SetActive(true);
            chef.Gui.normalCanvas.gameObject.SetActive(false);
            chef.Gui.animalInfoCanvas.gameObject.SetActive(false);
        }

		// Skipped tutorial: the active step is dropped, so DisplayActiveAchievement leaves the
		// emptied label alone, and every tutorial display element is hidden.
		if (tutorialFinished == true)
		{
            currentlyActiveAchivement = null;
			chef.Gui.tutorialCanvas.gameObject.SetActive(false);
			chef.Gui.currentAchievementText.text = string.Empty;
			chef.Gui.achievementImage.gameObject.SetActive(false);
			chef.Gui.tutorialTextDisplay.SetActive(false);
			chef.Gui.currentlyDisplayedAchievement.gameObject.SetActive(false);
		}
	}
    //----------------------------------------------------------------------------
    private void DisplayActiveAchievement()
    {
        // With no active step, the label keeps whatever text it already has.
        if (currentlyActiveAchivement != null)
        {
            chef.Gui.currentAchievementText.text = currentlyActiveAchivement.myAchievementText;
        }
    }

    // -------------------------------------------------------------------------------
    private void CreateAllAchievements()
    {
        // One local is reused for every entry. The constructor takes the type, name, instruction
        // text, check method, this manager and a trailing number, which is 0 for tutorial steps
        // and 10 or 15 for the rest. Apart from the first entry, none is stored in a field here.
        Achievement tempAchievement = null;
        //Tutorial tasks
        string myTutorialInstruction = string.Empty;

        myTutorialInstruction = "Click on your animal to display all available actions";
        tempAchievement = new Achievement(AchievementTypes.Tutorial, AchievementNames.TutorialClickAnimal, 
                                          myTutorialInstruction, 
                                          TutorialCheckIfAnimalWasClicked, this, 0);
        // Each tutorial step names its follower in newAvailableAchievements, forming one chain:
        // click, move, scout, berries, find animal, mate, select female, find nest, birth,
        // achievement menu.
        tempAchievement.newAvailableAchievements.Add(AchievementNames.TutorialMoveAnimal);
        // Only this first tutorial step is marked available and made the active step; the later
        // steps keep their default availability.
        tempAchievement.available = true;
        currentlyActiveAchivement = tempAchievement;

        myTutorialInstruction = "Move your animal to a field";
        tempAchievement = new Achievement(AchievementTypes.Tutorial, AchievementNames.TutorialMoveAnimal,
                                         myTutorialInstruction,
                                         TutorialCheckIfAnimalWasMoved, this, 0);
        tempAchievement.newAvailableAchievements.Add(AchievementNames.TutorialScout);

        myTutorialInstruction = "Scout an undiscovered field";
        tempAchievement = new Achievement(AchievementTypes.Tutorial, AchievementNames.TutorialScout,
                                         myTutorialInstruction,
                                         TutorialCheckIfAnimalScouted, this, 0);
        tempAchievement.newAvailableAchievements.Add(AchievementNames.TutorialFood);

        myTutorialInstruction = "Gather berries";
        tempAchievement = new Achievement(AchievementTypes.Tutorial, AchievementNames.TutorialFood,
                                                myTutorialInstruction,
                                                TutorialCheckIfFoodCollected, this, 0);
        tempAchievement.newAvailableAchievements.Add(AchievementNames.TutorialFindAnimal);

        myTutorialInstruction = "Something is hiding in the snow!\n Find out what it is";
        tempAchievement = new Achievement(AchievementTypes.Tutorial, AchievementNames.TutorialFindAnimal,
                                                 myTutorialInstruction,
                                                 TutorialCheckIfAnimalFound, this, 0);
        tempAchievement.newAvailableAchievements.Add(AchievementNames.TutorialMate);

        myTutorialInstruction = "You found a female animal!\nLet's mate them by clicking on the heart icon";
        tempAchievement = new Achievement(AchievementTypes.Tutorial, AchievementNames.TutorialMate,
                                                 myTutorialInstruction,
                                                 TutorialCheckIfAnimalsMated, this, 0);
        tempAchievement.newAvailableAchievements.Add(AchievementNames.TutorialSelectOtherAnimal);

        myTutorialInstruction = "Select the female animal";
        tempAchievement = new Achievement(AchievementTypes.Tutorial, AchievementNames.TutorialSelectOtherAnimal,
                                                 myTutorialInstruction,
                                                 TutorialCheckIfOtherAnimalIsSelected, this, 0);
        tempAchievement.newAvailableAchievements.Add(AchievementNames.TutorialFindNest);

        myTutorialInstruction = "Find a nest field";
        tempAchievement = new Achievement(AchievementTypes.Tutorial, AchievementNames.TutorialFindNest,
                                                 myTutorialInstruction,
                                                 TutorialCheckIfNestFound, this, 0);
        tempAchievement.newAvailableAchievements.Add(AchievementNames.TutorialBirth);

        myTutorialInstruction = "Set the pregnant female on a nest to give birth";
        tempAchievement = new Achievement(AchievementTypes.Tutorial, AchievementNames.TutorialBirth,
                                                 myTutorialInstruction,
                                                 TutorialCheckIfBabyBorn, this, 0);

        allTutorialStepsCompleted = true;

		// tempAchievement still refers to the birth step here, so the achievement-menu step is
		// linked as the birth step's follower before the variable is reused on the next line.
		tempAchievement.newAvailableAchievements.Add(AchievementNames.TutorialAchievements);

		myTutorialInstruction = "Use achievement & gene menus for new challenges and to unlock new genes ";
		// The last tutorial step in the chain; it names no follower.
		tempAchievement = new Achievement(AchievementTypes.Tutorial, AchievementNames.TutorialAchievements,
					myTutorialInstruction,
					 TutorialOpenAchievemtMenu, this, 0);

        // General Achievements --------------------------------------------------------------------------------
        myTutorialInstruction = "Have 10 animals in your tribe";
        // Every general goal is marked available from the start. Several goals share one check
        // method, which tells them apart by myAchievementName.
        tempAchievement = new Achievement(AchievementTypes.Have, AchievementNames.Have10Animals,
                                             myTutorialInstruction,
                                             HaveCheckAnimalsInTribe, this, 10);
        tempAchievement.available = true;
        
        myTutorialInstruction = "Have 20 animals in your tribe";
        // Uses the same check method and the same trailing value of 10 as the 10-animal goal; only
        // the threshold inside HaveCheckAnimalsInTribe differs.
        tempAchievement = new Achievement(AchievementTypes.Have, AchievementNames.Have20Animals,
                                                    myTutorialInstruction,
                                                    HaveCheckAnimalsInTribe, this, 10);
        tempAchievement.available = true;

        myTutorialInstruction = "Have 5 babies in your tribe";
        tempAchievement = new Achievement(AchievementTypes.Have, AchievementNames.Have5Babies,
                                                    myTutorialInstruction,
                                                    HaveCheckAnimalsInTribe, this, 10);
        tempAchievement.available = true;

        myTutorialInstruction = "Have 50 berries";
        tempAchievement = new Achievement(AchievementTypes.Have, AchievementNames.Have50Berries,
                                                    myTutorialInstruction,
                                                    HaveCheckBerries, this, 10);
        tempAchievement.available = true;

        myTutorialInstruction = "Have 100 berries";
        tempAchievement = new Achievement(AchievementTypes.Have, AchievementNames.Have100Berries,
                                                    myTutorialInstruction,
                                                    HaveCheckBerries, this, 15);
        tempAchievement.available = true;

        myTutorialInstruction = "Breed a big bodied, big nosed animal";
        tempAchievement = new Achievement(AchievementTypes.Breed, AchievementNames.BreedBigBodyBigNose,
                                                    myTutorialInstruction,
                                                    BreedCheckGenes, this, 15);
        tempAchievement.available = true;

        myTutorialInstruction = "Breed a double digging paw animal";
        tempAchievement = new Achievement(AchievementTypes.Breed, AchievementNames.BreedDoubleDiggingPaw,
                                                    myTutorialInstruction,
                                                    BreedCheckGenes, this, 15);
        tempAchievement.available = true;

        myTutorialInstruction = "Breed an animal with strength 5 or more";
        tempAchievement = new Achievement(AchievementTypes.Breed, AchievementNames.BreedStrenght5,
                                                    myTutorialInstruction,
                                                    BreedCheckGenes, this, 15);
        tempAchievement.available = true;

        myTutorialInstruction = "Survive for 30 days";
        tempAchievement = new Achievement(AchievementTypes.Survive, AchievementNames.Survive30Days,
                                                    myTutorialInstruction,
                                                    SurviveCheckDaysOver, this, 10);
        tempAchievement.available = true;

        myTutorialInstruction = "Survive for 50 days";
        tempAchievement = new Achievement(AchievementTypes.Survive, AchievementNames.Survive50Days,
                                                    myTutorialInstruction,
                                                    SurviveCheckDaysOver, this, 10);
        tempAchievement.available = true;

        myTutorialInstruction = "Survive for 100 days";
        tempAchievement = new Achievement(AchievementTypes.Survive, AchievementNames.Survive100Days,
                                                    myTutorialInstruction,
                                                    SurviveCheckDaysOver, this, 10);
        tempAchievement.available = true;

        myTutorialInstruction = "Explore 20 snow fields";
        tempAchievement = new Achievement(AchievementTypes.Explore, AchievementNames.Explore20SnowTiles,
                                                    myTutorialInstruction,
                                                    ExploreCheckIfFieldsExplored, this, 15);
        tempAchievement.available = true;

        myTutorialInstruction = "Explore 20 savanna fields";
        tempAchievement = new Achievement(AchievementTypes.Explore, AchievementNames.Explore20SavannaTiles,
                                                    myTutorialInstruction,
                                                    ExploreCheckIfFieldsExplored, this, 15);
        tempAchievement.available = true;

        myTutorialInstruction = "Explore 30 grass fields";
        tempAchievement = new Achievement(AchievementTypes.Explore, AchievementNames.Explore30GrasTiles,
                                                    myTutorialInstruction,
                                                    ExploreCheckIfFieldsExplored, this, 15);
        tempAchievement.available = true;

        myTutorialInstruction = "Defeat 10 carnivores";
        tempAchievement = new Achievement(AchievementTypes.Other, AchievementNames.Defeat10Predators,
                                                    myTutorialInstruction,
                                                    CheckIfOthers, this, 10);
        tempAchievement.available = true;

        myTutorialInstruction = "Defeat 5 moles";
        tempAchievement = new Achievement(AchievementTypes.Other, AchievementNames.Defeat5moles,
                                                    myTutorialInstruction,
                                                    CheckIfOthers, this, 10);
        tempAchievement.available = true;

        myTutorialInstruction = "Find 5 cacti";
        tempAchievement = new Achievement(AchievementTypes.Other, AchievementNames.Find5Cacti,
                                                    myTutorialInstruction,
                                                    CheckIfOthers, this, 10);
        tempAchievement.available = true;

        // The scroll list is filled with AchievementTypes.All only after every entry has been
        // constructed; CreateScrollList is looked up on the same GameObject as chef.Gui.
        CreateScrollList scrollList = chef.Gui.GetComponent<CreateScrollList>();
        scrollList.PopulateList(AchievementTypes.All,this);
    }
    //----------------------------------------------------------------------------
    private void DenfineAchievementsAtGameStart()
    {
    }

    //-------------------------------------------------------------------------------
    public void UpdateAchievements()
    {
        // Refreshes the tutorial label first on every call, before any entry changes state in this
        // pass.
        DisplayActiveAchievement();

        foreach (Achievement tempAchievement in allAchievements)
        {
            if (tempAchievement.solved == true)
            {
                // This condition reduces to "not a Tutorial entry, or the tutorial is still
                // running". Once tutorialFinished is true, Tutorial entries are neither re-marked
                // nor re-checked, while all other entries are handled on every call.
                if ((tutorialFinished == true && tempAchievement.myAchievementType != AchievementTypes.Tutorial) || (tutorialFinished == false))
                {
                    // Solved entries get SetSolvedState on every call, not just once.
                    tempAchievement.SetSolvedState();
                }
            }
            else
            {
                if ((tutorialFinished == true && tempAchievement.myAchievementType != AchievementTypes.Tutorial) || (tutorialFinished == false))
                {
                    // Unsolved entries are evaluated again through Achievement.CheckStatus.
                    tempAchievement.CheckStatus();
                }
            }
        }
    }
    // ==================================================================================================
    // Assign Functions: --------------------------------------------
    private void HaveCheckAnimalsInTribe(Achievement inAchiev)
    {
        // Dispatches on the entry's name; a name not listed here leaves solved unchanged.
        if(inAchiev.myAchievementName == AchievementNames.Have10Animals)
        {
            if(chef.Animals.allAnimalsList.Count >= 10)
            {
                inAchiev.solved = true;
            }
        }
        else if (inAchiev.myAchievementName == AchievementNames.Have20Animals)
        {
            if (chef.Animals.allAnimalsList.Count >= 20)
            {
                inAchiev.solved = true;
            }
        }
        else if (inAchiev.myAchievementName == AchievementNames.Have5Babies)
        {
            // Baby and child lists are counted together: 3 babies and 2 children make 5 and solve
            // this goal.
            if (chef.Animals.allBabyAnimalsList.Count + chef.Animals.allChildAnimalsList.Count >= 5)
            {
                inAchiev.solved = true;
            }
        }
        
        // Whenever solved is true on exit, the entry's myGenePointAmout is added to the static
        // RessourcesManager.genePoints, so the award happens in the same call that solves the
        // goal. The check methods below end the same way.
        if(inAchiev.solved == true)
        {
            RessourcesManager.genePoints += inAchiev.myGenePointAmout;
        }
    }
    // ==================================================================================================
    // Assign Functions: --------------------------------------------
    private void HaveCheckBerries(Achievement inAchiev)
    {
        if (inAchiev.myAchievementName == AchievementNames.Have50Berries)
        {
            if (chef.Ressources.berryCount >= 50)
            {
                inAchiev.solved = true;
            }
        }
        else if (inAchiev.myAchievementName == AchievementNames.Have100Berries)
        {
            if (chef.Ressources.berryCount >= 100)
            {
                inAchiev.solved = true;
            }
        }

        if (inAchiev.solved == true)
        {
            RessourcesManager.genePoints += inAchiev.myGenePointAmout;
        }
    }
    // ------------------------------------------------------------
    private void BreedCheckGenes(Achievement inAchiev)
    {
        // Scans every animal without stopping early; once any animal matches, solved stays true
        // for the rest of the loop. An empty animal list leaves the goal unsolved.
        foreach(Animal tempAnimal in chef.Animals.allAnimalsList)
        {
            if (inAchiev.myAchievementName == AchievementNames.BreedBigBodyBigNose)
            {
                // Compares the gene names at array positions [2,0] and [3,0] with the snout and
                // body genes named in the condition.
                if(tempAnimal.myGeneArray[2,0].myGeneName == GeneNames.SnoutBigNose && tempAnimal.myGeneArray[3, 0].myGeneName == GeneNames.BodyBig)
                {
                    inAchiev.solved = true;
                }
            }
            else if (inAchiev.myAchievementName == AchievementNames.BreedDoubleDiggingPaw)
            {
                // Requires PawDig in both column 0 and column 1 of row 4; PawDig in only one of
                // them does not count.
                if (tempAnimal.myGeneArray[4, 0].myGeneName == GeneNames.PawDig && tempAnimal.myGeneArray[4, 1].myGeneName == GeneNames.PawDig)
                {
                    inAchiev.solved = true;
                }
            }
            else if (inAchiev.myAchievementName == AchievementNames.BreedStrenght5)
            {
                // Strength 5 or more, as the instruction says.
                if (tempAnimal.valueStrength >= 5)
                {
                    inAchiev.solved = true;
                }
            }
        }

        if (inAchiev.solved == true)
        {
            RessourcesManager.genePoints += inAchiev.myGenePointAmout;
        }
    }
    // ---------------------------------------------------------------
    private void SurviveCheckDaysOver(Achievement inAchiev)
    {
        if (inAchiev.myAchievementName == AchievementNames.Survive30Days)
        {
            // Reads the static PhasesManager.daysSurvived. At 50 days, both the 30-day and the
            // 50-day entries pass when each one is checked.
            if (PhasesManager.daysSurvived >= 30)
            {
                inAchiev.solved = true;
            }
        }
        else if (inAchiev.myAchievementName == AchievementNames.Survive50Days)
        {
            if (PhasesManager.daysSurvived >= 50)
            {
                inAchiev.solved = true;
            }
        }
        else if (inAchiev.myAchievementName == AchievementNames.Survive100Days)
        {
            if (PhasesManager.daysSurvived >= 100)
            {
                inAchiev.solved = true;
            }
        }

        if (inAchiev.solved == true)
        {
            RessourcesManager.genePoints += inAchiev.myGenePointAmout;
        }
    }
    // -------------------------------------------------------------
    private void ExploreCheckIfFieldsExplored(Achievement inAchiev)
    {
        if (inAchiev.myAchievementName == AchievementNames.Explore20SnowTiles)
        {
            // Each goal reads its own per-terrain counter on chef.Environment; the grass goal
            // needs 30 fields and the other two need 20.
            if (chef.Environment.exploredSnowFieldCount >= 20)
            {
                inAchiev.solved = true;
            }
        }
        else if (inAchiev.myAchievementName == AchievementNames.Explore20SavannaTiles)
        {
            if (chef.Environment.exploredSavannaFieldCount >= 20)
            {
                inAchiev.solved = true;
            }
        }
        else if (inAchiev.myAchievementName == AchievementNames.Explore30GrasTiles)
        {
            if (chef.Environment.exploredGrasFieldCount >= 30)
            {
                inAchiev.solved = true;
            }
        }

        if (inAchiev.solved == true)
        {
            RessourcesManager.genePoints += inAchiev.myGenePointAmout;
        }
    }
    // ---------------------------------------------------------------
    private void CheckIfOthers(Achievement inAchiev)
    {
        // Predator and mole counts come from chef.Animals, while the cactus count comes from
        // chef.Environment.
        if (inAchiev.myAchievementName == AchievementNames.Defeat10Predators)
        {
            if(chef.Animals.defeatedPredatorsCount >= 10)
            {
                inAchiev.solved = true;
            }
        }
        else if (inAchiev.myAchievementName == AchievementNames.Defeat5moles)
        {
            if (chef.Animals.defeatedMolesCount >= 5)
            {
                inAchiev.solved = true;
            }
        }
        else if (inAchiev.myAchievementName == AchievementNames.Find5Cacti)
        {
            if (chef.Environment.cactiCount >= 5)
            {
                inAchiev.solved = true;
            }
        }

        if (inAchiev.solved == true)
        {
            RessourcesManager.genePoints += inAchiev.myGenePointAmout;
        }
    }
    // ==================================================================================================
    // Assign Functions: --------------------------------------------
    private void TutorialCheckIfAnimalWasClicked(Achievement inAchiev)
    {
        // Solves once any animal is held in the static AnimalManager.animalInHand while this is
        // the active step.
        if (AnimalManager.animalInHand != null)
        {
            if(currentlyActiveAchivement == inAchiev)
            {
                inAchiev.solved = true;
            }
        }
    }

    // --------------------------------------------------------------------------
    private void TutorialCheckIfAnimalWasMoved(Achievement inAchiev)
    {
        // Unlike most tutorial checks, this one does not compare against
        // currentlyActiveAchivement; it solves as soon as the flag is true.
        if (animalHasBeenMoved == true)
        {
            inAchiev.solved = true;
        }
    }

    // ------------------------------------------------------------------------------------
    private void TutorialCheckIfAnimalScouted(Achievement inAchiev)
    {
		// Follows the same pattern as the move step, using animalHasScouted.
		if (animalHasScouted == true)
		{
			inAchiev.solved = true;
		}
    }

    // -----------------------------------------------------------------------
    private void TutorialCheckIfFoodCollected(Achievement inAchiev)
    {
        // Needs the resource manager's foodHasBeenCollected flag to be true and this step to be
        // the active one.
        if (chef.Ressources.foodHasBeenCollected == true && currentlyActiveAchivement == inAchiev)
        {
            inAchiev.solved = true;
        }
    }

    // --------------------------------------------------------------------------
    private void TutorialCheckIfDayFinished(Achievement inAchiev)
    {
        if (chef.Phases.currentPhase == chef.Phases.phasesDict[ "EventPhase" ] && currentlyActiveAchivement == inAchiev )
        {
            inAchiev.solved = true;
        }
    }

    // -------------------------------------------------------------------------
    private void TutorialCheckIfAnimalFound( Achievement inAchiev )
    {
        // More than one animal in allAnimalsList, for example a count of 2, counts as having found
        // another animal.
        if(chef.Animals.allAnimalsList.Count > 1 && currentlyActiveAchivement == inAchiev) {
            inAchiev.solved = true;
        }
    }

    // ------------------------------------------------------------------------
    private void TutorialCheckIfAnimalsMated(Achievement inAchiev)
    {
        
        // At least one entry in allPregnantFemalesList solves the mating step.
        if(chef.Animals.allPregnantFemalesList.Count > 0 && currentlyActiveAchivement == inAchiev) {
            inAchiev.solved = true;
        }
    }

    // ----------------------------------------------------------
    private void TutorialCheckIfOtherAnimalIsSelected(Achievement inAchiev)
    {
        if(AnimalManager.animalInHand != null)
        {
            // The held animal must be female; holding a male leaves the step open.
            if(AnimalManager.animalInHand.mySex == Sex.female && currentlyActiveAchivement == inAchiev)
            {
                inAchiev.solved = true;
            }
        }
    }
    // ----------------------------------------------------------
    private void TutorialCheckIfNestFound(Achievement inAchiev)
    {
        if( currentlyActiveAchivement == inAchiev) {
            // Requires exactly one nest field, so a count of 0 or 2 leaves the step unsolved.
            // Nest.StartManuell adds entries to allNestFields.
            if (chef.Environment.allNestFields.Count == 1)
            {
                inAchiev.solved = true;
            }
        }
    }
    // -------------------------------------------------------------------------------
    private void TutorialCheckIfBabyBorn(Achievement inAchiev)
    {

        if (chef.Animals.allBabyAnimalsList.Count > 0 && currentlyActiveAchivement == inAchiev)
        {
            // Also makes the end-day button clickable when a baby exists.
            chef.Gui.buttonEndDay.interactable = true;
            inAchiev.solved = true;
        }
    }
    //------------------------------------------------
    private void TutorialOpenAchievemtMenu(Achievement inAchiev) 
	{
        // Being the active step sets the static tutorialFinished at once, before the image test
        // below. From the next UpdateAchievements call on, Tutorial entries, this one included,
        // are no longer checked.
        if (currentlyActiveAchivement == inAchiev)
        {
            tutorialFinished = true;
        }

        // Solved only if the achievement image reports itself active at the moment of this call.
        if (chef.Gui.achievementImage.IsActive() == true)
        {
            inAchiev.solved = true;
        }
    }
    // -------------------------------------------------
    public int GetUncoveredFieldsForNestTutorialNumber()
    {
        return numberOfUncoveredFieldsinNestTutorial;
    }

    // --------------------------------------------------
    public void SetUncoveredFieldsForNestTutorialNumber(int inPlus)
    {
        // Adds to the counter rather than replacing it: a value of 3 followed by a call with 2
        // gives 5.
        numberOfUncoveredFieldsinNestTutorial += inPlus;
    }
}
