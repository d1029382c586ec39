using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

/// Manages all relevant tasks that happen around Animals and their behaviour
public class AnimalManager : MonoBehaviour {

	/// The myGame chef, a "dispatcher" containing all other manager classes and acces to everything.
	public GameChef chef;

	/// Prefab of an Animal gameobject.
	public GameObject prefabAnimal;
	
	/// The animal in hand. When an animal is in our hand, it is being touch by the human player and is "selected".
	/// Null if there is no animal in hand.
	public static Animal animalInHand;
	
	/// The animal that the mouse is currently hovering over. Releated to showing the animal description.
	public Animal mouseOverAnimal;
	
	/// The first animal at the beginning of a new game.
	public Animal startAnimal;
	
	/// The first female animal at the beginning of a new game if the tutorial is ongoing, otherwise a
	/// random animal of randomized sex
	public Animal startAnimalFemale;

	/// How many predators are defeated since there last Loop()
	public int defeatedPredatorsCount;
	
	/// How many moles are defeated since there last Loop()
	public int defeatedMolesCount;

	/// Contains every single animal that has been instantiated.
	/// Every animal will be included regardless of being dead, alive or an Egg.
	/// When an animal is deleted, it is also removed from this list. 
	public List<Animal> allAnimalsList = new List<Animal>();

	/// Prefab of a Carnivore object. This will be instatiated.
	public GameObject prefabCarnivore;
	
	/// Contains every single carnivore belonging to the wild part of the environment.
	/// When an carnivore is deleted, it is also removed from this list. 
	public List<Carnivore> allCarnivoresList = new List<Carnivore>();

    /// Returns all babyAnymals in the current collection of all animals.
    public List<Animal> allBabyAnimalsList {
        get {
            List<Animal> tempList = new List<Animal>();
            foreach (Animal tempAnimal in allAnimalsList) {
                if (tempAnimal.myAgeLevel == AgeLevel.Baby) {
                    tempList.Add(tempAnimal);
                }
            }
            return tempList;
        }
    }
    
    /// Returns all childAnymals in the current collection of all animals.
    public List<Animal> allChildAnimalsList {
        get {
            List<Animal> tempList = new List<Animal>();
            foreach (Animal tempAnimal in allAnimalsList) {
                if (tempAnimal.myAgeLevel == AgeLevel.Child) {
                    tempList.Add(tempAnimal);
                }
            }
            return tempList;
        }
    }
    
    /// Returns all animals that are not of the type Egg in the current collection of all animals.
    public List<Animal> allGrownUpAnimalsList {
        get {
            List<Animal> tempList = new List<Animal>();
            foreach (Animal tempAnimal in allAnimalsList) {
                // This tests only for not being a Baby, so children and adults are both included.
                if (tempAnimal.myAgeLevel != AgeLevel.Baby) {
                    tempList.Add(tempAnimal);
                }
            }
            return tempList;
        }
    }

    /// Returns all animals of the type Adult in the current collection of all animals.
    public List<Animal> allAdultAnimalsList {
        get {
            List<Animal> tempList = new List<Animal>();
            foreach (Animal tempAnimal in allAnimalsList) {
                if (tempAnimal.myAgeLevel == AgeLevel.Adult) {
                    tempList.Add(tempAnimal);
                }
            }
            return tempList;
        }
    }

    /// Returns all workable animals (some may be exhausted).
    public List<Animal> allWorkableAnimalsList {
        get {
            List<Animal> tempList = new List<Animal>();
            foreach (Animal tempAnimal in allAnimalsList) {
                if (tempAnimal.canPerformTask) {
                    tempList.Add(tempAnimal);
                }
            }
            return tempList;
        }
    }

    /// Returns all animals that are healthy enough to move.
    public List<Animal> allMoveableAnimalsList {
        get {
            List<Animal> tempList = new List<Animal>();
            foreach (Animal tempAnimal in allAnimalsList) {
                if (tempAnimal.canMove) {
                    tempList.Add(tempAnimal);
                }
            }
            return tempList;
        }
    }

