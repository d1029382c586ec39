/*
 * Predator animal: on awake it attaches a HunterAI that points back at itself and sets its stats
 * and life points; handleAI later corrects myField from the parent Field before starting the AI
 * coroutine.
 */
using UnityEngine;

public class Carnivore : Animal
{
	public int lifePoints;
	public Animal currentTarget;
	
	public Carnivore ()
	{
	}
	
	public override void OnAwake ()
	{
		HunterAI ai = gameObject.AddComponent <HunterAI > ();
		ai.animal = this;
		valueConstitution = 2;
		valueStrength = 2;
		lifePoints = 15;
		if (Application.loadedLevelName.Equals ("MainDevelopment1")) {
			// That level gives carnivores a single life point.
			lifePoints = 1;
		}
	}
	
	public void handleAI ()
	{
		// be sure that the parentField is right. 
		HunterAI ai = GetComponent <HunterAI > ();
		try {
			Field testField = this.transform.parent.gameObject.GetComponent<Field> ();
			if (testField != null && testField != myField) {
				myField = testField;
				Debug.LogWarning ("Carnivore's parentField was NOT EQUAL to his myField. adjusted");
			}
		} catch (UnityException e) {
			Debug.LogWarning ("Could not determine Carnivore's parentField!" + e);
		}
		StartCoroutine (ai.executeAI ());
	}

}
