/*
 * Runs the random night events: one roll from 1 to 100 is tested against every event's chance, and
 * chances drift whether or not an event fires. CheckIfEventsAreHappening gathers at most three
 * firing events into eventsHappeningThisNight, and StartExecutingEvents later runs them one by one
 * through ExecuteEvent, which calls chef.Phases.EndPhase when the list runs out without a panel to
 * show. The Chance objects are shared with the NightEvent entries, so any change to a chance also
 * changes how ChooseEvents ranks it. During the tutorial the checks are skipped and fixed info
 * events are shown instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class EventManager
{
    private GameChef chef;
	/// <summary>
	/// An event fires when its chance is strictly greater than the roll, so 0 never fires and 100
	/// always does.
	/// </summary>
	private Chance animalChance;
    private Chance carnivoreChance;
    private Chance draughtChance;
	private Chance surpriseSexChance;
	private Chance heatWaveChance;
	private Chance coldWindChance;
	private Chance rainChance;
    private Chance sicknessChance;
    /// <summary>
    /// Set by EventRain and cleared at the start of every CheckForEvents; read through
    /// GetIfRainIsComing.
    /// </summary>
    private bool rainComing;
    public bool draughtComing;

	private int maxAmountOfEventsPerNight = 3;

    public List<NightEvent> allEvents = new List<NightEvent>();

	/// <summary>
	/// Heat and cold nights both count against the single comboLenght, so a heat run and a cold run
	/// share one length.
	/// </summary>
	private int hotterCounter;
	private int coolerCounter;
	/// <summary>
	/// Counts drought nights against draughtComboLenght; a length of 0 means no run is planned and
	/// CheckForDraught picks a new one.
	/// </summary>
	private int draughtCounter;
	private int comboLenght;
	private int draughtComboLenght;
	
	private bool eventTextDisplayed;

	private int tutorialInfoEventNumber;

	/// <summary>
	/// Index into eventsHappeningThisNight of the event being shown; reset to 0 by
	/// StartExecutingEvents and advanced when ExecuteEvent skips an event.
	/// </summary>
	public int currentlyDislayedEventNumber;

	public List<NightEvent> eventsHappeningThisNight = new List<NightEvent>();
	/// <summary>
	/// Events of tonight still flagged isNew; rebuilt before execution, and only its count is
	/// passed on.
	/// </summary>
	public List<NightEvent> newEvents = new List<NightEvent>();

	public bool eventsFinished;

    public CreateScrollListEvents eventScrollList;


	/// <summary>
	/// Random.Range on ints excludes the upper bound, so the animal chance starts at 40 to 99, rain
	/// and drought at 0 to 49, heat and cold at 0 to 19. chef must be assigned before
	/// CreateAllEvents, which reads chef.Gui.
	/// </summary>
	public EventManager(GameChef inChef){

		animalChance = new Chance ();
		rainChance = new Chance ();
		draughtChance = new Chance ();
        carnivoreChance = new Chance();
        sicknessChance = new Chance();
		surpriseSexChance = new Chance ();
		heatWaveChance = new Chance();
		coldWindChance = new Chance();

        animalChance.myValue = Random.Range(40, 100);
        rainChance.myValue = Random.Range(0, 50);
        draughtChance.myValue = Random.Range(0, 50);
		carnivoreChance.myValue = 10;
        sicknessChance.myValue = 0;
		surpriseSexChance.myValue = 0;
		heatWaveChance.myValue = Random.Range(0, 20);
		coldWindChance.myValue = Random.Range(0, 20);

		hotterCounter = 0;
		coolerCounter = 0;
		comboLenght = 0;

		draughtCounter = 0;
		draughtComboLenght = 0;

		chef = inChef;

		tutorialInfoEventNumber = 0;

		CreateAllEvents ();
	}

	#region Event Creation

	/// <summary>
	/// Builds the eight NightEvent entries once; the same objects are reused every night, so an
	/// isNew flag cleared by ExecuteEvent stays cleared. List order is check order: rain is checked
	/// before drought and heat before cold, which matters because some checks zero another event's
	/// chance.
	/// </summary>
	private void CreateAllEvents()
	{
		NightEvent tempEvent = null;

		tempEvent = new NightEvent ();
		tempEvent.myEventName = EventName.NewAnimal;
		tempEvent.myCheckDelegate = CheckForWildAnimal;
		tempEvent.myExecuteDelegate = EventAnimalAppears;
		// With no image, ExecuteEvent never shows a panel for the wild animal and passes straight
		// to the next event.
		tempEvent.showEventImage = false;
		tempEvent.myChance = animalChance;
		tempEvent.isNew = true;
		allEvents.Add (tempEvent);

		tempEvent = new NightEvent ();
		tempEvent.myEventName = EventName.NewCarnivore;
		tempEvent.myCheckDelegate = CheckForCarnivore;
		tempEvent.myExecuteDelegate = EventCarnivoreAppears;
		tempEvent.showEventImage = true;
		tempEvent.myChance = carnivoreChance;
		tempEvent.isNew = true;
		tempEvent.myText = "A carnivore is in your territory";
		allEvents.Add (tempEvent);

		tempEvent = new NightEvent ();
		tempEvent.myEventName = EventName.Rain;
		tempEvent.myCheckDelegate = CheckForRain;
		tempEvent.myExecuteDelegate = EventRain;
		tempEvent.showEventImage = true;
		tempEvent.myChance = rainChance;
		tempEvent.isNew = true;
		tempEvent.myText = "All berries regrew thanks to the rain";
		allEvents.Add (tempEvent);

		tempEvent = new NightEvent ();
		tempEvent.myEventName = EventName.Draught;
		tempEvent.myCheckDelegate = CheckForDraught;
		tempEvent.myExecuteDelegate = EventDraught;
		tempEvent.showEventImage = true;
		tempEvent.myChance = draughtChance;
		tempEvent.myText = "A drought is keeping the berries from growing";
		tempEvent.isNew = true;
		allEvents.Add (tempEvent);


		tempEvent = new NightEvent ();
		tempEvent.myEventName = EventName.HotterClimate;
		tempEvent.myCheckDelegate = CheckForHeatWave;
		tempEvent.myExecuteDelegate = EventHeatWave;
		tempEvent.showEventImage = true;
		tempEvent.myChance = heatWaveChance;
		tempEvent.myText = "The climate got hotter";
		tempEvent.isNew = true;
		allEvents.Add (tempEvent);

		tempEvent = new NightEvent ();
		tempEvent.myEventName = EventName.CoolerClimate;
		tempEvent.myCheckDelegate = CheckForColdWind;
		tempEvent.myExecuteDelegate = EventColdWind;
		tempEvent.showEventImage = true;
		tempEvent.myChance = coldWindChance;
		tempEvent.myText = "The climate got cooler";
		tempEvent.isNew = true;
		allEvents.Add (tempEvent);

		tempEvent = new NightEvent ();
		tempEvent.myEventName = EventName.SurpriseSex;
		tempEvent.myCheckDelegate = CheckSurpriseSex;
		tempEvent.myExecuteDelegate = EventSurpriseSex;
		tempEvent.showEventImage = true;
		tempEvent.myChance = surpriseSexChance;
		tempEvent.myText = "A wild male mated with some of your females";
		tempEvent.isNew = true;
		allEvents.Add (tempEvent);

		tempEvent = new NightEvent ();
		tempEvent.myEventName = EventName.Sickness;
		tempEvent.myCheckDelegate = CheckForSickness;
		tempEvent.myExecuteDelegate = EventSickness;
		tempEvent.myChance = sicknessChance;
		tempEvent.myText = "A sickness is spreading";
		tempEvent.showEventImage = true;
		tempEvent.isNew = true;
		allEvents.Add (tempEvent);


        //  Neuer Kram, um events zu zeigen
        eventScrollList = chef.Gui.GetComponent<CreateScrollListEvents>();
        // The scroll list is filled from allEvents, so this must follow the last Add.
        eventScrollList.PopulateList(this);
        eventScrollList.FilterEvents(this);
	}
	

	#endregion

	#region Execute Events

	/// <summary>
	/// Stops last night's rain effects and, after the tutorial, starts the display coroutine on
	/// chef.Gui, since this class is not a MonoBehaviour and cannot run coroutines itself.
	/// </summary>
	public void StartExecutingEvents()
	{
		eventsFinished = false;
		chef.Sound.soundRain.Stop ();
		chef.Environment.rainParticle.Stop ();

		if (AchievementManager.tutorialFinished)
		{
			// The coroutine runs only up to its first yield here, so the index reset below is in
			// place before it is read.
			chef.Gui.StartCoroutine (WaitUntilCarnivoresAreDone());
			currentlyDislayedEventNumber = 0;
			Debug.Log ("----------- " + eventsHappeningThisNight.Count + " Events will happen tonight");
		}
	}

	/// <summary>
	/// Waits 2.5 seconds if any carnivore's HunterAI is in attack mode, otherwise 0 seconds, then
	/// shows the first event. The list is indexed at 0, so it must hold at least one event.
	/// </summary>
	private IEnumerator WaitUntilCarnivoresAreDone()
	{
		bool carnisAreAttacking = false;
		float waitTime = 0;

		foreach (Carnivore tempCarni in chef.Animals.allCarnivoresList) {
			if (tempCarni.GetComponent<HunterAI>().isInAttackMode)
			{
				Debug.Log("Wait a bit, carnivore is attacking!");
				carnisAreAttacking = true;
				waitTime = 2.5f;
				break;
			}
		}

		yield return new WaitForSeconds (waitTime);
		
		// Only the count of this list reaches ExecuteEvent.
		newEvents.Clear ();

		for (int i = 0; i < eventsHappeningThisNight.Count; i++) {
			if(eventsHappeningThisNight[i].isNew)
			{
				newEvents.Add ((eventsHappeningThisNight[i]));
			}
		}


		ExecuteEvent (eventsHappeningThisNight [currentlyDislayedEventNumber], currentlyDislayedEventNumber + 1, eventsHappeningThisNight.Count, newEvents.Count);
	}

	/// <summary>
	/// Picks the sprite by index in chef.Gui.iconsEvents, which needs at least seven entries;
	/// NewAnimal has no case and leaves the sprite as it was.
	/// </summary>
	private void DisplayEventIcon(NightEvent inEvent)
	{
		switch (inEvent.myEventName) {
		case EventName.Rain:
			chef.Gui.iconEvents.sprite = chef.Gui.iconsEvents[2];
			break;
		case EventName.NewCarnivore:
			chef.Gui.iconEvents.sprite = chef.Gui.iconsEvents[0];
			break;
		case EventName.HotterClimate:
			chef.Gui.iconEvents.sprite = chef.Gui.iconsEvents[6];
			break;
		case EventName.CoolerClimate:
			chef.Gui.iconEvents.sprite = chef.Gui.iconsEvents[5];
			break;
		case EventName.Sickness:
			chef.Gui.iconEvents.sprite = chef.Gui.iconsEvents[3];
			break;
		case EventName.SurpriseSex:
			chef.Gui.iconEvents.sprite = chef.Gui.iconsEvents[4];
			break;
		case EventName.Draught:
			chef.Gui.iconEvents.sprite = chef.Gui.iconsEvents[1];
			break;

		}

	}


	/// <summary>
	/// inCurrentNumber is the 1-based position of inEvent and inTotalNumber the list size. The
	/// panel and buttons are hidden first, the event's action runs and writes the panel text, and
	/// the panel is shown only for an event with an image that has not been shown before; that ends
	/// the call. Otherwise the index moves on and the method calls itself for the next event, and
	/// after the last one it ends the phase.
	/// </summary>
	public void ExecuteEvent(NightEvent inEvent, int inCurrentNumber, int inTotalNumber, int inNewEvents)
	{
		eventsFinished = false;
		
		
		chef.Gui.imageEvents.gameObject.SetActive (false);
		chef.Gui.buttonCloseEvents.gameObject.SetActive (false);
		chef.Gui.buttonShowNextEvent.gameObject.SetActive (false);

		int tempCurrentEventNumber = inCurrentNumber;

		inEvent.myExecuteDelegate ();

        eventScrollList.FilterEvents(this);

		if (inEvent.showEventImage && inEvent.isNew) {

			chef.Gui.imageEvents.gameObject.SetActive (true);

			DisplayEventIcon (inEvent);

			// Example with three events: the first passes 1, and 3 > 1 shows the next button; the
			// third passes 3, so the close button shows instead.
			if (inTotalNumber > tempCurrentEventNumber) { 


				chef.Gui.buttonShowNextEvent.gameObject.SetActive (true);
			} else {

				chef.Gui.buttonCloseEvents.gameObject.SetActive (true);
			}

			// Cleared on the shared NightEvent, so later nights run this event without a panel.
			inEvent.isNew = false;
		} else if (inTotalNumber > tempCurrentEventNumber) {

			currentlyDislayedEventNumber++;

			ExecuteEvent (eventsHappeningThisNight [currentlyDislayedEventNumber], currentlyDislayedEventNumber + 1, eventsHappeningThisNight.Count, inNewEvents);
		}
		else
		{
			chef.Phases.EndPhase();
		}
	}

	#endregion

	#region Check Events

	public bool CheckIfEventsAreHappening()
	{
		eventsFinished = false;

		return CheckForEvents ();
	}

	/// <summary>
	/// One roll serves all events, so a single low roll can let several fire together. Every check
	/// delegate is called even after others fire, and each raises its chance when it fails, so all
	/// chances drift every night after the tutorial.
	/// </summary>
	private bool CheckForEvents()
	{
		eventsHappeningThisNight.Clear ();

		rainComing = false;

		List<NightEvent> tempPossibleEvents = new List<NightEvent> ();

		int tempRandom = Random.Range (1, 101);

		Debug.Log ("-----------Chances for events: animal " + animalChance + "carnivore" + carnivoreChance + ", draught " + 
		           draughtChance + ", surpriseSex " + surpriseSexChance + ", heatWave " + heatWaveChance + ", coldWind " + coldWindChance);

		if (AchievementManager.tutorialFinished) {
			chef.Gui.iconEvents.gameObject.SetActive(true);

			Debug.Log("-----------Starting to check events, Count" + allEvents.Count);

			foreach (NightEvent tempEvent in allEvents) 
			{
				Debug.Log("-----------Checking " + tempEvent.myEventName + " Event");

				if(tempEvent.myCheckDelegate(tempRandom))
				{
					Debug.Log ("-----------" + tempEvent.myEventName + "will happen this night");
					tempPossibleEvents.Add(tempEvent);
				}
			}

			eventsHappeningThisNight = ChooseEvents(tempPossibleEvents);

			if (eventsHappeningThisNight.Count != 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			// First tutorial night: the wild animal check runs with 0, so it passes whenever
			// animalChance is above 0, which its 40 to 99 start value is. Tutorial events leave
			// eventsHappeningThisNight empty.
			if(!AchievementManager.tutorialFinished && tutorialInfoEventNumber == 0)
			{
				Debug.Log("----------- Tutorial Event!");
				if(CheckForWildAnimal(0))
				{
					tutorialInfoEventNumber = 1;
					EventAnimalAppears();
					TutorialInfoEvent(tutorialInfoEventNumber);
					return true;
				}
				else
				{
					return false;
				}
			}
			else if(!AchievementManager.tutorialFinished)
			{
				tutorialInfoEventNumber = 2;

				TutorialInfoEvent(tutorialInfoEventNumber);
				
				return true;
			}
			else{
				return false;
			}
		}
	}

	/// <summary>
	/// With more than maxAmountOfEventsPerNight candidates the list is sorted in place, ascending
	/// by chance, and the first three are kept, so the lowest chances win. Example: chances 100,
	/// 60, 15 and 10 keep 10, 15 and 60. Ties keep no fixed order, since List.Sort is not stable.
	/// </summary>
	private List<NightEvent> ChooseEvents(List<NightEvent> inEvents)
	{
		if (inEvents.Count <= maxAmountOfEventsPerNight) {
			return inEvents;		
		}
		else
		{

			List<NightEvent> tempEvents = inEvents;
			
			tempEvents.Sort(delegate(NightEvent event1, NightEvent event2) {

				int chance1 = event1.myChance.myValue;
				int chance2 = event2.myChance.myValue;
				return chance1.CompareTo(chance2);
			});
			
			List<NightEvent> tempChosenEvents = new List<NightEvent>();
			
			for (int i = 0 ; i < maxAmountOfEventsPerNight ; i++) {
				tempChosenEvents.Add(tempEvents[i]);
			}

			return tempChosenEvents;
		}
	}

    /// <summary>
    /// On failure the chance grows by the animal count, plus 5 above eight animals: with 10 animals
    /// it rises by 15.
    /// </summary>
    private bool CheckForCarnivore(int inRandom)
	{
        if (carnivoreChance.myValue > inRandom) {
			return true;
        } else {
            carnivoreChance.myValue += chef.Animals.allAnimalsList.Count;

            if (chef.Animals.allAnimalsList.Count > 8) {
                carnivoreChance.myValue += 5;
            }

			return false;	
		}
	}

	/// <summary>
	/// On failure the chance grows by 10 minus the animal count, so beyond ten animals it shrinks:
	/// 12 animals take off 2. A herd of one sex adds 5.
	/// </summary>
	private bool CheckForWildAnimal(int inRandom)
	{
		if (animalChance.myValue > inRandom) {
			return true;
		} else {
			animalChance.myValue += 10 - chef.Animals.allAnimalsList.Count;

			if(!chef.Animals.CheckIfMembersOfBothSexInPopulation()){
				Debug.Log("Only same sex members in tribe! Attraction to new animals boost");
				animalChance.myValue+= 5;
			}
			return false;
		}
	}

	/// <summary>
	/// Plans a run of 1 to 3 drought nights whenever none is planned, before the roll is tested,
	/// and zeroes the rain chance at that point. A failed check raises the chance by 0 to 19.
	/// </summary>
	private bool CheckForDraught(int inRandom)
	{
		if(draughtComboLenght == 0)
		{
			draughtComboLenght = Random.Range(1,4);
			draughtCounter = 0;

			rainChance.myValue = 0;
			
			Debug.Log ("There will be " + draughtComboLenght + "dry days");
		}
		
		if (draughtChance.myValue > inRandom) {
				return true;
		} else {
			draughtChance.myValue += Random.Range(0,20);
			return false;	
		}
	}

	private bool CheckForRain(int inRandom)
	{
		// Zeroing the drought chance makes the drought check, later in the same pass, fail this
		// night, because 0 is never above a roll of at least 1.
		if (rainChance.myValue > inRandom) {
			draughtChance.myValue = 0;
			return true;
		} else {
			rainChance.myValue += Random.Range(0,20);
			return false;	
		}

	}

	private bool CheckSurpriseSex(int inRandom)
	{
		// Also needs a mateable female, which EventSurpriseSex relies on when it picks one;
		// otherwise the chance grows by 0 to 4.
		if (surpriseSexChance.myValue > inRandom && chef.Animals.allMateableFemalesList.Count > 0) {
			return true;
		} else {
			surpriseSexChance.myValue += Random.Range(0,5);
			return false;	
		}
	}
	
	private bool CheckForHeatWave(int inRandom)
	{
		// Fires only below a world temperature of 50. Starting a run zeroes the cold wind chance,
		// and since cold is checked after heat, cold cannot fire the same night. At 50 or more the
		// chance stops growing.
		if (heatWaveChance.myValue > inRandom && EnvironmentManager.worldTemperatur < 50) {
			if(comboLenght == 0)
			{
				comboLenght = Random.Range(1,4);
				hotterCounter = 0;

				coldWindChance.myValue = 0;
				rainChance.myValue = 0;
				
				Debug.Log ("There will be " + comboLenght + "hot days");
			}
			return true;
		} else if (EnvironmentManager.worldTemperatur >= 50) {
			return false;
		}
		else
		{
			heatWaveChance.myValue += Random.Range(0,10);
			return false;	
		}
	}

	private bool CheckForColdWind(int inRandom)
	{
		// Mirrors the heat check with a floor of -10; it starts a run only if comboLenght is 0, so
		// it never replaces a run under way. Starting one zeroes the heat chance and the drought
		// night counter.
		if (coldWindChance.myValue > inRandom && EnvironmentManager.worldTemperatur > -10) {
			if(comboLenght == 0)
			{
				comboLenght = Random.Range(1,4);
				coolerCounter = 0;
				
				
				heatWaveChance.myValue = 0;
				draughtCounter = 0;
				
				Debug.Log ("There will be " + comboLenght + " cold days");
			}
			return true;
		} else if(EnvironmentManager.worldTemperatur <= -10) {
			return false;
		}
		else
		{
			coldWindChance.myValue += Random.Range(0,10);
			return false;	
		}

	}

	private bool CheckForSickness(int inRandom)
	{
		// Grows like the carnivore chance: the animal count, plus 5 above eight animals.
		if (sicknessChance.myValue > inRandom) {
			return true;
		} else {
			sicknessChance.myValue += chef.Animals.allAnimalsList.Count;
			
			if(chef.Animals.allAnimalsList.Count > 8){
				sicknessChance.myValue += 5;
			}
			
			return false;
		}
	}

	#endregion
	#region Execute

	// Die eigentlichen Aktionen der Events

	private void EventDraught()
	{
		
		// During the run the chance is pinned at 100, so the drought check passes every night;
		// once the counter reaches the planned length the run is closed and rain gets 10 more.
		// Example: a length of 2 gives two counting nights and a third that ends the run, if the
		// drought is among the chosen events each time.
		if (draughtCounter < draughtComboLenght && draughtComboLenght != 0) {
			draughtCounter++;
			draughtChance.myValue = 100;
			rainChance.myValue = 0;
			draughtComing = true;
			chef.Gui.textEvents.text = "A drought has come over the land, the plants don't regrow";
		} 
		else if(draughtCounter >= draughtComboLenght) {
			draughtChance.myValue = 0;

			draughtComboLenght = 0;

			rainChance.myValue += 10;
			draughtComing = true;
			chef.Gui.textEvents.text = "A drought has come over the land, the plants don't regrow";
		}
		Debug.Log("Event: A drought");
	}

	private void EventRain()
	{
		Debug.Log ("Event: It rains");

		// These effects keep playing until StartExecutingEvents stops them.
		chef.Sound.soundRain.Play ();
		chef.Environment.rainParticle.Play ();
		chef.Environment.snowParticles [0].Stop ();

		rainComing = true;
		rainChance.myValue = 0;

        coldWindChance.myValue += 10;

		chef.Gui.textEvents.text = "A refreshing rain lets all the plants regrow.";
		Debug.Log(chef.Environment.allDugUpFields.Count);
		foreach(Field tempField in chef.Environment.allDugUpFields)
		{
			chef.Environment.SwitchField(tempField,FieldObjectType.None, true);
		}
	}

	private void EventSickness()
	{
		Debug.Log ("Event: A sickness spreads!");
		sicknessChance.myValue = 0;

		chef.Gui.textEvents.text = "A contagious sickness spreads in your territory.";

		int tempIntNumberOfSickAnimals = 0;
		foreach(Animal animal in chef.Animals.allAnimalsList)
		{
			// Each animal rolls 25 to 100 and falls sick if its immunity is below the roll: an
			// immunity of 60 gets sick on 61 to 100, and 100 or more never does.
			int tempRandom = Random.Range(25,101);

			if(animal.valueImmunity < tempRandom && !animal.isSick)
			{
				Debug.Log("Value Immunity " + animal.valueImmunity);

				animal.isSick = true;

				if(animal.getSickParticle != null)
				{
					animal.getSickParticle.enableEmission = true;
					animal.getSickParticle.Play();

					// The infection day is recorded only for animals with a sick particle, though
					// every new case is counted.
					animal.sicknessInfectionDay = PhasesManager.daysSurvived +1;

					Debug.Log("Particle Played");
				}

				tempIntNumberOfSickAnimals++;
			}
		}

		if(tempIntNumberOfSickAnimals > 0)
		{
			chef.Gui.textEvents.text += "\nSome of your animals got infected.";
		}

	} 


	/// <summary>
	/// Reports whether EventRain ran since the latest CheckForEvents pass.
	/// </summary>
	public bool GetIfRainIsComing()
	{
		if (rainComing) {
			return true;
		} else {
			return false;
		}
	}

    private void EventSurpriseSex()
    {
        Debug.Log("Event: Surprise Sex");

		// Instantiate tempWildAnimal
		int tempRandom = Random.Range(1,7);
		Animal tempWildAnimal = chef.Animals.InstantiateAnimal (null);
		
		tempWildAnimal.SetRandomProperties (null, true);
		
		// A roll of 1 to 6: 1 to 5 mates one random female, 6 mates all of them with the same
		// temporary male, which is deleted afterwards.
		if (tempRandom <= 5) {
			chef.Gui.textEvents.text = "A wild male animal sneaked into your territory and mated with one of your females.";
			
			Animal tempFemale = chef.Animals.allMateableFemalesList [Random.Range (0, chef.Animals.allMateableFemalesList.Count)];
			chef.Animals.MateAnimals (tempWildAnimal, tempFemale);
		} else {
			chef.Gui.textEvents.text = "A wild male animal sneaked into your territory and mated with all your females.";
			foreach(Animal female in chef.Animals.allMateableFemalesList)
			{
				chef.Animals.MateAnimals (tempWildAnimal, female);
			}
		}
		
		chef.Animals.DeleteAnimal (tempWildAnimal);
		
		surpriseSexChance.myValue = 0;
    }

	/// <summary>
	/// Info 1 also hands the start animal to the player; info 2 swaps the tutorial canvas for the
	/// normal one.
	/// </summary>
	private void TutorialInfoEvent(int inInfoNumber)
	{
		if (inInfoNumber == 1)
		{
			chef.Gui.imageEvents.gameObject.SetActive(true);
			chef.Gui.buttonCloseEvents.gameObject.SetActive(true);

			chef.Gui.textEvents.text = "Each time you perform an action, you eat 1 food." +
				"\nAnimals can perform 3 actions per day." +
					"\nThe day is over when all actions have been used.";
			

			AnimalManager.animalInHand = chef.Animals.startAnimal;
		}
		if (inInfoNumber == 2)
		{
			chef.Gui.imageEvents.gameObject.SetActive(true);
			chef.Gui.buttonCloseEvents.gameObject.SetActive(true);
			chef.Gui.tutorialCanvas.gameObject.SetActive(false);
			chef.Gui.normalCanvas.gameObject.SetActive(true);
			chef.Gui.textEvents.text = "Animals live for only 20 days." +
								"\n Look at an animals genes to see their talents." + 
								"\nThe game is over when you have no animals left." +
								"\nThis concludes the tutorial, have fun!";

		}
	}


	/// <summary>
	/// After the tutorial, candidates are territory border fields with a hiding object whose
	/// planned object type is walkable and whose hiding place holds no event yet; one is picked at
	/// random. With no candidate nothing hides and the chance keeps its value. In the tutorial,
	/// field (16,17) is used unless it lies within two steps of the start animal's field or has no
	/// hiding place, and (16,13) otherwise.
	/// </summary>
	private void EventAnimalAppears()
	{
		Debug.Log ("---------!!!!!------A WIIIIILD ANIMAL APPEARS!");

		HidingPlace tempHidingSpot = null;

		if (AchievementManager.tutorialFinished)
		{
			List<Field> tempBorderFields = chef.Environment.allTerritoryBorderFields;
			Debug.Log(tempBorderFields.Count);

			List<Field> tempPossibleFields = new List<Field>();

			foreach(Field field in tempBorderFields)
			{
				if(field.HasObjectOfFunctionType(FieldFunctionType.Hidder))
				{			
					chef.Environment.DetermineFutureFieldObject(field);

					if (chef.Environment.CheckIfFieldObjectTypeIsWalkable(field.futureFieldObjectType) && !field.GetHidingPlace().eventSomethingHidding){
						tempPossibleFields.Add(field);
					}
				}
			}

			Debug.Log(tempPossibleFields.Count);

			if(tempPossibleFields.Count > 0)
			{
				Debug.Log("Event: A wild animal is in the territory");

				chef.Gui.textEvents.text = "An animal!";
				
				int tempNumber = Random.Range(0, tempPossibleFields.Count);
				
				Field tempPossibleField = tempPossibleFields [tempNumber];
				
				tempHidingSpot = tempPossibleField.GetHidingPlace ();

				tempHidingSpot.wildAnimalHidding = true;
				tempHidingSpot.eventSomethingHidding = true;
				
				animalChance.myValue = 0;
			}

		}
		else
		{
			List<Field> tempStartFieldNeighbours = chef.Animals.startAnimal.myField.GetCurrentFieldNeighbors();

			Field tempNormalOptionSpot = chef.Environment.GetFieldFromFieldMap(16,17);
			bool tempNormalSpotIsAllowed = true;

			if(tempNormalOptionSpot != null && tempNormalOptionSpot.GetHidingPlace() != null)
			{
				foreach(Field field in tempStartFieldNeighbours)
				{
					if(field.GetCurrentFieldNeighbors().Contains(tempNormalOptionSpot))
					{
						tempNormalSpotIsAllowed = false;
						break;
					}
				}
			}
			else
			{
				tempNormalSpotIsAllowed = false;
			}

			if(tempNormalSpotIsAllowed)
			{
				tempHidingSpot = chef.Environment.GetFieldFromFieldMap (16, 17).GetHidingPlace();
			}
			else
			{
				tempHidingSpot = chef.Environment.GetFieldFromFieldMap (16, 13).GetHidingPlace();
			} 

			Debug.Log(tempNormalSpotIsAllowed);



		}
		// The marking here serves both paths; in the tutorial it is the only place the spot gets
		// marked.
		if (tempHidingSpot != null) {
			Debug.Log(tempHidingSpot);

			tempHidingSpot.eventSomethingHidding = true;
			tempHidingSpot.wildAnimalHidding = true;
			
			animalChance.myValue = 0;
		}
	}

	/// <summary>
	/// Uses the same candidate filter as EventAnimalAppears. A placed carnivore resets its chance
	/// to the constructor value of 10; with no free spot the chance drops to 0 and grows again from
	/// there.
	/// </summary>
	private void EventCarnivoreAppears()
	{
		Debug.Log ("Event: A carnivore is in the territory");

		List<Field> tempBorderFields = chef.Environment.allTerritoryBorderFields;

		List<Field> tempPossibleFields = new List<Field>();

		foreach(Field field in tempBorderFields)
		{
			if(field.HasObjectOfFunctionType(FieldFunctionType.Hidder))
			{			
				chef.Environment.DetermineFutureFieldObject(field);
				if (chef.Environment.CheckIfFieldObjectTypeIsWalkable(field.futureFieldObjectType) && !field.GetHidingPlace().eventSomethingHidding){
					tempPossibleFields.Add(field);
				}
			}
		}

		if(tempPossibleFields.Count > 0)
		{
			chef.Gui.textEvents.text = "Thanks to your good hearing ability, you notice a carnivore that enters your territory.";

			int tempNumber = Random.Range(0, tempPossibleFields.Count);
			
			Field tempPossibleField = tempPossibleFields [tempNumber];

			HidingPlace tempHidingSpot = tempPossibleField.GetHidingPlace ();

			chef.Environment.MeetCarnivore(tempHidingSpot.fieldObject.field);

			tempHidingSpot.eventSomethingHidding = true;

			carnivoreChance.myValue = 10;
		}
		else
		{
			chef.Gui.textEvents.text = "A carnivore that enters your territory, but leaves again because of its many conspecifics";
			
			carnivoreChance.myValue = 0;
		}

	}

	private void EventHeatWave()
	{
		// Each night of the run adds 10 degrees and pins the heat chance at 100; the night after
		// the last one closes the run and gives rain 40 more. Example: 3 nights from 20 reach 50,
		// the limit at which CheckForHeatWave stops firing.
		if (hotterCounter < comboLenght && comboLenght != 0) {
			hotterCounter++;
			
			rainChance.myValue = 0;
			coldWindChance.myValue = 0;
			heatWaveChance.myValue = 100;
			draughtChance.myValue += 10;

			
			chef.Gui.textEvents.text = "A southern wind brings hotter climate";
			EnvironmentManager.worldTemperatur += 10;
		} else if (hotterCounter >= comboLenght) {
			hotterCounter = 0;
			comboLenght = 0;
			
			Debug.Log ("The hot days are over");


			rainChance.myValue += 40;
			heatWaveChance.myValue = 0;
			chef.Gui.textEvents.text = "The weather stopped getting hotter";
		}
		bool tempBoolUnperfectAnimalIsHotOrCold = false;
		
		// The warning covers animals too hot or too cold, not only those affected by this change.
		foreach(Animal tempAnimal in chef.Animals.allAnimalsList) {
			if(tempAnimal.CheckTooHot() || tempAnimal.CheckTooCold())
			{
				tempBoolUnperfectAnimalIsHotOrCold = true;
			}
			
		}
		if(tempBoolUnperfectAnimalIsHotOrCold)
		{
			chef.Gui.textEvents.text += "\nSome of your animals are not adapted to this temperature!";
		}
	
	}
	private void EventColdWind()
	{
		// Cooling mirrors the heat run with 10 degrees less per night; its end gives rain 10 more.
		if (coolerCounter < comboLenght && comboLenght != 0) {
			coolerCounter++;

			coldWindChance.myValue = 100;
			heatWaveChance.myValue = 0;
			
			chef.Gui.textEvents.text = "A northern wind cools down your territory";
			EnvironmentManager.worldTemperatur -= 10;
		} else if (coolerCounter >= comboLenght) {
			coolerCounter = 0;
			comboLenght = 0;

			rainChance.myValue += 10;
			
			Debug.Log ("The cold days are over");
			coldWindChance.myValue = 0;
			chef.Gui.textEvents.text = "The weather stopped getting cooler";
		}
		bool tempBoolUnperfectAnimalIsHotOrCold = false;
		
		foreach(Animal tempAnimal in chef.Animals.allAnimalsList) {
			if(tempAnimal.CheckTooHot() || tempAnimal.CheckTooCold())
			{
				tempBoolUnperfectAnimalIsHotOrCold = true;
			}
			
		}
		if(tempBoolUnperfectAnimalIsHotOrCold)
		{
			chef.Gui.textEvents.text += "\nSome of your animals are not adapted to this temperature!";
		}

	}

	#endregion
}