    /// Returns all females that are not pregnant or have a baby right now.
    public List<Animal> allMateableFemalesList {
        get {
            List<Animal> tempList = new List<Animal>();
            foreach (Animal tempAnimal in allAnimalsList) {
                if (tempAnimal.myAgeLevel == AgeLevel.Adult &&
					tempAnimal.mySex == Sex.female &&
					tempAnimal.myBaby == null &&
					!tempAnimal.pregnant) {
                    tempList.Add(tempAnimal);
                }
            }
            return tempList;
        }
    }
    
    /// Returns all females that are curently pregnant.
    public List<Animal> allPregnantFemalesList {
        get {
            List<Animal> tempList = new List<Animal>();
            foreach (Animal tempAnimal in allAnimalsList) {
                if (tempAnimal.pregnant) {
                    tempList.Add(tempAnimal);
                }
            }
            return tempList;
        }
    }

	/// Initalizes variables
	void Start(){
		animalInHand = null;
		defeatedPredatorsCount = 0;
		defeatedMolesCount = 0;
	}//fucn

	/// Makes every animal do its Loop() function to check for its actions.
    public void Loop() {
		for (int i = 0; i < allAnimalsList.Count; i++) {
			Animal tempAnimal = allAnimalsList[i];
			tempAnimal.Loop();
		}
    }

	/// Instantiates an prefab animal, adds it to all animals list and returns it.
    public Animal InstantiateAnimal(Field inField) {
        // Instantiate Component
        GameObject tempObject = Instantiate(prefabAnimal, new Vector3(0, 10, 0), Quaternion.identity) as GameObject;
        // The spawn position is a fixed point above the origin; callers such as MeetWildAnimal
        // move the animal onto its field afterwards. Only myField is set here, so the field's
        // animalOnMe is left to the caller.
        tempObject.transform.rotation = Quaternion.Euler(0, 180, 0);
        Animal tempAnimal = tempObject.GetComponent<Animal>();
        tempAnimal.myField = inField;
        // Add to collection
        allAnimalsList.Add(tempAnimal);
        // Once added, the animal stays in allAnimalsList until DeleteAnimal removes it; dead
        // animals are not filtered out here, so every list property and Loop() still visits them.
        return tempAnimal;
	}//func

	/// Deletes an animal.
    public void DeleteAnimal(Animal inAnimal) {
		// play animal dead sound
		inAnimal.audioSourceAnimal.clip = inAnimal.animalSounds[8]; //8 = dead
		inAnimal.audioSourceAnimal.Play();

        // remove this animal from all carnivore's temporary targets before deleting
        foreach (Carnivore tempCarnivore in allCarnivoresList) {
            // A carnivore still aiming at this animal would otherwise hold a reference to a
            // destroyed object.
            if(tempCarnivore.GetComponent<HunterAI>().currentTarget == inAnimal) {
                tempCarnivore.GetComponent<HunterAI>().currentTarget = null;
            }
        }
        // if the animal has a baby, the baby takes its field
        if (inAnimal.myBaby != null) {
            // A baby inherits its mother's field and becomes the field's occupant, so the field is
            // not left empty while the baby still stands there.
            inAnimal.myBaby.myField = inAnimal.myField;
            inAnimal.myBaby.myField.animalOnMe = inAnimal.myBaby;
            inAnimal.myBaby.animalMama = null;
        // otherwise the field remains empty
        } else {
            if (inAnimal.myField != null) {
                inAnimal.myField.animalOnMe = null;
            }
        }
        // remove taskbuttons if needed
        if (inAnimal == animalInHand) {
            // Task buttons belong to the animal in hand; after deletion they would point at a
            // destroyed animal.
            chef.Gui.RemoveAllTaskButtons();
		}
        // remove animal from all animals list
        allAnimalsList.Remove(inAnimal);
        // The animal leaves the list before its events are removed and its object destroyed, so a
        // Loop() over allAnimalsList never reaches a destroyed object.
        inAnimal.RemoveEventsWhenDeleted();
        // remove the animal
        if(inAnimal != null) {
            Destroy(inAnimal.gameObject);
        }
    }

	/// Deletes a carnivore because it has been killed. Well, even carnivores can die.
	/// Carnivore will be removed from all carnivore list and removed from the object manager.
    public void DeleteCarnivore(Carnivore carni) {
        // This counter only grows here; Start() resets it to zero.
        defeatedPredatorsCount++;
        // Create food objects where the animal died
        GameObject tempSpawnerF = Instantiate(chef.Ressources.foodSpawner, carni.myField.transform.position, Quaternion.identity) as GameObject;
        // Ten meat objects are spawned at the carnivore's position before the field loses its
        // carnivore, because the spawn position is read from carni.myField.
        tempSpawnerF.GetComponent<ObjectSpawner>().SpawnObject(10, carni.myField.transform.position, chef, ObjectType.Meat);
        // delete carnivores
        carni.myField.RemoveCarnivore();
        allCarnivoresList.Remove(carni);
        carni.RemoveEventsWhenDeleted();
		// Destroy the object
        if (carni != null) {
            Destroy(carni.gameObject);
        }
    }
    
    /// Meets a wild animal after immersion has been triggered. Wild animals will be added to the tribe.
    public void MeetWildAnimal(Field inField) {
		Debug.Log("A wild animal joined your group");
        Animal tempAnimal = chef.Animals.InstantiateAnimal(inField);
        // Alter according to wether this is carnivore or an animal
        if(tempAnimal.GetComponent<Carnivore>() == null) {
			// During the tutorial the joining animal is always a female named Eve, and it becomes
			// startAnimalFemale.
			if(!AchievementManager.tutorialFinished) {
    	        tempAnimal.SetManuellProperties("Eve", Sex.female);
    	        startAnimalFemale = tempAnimal;
    	        
    	    } else {
        		tempAnimal.SetRandomProperties(inField, false);
			}
	        tempAnimal.transform.position = inField.transform.position;
	        tempAnimal.myField = inField;
	        tempAnimal.myField.animalOnMe = tempAnimal;
	        tempAnimal.transform.parent = tempAnimal.myField.transform;
		}
    }

    /// Used to execute task of an animal (MoleWant or CarnivoreWant)
    public void ExecuteTask(Animal inAnimal, Field inField, Animal inAnimalMate, ButtonTask inButtonTask) {
        // A task runs only while the animal wants a task and can move; any other call ends its
        // turn instead. Either way, feeding, the face texture and the action points are updated
        // below.
        if (inAnimal.GetAnimalState() == AnimalState.TaskWant && inAnimal.canMove) {
            // The count goes up even for AnimalTasks.Nothing, so idling still uses one of the
            // day's tasks.
            inAnimal.tasksPerformedToday ++;
			// Remove buttons
			chef.Gui.RemoveAllTaskButtons();
            Debug.Log("My Task: " + inAnimal.myTask);
			switch (inAnimal.myTask) {
            // make animals do nothing
            case AnimalTasks.Nothing:
                break;

            // 1) MOVE WORK
            case AnimalTasks.Move:
                PlaceAnimalOnField(inField);
                chef.Environment.MolesCheckIfFeelingSafe();
                chef.Achievements.animalHasBeenMoved = true;
                break;

            // 2.1) ATTACK ON PREY
            case AnimalTasks.AttackPrey:
				Debug.Log("Attacking a mole");
				// play animal attack sound
				inAnimal.audioSourceAnimal.clip = inAnimal.animalSounds[2]; //2 = attack
				inAnimal.audioSourceAnimal.Play();
				Prey_Rabbit tempPrey = inButtonTask.myPrey;
				// check if strength is sufficient to overcome the prey's defense
				if(inAnimal.valueStrength >= tempPrey.defense) {
					tempPrey.TakeDamage(inAnimal.valueStrength);
					Debug.Log("Killed a mole");
				}
                break;
            
            // 2.2) ATTACK ON PREDATOR
            case AnimalTasks.AttackPredator:
                Carnivore cTemp = inButtonTask.myCarnivore;
                Debug.Log("!!!!! About to damage the carnivore");
				// play animal attack sound
				inAnimal.audioSourceAnimal.clip = inAnimal.animalSounds[2]; //2 = attack
				inAnimal.audioSourceAnimal.Play();
                cTemp.TakeDamage(inAnimal.valueStrength, DamageReason.Predator);
                break;

            // 2.3) ATTACK ON STATIC FIELD OBJECTS (BERRYBUSH)
            case AnimalTasks.AttackEnvironment:
                Debug.Log("!!!!! About to damage the bush");
				// play animal attack sound
				inAnimal.audioSourceAnimal.clip = inAnimal.animalSounds[2]; //2 = attack
				inAnimal.audioSourceAnimal.Play();
	            // if there is a cactus in the bush, the animal takes damage
	        	if (inButtonTask.myField.GetBerryBush().GetComponent<Cactus>() != null) {
	        	    inAnimal.TakeDamage(1, DamageReason.Cactus);
	            }
                inButtonTask.myField.GetBerryBush().BeDestroyed();
                Destroy(inButtonTask.myField.GetBerryBush().gameObject);
                inButtonTask.myField.DestroyFieldObject();
                chef.Environment.SwitchField(inButtonTask.myField, FieldObjectType.DugUp, false);
                break;
            
            // 3) MATE WORK
            case AnimalTasks.Mate:
				// if the animal is not trying to mate with itself, the mating is allowed
                if(inAnimalMate != inAnimal) {
                    MateAnimals(inAnimalMate, inAnimal);
                    chef.Gui.HideMateButton();
                }
                break;
                
            // 4.1) EXPLORE WORK
            case AnimalTasks.Explore:
                // exploration behaviour for tutorial achievements
				if (!AchievementManager.tutorialFinished) {
				    // uncover bushes during tutorial
				    if (AchievementManager.currentlyActiveAchivement.myAchievementName == AchievementNames.TutorialScout) {
				        if (inField.biome.type == BiomeType.Grass) {
				            chef.Environment.SwitchField(inField, FieldObjectType.BerryBushGrass, true);
				        } else if (inField.biome.type == BiomeType.Desert) {
				            chef.Environment.SwitchField(inField, FieldObjectType.BerryBushDesert, true);
				        } else if (inField.biome.type == BiomeType.Tundra) {
				            chef.Environment.SwitchField(inField, FieldObjectType.BerryBushTundra, true);
				        }
                        chef.Achievements.animalHasScouted = true;
                                                
                    // replace stones by nests until the nest achievement is accomplished
                    } else if (AchievementManager.currentlyActiveAchivement.myAchievementName == AchievementNames.TutorialFindNest) {
                        int uncoveredFieldsForNestTutorialNumber = chef.Achievements.GetUncoveredFieldsForNestTutorialNumber();
                        // 1st Field is a simple stone
                        if (uncoveredFieldsForNestTutorialNumber == 0) {
				            chef.Environment.SwitchField(inField, FieldObjectType.Stone, true);
                            chef.Achievements.SetUncoveredFieldsForNestTutorialNumber(1);
				        // 2nd Field is a nest
				        } else if (uncoveredFieldsForNestTutorialNumber == 1) {
                            chef.Environment.SwitchField(inField, FieldObjectType.Nest, true);
				        }
				    // empty fields otherwise
				    } else {
				        chef.Environment.SwitchField(inField, FieldObjectType.None, false);
				    }
				// normal behaviour
				} else {	
                    // count explored fields of special type units
				    if (inField.floorType == FieldFloorType.Tundra) {
				        chef.Environment.exploredSnowFieldCount++;
				    }
    				chef.Environment.SwitchField(inField, FieldObjectType.None, false);
    				// count explored fields of special type units
    				if (inField.floorType == FieldFloorType.Savanna) {
                    	chef.Environment.exploredSavannaFieldCount ++;
    				}
    				// count explored fields of special type units
    				if (inField.floorType == FieldFloorType.Gras) {
    		            chef.Environment.exploredGrasFieldCount ++;
    				}
    			}
                // uncover foge
                inField.UncoverFog(true);
                break;

            // 4.2) COLLECT FOOD
            case AnimalTasks.CollectFood:
                BerryBush bushTemp = inField.GetBerryBush();
                // Gathering reduces the bush by the animal's collecting value. FeedAnimal skips
                // the berry cost for CollectFood, so gathering does not use up a berry.
                bushTemp.RecalculateBush(inAnimal.valueCollecting);
                // if there is a cactus in the bush, the animal takes damage
	        	if (bushTemp.GetComponent<Cactus>() != null) {
	        	    inAnimal.TakeDamage(1, DamageReason.Cactus);
	            }
                chef.Ressources.foodHasBeenCollected = true;
                break;
            // 4.3) DIG UP FOOD
            case AnimalTasks.DigUpFood:
                Debug.Log("Digging up berries");
                Field fieldTemp = chef.Environment.SwitchField(inField, FieldObjectType.DugUp, false);
                fieldTemp.GetDigUp().BeerenAusgraben(inAnimal);
                break;
            }
        } else {
            Debug.Log("TASKS DONE");
            inAnimal.SetAnimalState(AnimalState.TaskDone);
            inAnimal.lightSelected.enabled = false;
            animalInHand = null;
        }
        chef.Gui.StartHandleTaskButtonsDelayed();
        // Feeding is started after every call, including the TaskDone branch. With no berries left
        // the animal takes one hunger damage instead.
        StartFeedingCoroutine(inAnimal, inButtonTask);
        inAnimal.ChangeFaceTexture(inAnimal.GetAnimalState());
        inAnimal.UpdateActionPoints();
       
    }
    /// Mates two animals.
    public void MateAnimals(Animal inTier1, Animal inTier2) {
        // check if the animals are not the same (same object)
        if (inTier1 != inTier2) {
            inTier1.Mate();
            inTier2.Mate();
            // This Animal is only a temporary holder for the mother reference. The genes are
            // written to the mother's geneArrayMyBaby and immunityArrayMyBaby, and the holder is
            // destroyed at the end.
            Animal baby = new Animal();
            // give the mama to the baby
            baby.animalMama = inTier1.mySex == Sex.female ? inTier1 : inTier2;

			// Create genearray
			Gene[,] tempGenes = new Gene[GeneManager.geneTypeCount,2];

			// Randomly create gene for the baby
			for(int i=0;i<6;i++) {
				tempGenes[i,0] = inTier1.myGeneArray[i, UnityEngine.Random.Range(0, 2)];
				tempGenes[i,1] = inTier2.myGeneArray[i, UnityEngine.Random.Range(0, 2)];
			}//for

			// Debug genome generation
			Debug.Log("LETTER" + inTier1.myGeneArray[6, 0].immunityLetter);

			// Gene row 6 is inherited the same way but outside the loop.
			tempGenes[6,0] = inTier1.myGeneArray[6, UnityEngine.Random.Range(0, 2)];
			tempGenes[6,1] = inTier2.myGeneArray[6, UnityEngine.Random.Range(0, 2)];
            
            baby.animalMama.geneArrayMyBaby = tempGenes;
            
            // inheritance of immunity letters
            // randomly decide wether letter1 or letter2 will be inherited from the moles
            int randomMoleChooser1 = UnityEngine.Random.Range(1, 3);
            int randomMoleChooser2 = UnityEngine.Random.Range(1, 3);
            // mole 1
            int moleLetter1;
            if (randomMoleChooser1 == 1) {
                moleLetter1 = inTier1.immunityLetter1;
            } else {
                moleLetter1 = inTier1.immunityLetter2;
            }
            // mole 2
            int moleLetter2;
            if (randomMoleChooser2 == 1) {
                moleLetter2 = inTier2.immunityLetter1;
            } else {
                moleLetter2 = inTier2.immunityLetter2;
            }
            // pass those letters to the baby
            baby.animalMama.immunityArrayMyBaby[0] = moleLetter1;
            baby.animalMama.immunityArrayMyBaby[1] = moleLetter2;
			Destroy(baby);
        }
    }
    
    /// Starts feeding an animal.
    public void StartFeedingCoroutine(Animal inAnimal, ButtonTask inTask) {
        
        if (chef.Ressources.berryCount > 0) {
            StartCoroutine(FeedAnimal(inAnimal));
        } else {
			inAnimal.TakeDamage(1, DamageReason.Hunger);
        }
    }
    
    /// Feeds an animal.
    public IEnumerator FeedAnimal(Animal inAnimal) {
                
        if(inAnimal != null && !PhasesManager.gameOver) {
            Vector3 tempStart = Camera.main.ViewportToWorldPoint(chef.Gui.berryImage.transform.position);
            Debug.Log("MA TASK: " + inAnimal.myTask);
			// collecting animals do not consume a berry
			if(inAnimal.myTask != AnimalTasks.CollectFood) {
				// The berry is subtracted before the animation starts, so the count is already
				// lower while the berry is still flying.
				chef.Ressources.berryCount--;
			}
                
            Animator tempAnimatorFood = chef.Gui.berryAnimator;
            tempAnimatorFood.Play("UseABerry");
            Vector3 tempGoal = inAnimal.head.transform.position;
            GameObject tempBeere = Instantiate(chef.Ressources.berry, tempStart, Quaternion.identity) as GameObject;
            // Each frame the berry moves 5 * deltaTime of the remaining distance toward the head.
            // The loop ends within 0.5 units, and the goal is read once, so it does not follow a
            // moving head.
            while(Vector3.Distance(tempBeere.transform.position, tempGoal) > 0.5f) {
                tempBeere.transform.position = Vector3.Lerp(tempBeere.transform.position, tempGoal, Time.deltaTime * 5);
                yield return null;
            }
            Destroy(tempBeere);
            StopCoroutine("FeedAnimals");
        }
    }
    
    /// Calculates the tribe's hearing ability by summarizing every animals hearing value.
    public int CalculateTribeHearingAbility() {
        int sum = 0;
        foreach (Animal animal in allAnimalsList) {
            sum += animal.valueHearing;
        }
        return sum;
    }

    /// Places an animal on a field.
    public void PlaceAnimalOnField(Field inField) {
        Debug.Log("Animal was placed on a new field");
        Animal tempAnimal = animalInHand;
        // Alter according to wether this is carnivore or an animal
        if(tempAnimal.GetComponent<Carnivore>() == null) {
	        tempAnimal.transform.position = inField.transform.position;
	        // Reset variables
	        if (animalInHand.GetComponent<Animal>().myBaby) {
				Debug.Log("Giving my field to my baby");
				tempAnimal.myBaby.myField = tempAnimal.myField;
				tempAnimal.myBaby.myField.animalOnMe = tempAnimal.myBaby;
				tempAnimal.myBaby.animalMama = null;
				tempAnimal.myBaby = null;
			} else {
				tempAnimal.myField.animalOnMe = null;
			}
	        tempAnimal.myField = inField;
	        tempAnimal.myField.animalOnMe = tempAnimal;
	        tempAnimal.transform.parent = tempAnimal.myField.transform;
		}
		tempAnimal.ReactToFieldTemperature();
    }
    
    /// Instantiates a carnivore
    public Carnivore InstantiateCarnivore(Field inField) {
        // Instantiate Component
        GameObject tempObject = Instantiate(prefabCarnivore, inField.transform.position, Quaternion.identity) as GameObject;
        tempObject.transform.rotation = Quaternion.Euler(0, 180, 0);
        Carnivore tempCarnivore = tempObject.GetComponent<Carnivore>();
        // Add to collection
        allCarnivoresList.Add(tempCarnivore);
        inField.AddCarnivore(tempCarnivore);
        return tempCarnivore;
    }

    /// Check if the all carnivores have performed their tasks for the day
    public bool CheckCarnivoresDone() {
        foreach (Carnivore carn in allCarnivoresList) {
            // A carnivore counts as done once its tasks for the day reach its constitution value.
            // With no carnivores this returns true.
            if (carn.tasksPerformedToday < carn.valueConstitution) {
                return false;
            }
        }
        Debug.Log("Carnivores have DONE their stuff");
        return true;
    }
    
	/// Check if an animal an adjacent animal waiting
    public bool CheckIfAnimalSitsNextToHiddenAnimal() {
        // This needs a non-null animalInHand that has a field.
        List<Field> fieldList = animalInHand.myField.GetCurrentFieldNeighbors();
        foreach (Field fieldTemp in fieldList) {
            if (fieldTemp.GetHidingPlace() != null && fieldTemp.GetHidingPlace().eventSomethingHidding) {
                Debug.Log("An animal is hidding close by!");
                return true;
            }
        }
        return false;
    }
    
    /// Returns the first possible field where the wild tutorial animal is hiding.
    public Field GetFieldWhereTutorialAnimalIsHidding() {
        // When no border field hides the wild animal, this returns null.
        foreach (Field fieldTemp in chef.Environment.allTerritoryBorderFields) {
            if (fieldTemp.GetHidingPlace() != null && fieldTemp.GetHidingPlace().wildAnimalHidding) {
                return fieldTemp;
            }
        }
        return null;
    }
	
	/// Check for every animal in the tribe if they are same sex or at least one animal of both sexes
    public bool CheckIfMembersOfBothSexInPopulation() {
        // With zero or one animal no sex can differ, so the result is false. The default value
        // only matters for an empty list.
        Sex sexOfFirstAnimalInList = Sex.female;
		// Index 0 is read only when the list is not empty.
		if(allAnimalsList.Count > 0) { //need this precondition else we get indexoutofrange
			sexOfFirstAnimalInList = allAnimalsList[0].mySex;
		}
        foreach (Animal animal in allAnimalsList) {
            if (animal.mySex != sexOfFirstAnimalInList) {
                return true;
            }
        }
        return false;
    }
}


public class CheatManager : MonoBehaviour {

    private GameChef chef;
    
    public Text fps;
    private void Start() {
        chef = GameObject.Find("GameChef").GetComponent<GameChef>();
    }

    private void Update() {
        
        // Outside the listed level and WebGL, cheats fire only on a frame where "c" and the cheat
        // key are both pressed down.
        bool cheatState = Input.GetKeyDown("c");
        // Turn on cheats automatically  on these levels
        if (Application.loadedLevelName == "MainDevelopment1" ||
            Application.platform == RuntimePlatform.WebGLPlayer) {
            cheatState = true;
        }
        if (Input.GetKeyDown("z") && cheatState) {
            chef.Phases.EndPhase();
        }
        if (Input.GetKeyDown("b") && cheatState) {
            chef.Ressources.berryCount += 10;
        }
        if (Input.GetKeyDown("u") && cheatState) {
            Screenshot.Take(1);
        }
        if (Input.GetKeyDown("g") && cheatState) {
            RessourcesManager.genePoints += 10;
        }
        if (Input.GetKeyDown("l") && cheatState) {
            Debug.Log("reload level");
            // The round is ended before the scene reloads, so the end-of-round handling runs on
            // the current state.
            chef.Phases.EndRound();
            Application.LoadLevel(Application.loadedLevel);
        }
        if (Input.GetKeyDown("p") && cheatState) {
            Debug.Log("dev_gui for map gen");
            chef.Environment.OpenWorldToggleGui();
        }
        if (Input.GetKeyDown("m") && cheatState) {
            // cheat code to discover everything at once
            List<Field> unexplored_fields = chef.Environment.allUnexploredFields;
            Debug.Log("explore all fields at once, there are #" + unexplored_fields.Count + " unexplored fields");
            foreach (Field f in unexplored_fields) {
                // SwitchField is called with FieldObjectType.None for each field, so the fields
                // are explored without the counting that an Explore task does.
                chef.Environment.SwitchField(f, FieldObjectType.None, false);
            }
        }
    }

}
