/*
 * Shows a hover tooltip and a pulsing scale on a task button placed over a field, using the single
 * shared tooltip image and text held by chef.Gui. When the pointer enters, the text is chosen from
 * the task and from the stats of the animal in hand. While the tooltip is open, Update keeps the
 * image above the field's screen position and, for food sources, recomputes the berry count.
 * Leaving the button or calling RemoveToolTip hides the shared image again; leaving also restores
 * the button's original scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonTask : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private GameChef chef; //sets itself in Start

    public Field myField; //sets itself when instantiated by GUIManagerscript
    public Carnivore myCarnivore;
    public Prey_Rabbit myPrey;

    public AnimalTasks myTask;

    public Image myImage;

    private bool toolTipOpen; //true if mouse ist currently hovering this button

    public bool isTaskSelection = false;

    private Button myButton;
    private bool mouseOverMe;

    private Vector3 startSize;

    // Use this for initialization
    void Start()
    {
        chef = GameObject.Find("GameChef").GetComponent<GameChef>();
        myButton = this.GetComponent<Button>();
        // Stored so OnPointerExit can undo the pulse.
        startSize = this.gameObject.transform.localScale;
    }

    // closes the current ToolTip when you press a button an performe it's action
    public void RemoveToolTip()
    {

        // Only hides the shared image if this button opened it, so another button's tooltip stays.
        if (toolTipOpen)
        {
            chef.Gui.imageFieldInfo.gameObject.SetActive(false);
            toolTipOpen = false;
        }

    }

    void OnMouseEnter()
    {
        Debug.Log("MOUSE IN THE HOUSE");
    }

    // Update is called once per frame
    void Update()
    {
        if(mouseOverMe)
        {
            // sin(4t + 2π) equals sin(4t), so the offset swings ±0.1, scaling x between 0.93 and
            // 1.07 and y between 0.92 and 1.08.
            float scaleOffset = Mathf.Sin(Time.time * 4 + (2 * Mathf.PI)) * 0.1f;
            this.gameObject.transform.localScale = new Vector3(1 + scaleOffset * 0.7f, 1 + scaleOffset * 0.8f, 1);
        }
       
        if (toolTipOpen) //if mouse is hovering over this button show the tooltip text
        {
            // Placed 65 pixels above the field's screen point every frame, so it follows the field
            // if the camera moves.
            chef.Gui.imageFieldInfo.transform.position = chef.Gui.uiCamera.WorldToScreenPoint(myField.transform.position)
                + new Vector3(0, 65, 0);

            FieldObject fieldFood = myField.GiveObjectOfFunctionType(FieldFunctionType.FoodSource);
            // Shows the lesser of the bush's collectable berries and the animal's collecting
            // value; for example, 3 berries left with value 5 gives "Collect 3 berries".
            // OnPointerEnter sets no text for CollectFood, so that tooltip's text comes only from
            // here.
            if (fieldFood && fieldFood.objectType == FieldObjectType.BerryBushGrass ||
                fieldFood && fieldFood.objectType == FieldObjectType.BerryBushDesert ||
                fieldFood && fieldFood.objectType == FieldObjectType.BerryBushTundra||
                fieldFood && fieldFood.objectType == FieldObjectType.Cactus)
            {
                BerryBush bush = (BerryBush)fieldFood;
                if (bush.amountBerriesCollectable >= AnimalManager.animalInHand.valueCollecting)
                {
                    chef.Gui.textFieldInfo.text = "Collect " + AnimalManager.animalInHand.valueCollecting + " berries";
                }
                else
                {
                    chef.Gui.textFieldInfo.text = "Collect " + bush.amountBerriesCollectable + " berries";
                }
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The cloned "more" button does not pulse but can still open a tooltip.
        if (this.gameObject.name != "Button_Task_More(Clone)")
        {
           mouseOverMe = true;
        }

        if (!isTaskSelection) //dont show tooltip, if button is task selection in a multiplayer puzzle
        {
            if (myTask == AnimalTasks.CollectFood)
            {
                toolTipOpen = true;
                chef.Gui.imageFieldInfo.gameObject.SetActive(true);
            }
            else if (myTask == AnimalTasks.DigUpFood)
            {
                toolTipOpen = true;
                chef.Gui.imageFieldInfo.gameObject.SetActive(true);
                chef.Gui.textFieldInfo.text = "Dip up " + AnimalManager.animalInHand.valueDigging + " berries";
            }
            else if (myTask == AnimalTasks.AttackPrey)
            {
                toolTipOpen = true;
                chef.Gui.imageFieldInfo.gameObject.SetActive(true);
                chef.Gui.textFieldInfo.text = "Attack: + 5 food";
            }
            else if (myTask == AnimalTasks.AttackPredator)
            {
                toolTipOpen = true;
                chef.Gui.imageFieldInfo.gameObject.SetActive(true);
                chef.Gui.textFieldInfo.text = "Attack: " + AnimalManager.animalInHand.valueStrength + " damage";
            }
            else if (myTask == AnimalTasks.Explore)
            {
                HidingPlace myHidingPlace = myField.GetHidingPlace();

                // When nothing hides here, only an animal with smelling above 1 gets a hint, and
                // only for a field about to hold a berry bush.
                if (!myHidingPlace.eventSomethingHidding && AnimalManager.animalInHand.valueSmelling > 1)
                {

                    
                    // The predicted object type is computed on the first hover and cached on the
                    // field, so later hovers show the same prediction.
                    if(myField.futureFieldObjectType == FieldObjectType.none)
                    {
                        myField.futureFieldObjectType = chef.Environment.GetFutureFieldObjectType(myField);
                    }

                    Debug.Log("THE FUTURE " + myField.futureFieldObjectType);

                    if (myField.futureFieldObjectType == FieldObjectType.BerryBushGrass ||
                        myField.futureFieldObjectType == FieldObjectType.BerryBushDesert ||
                        myField.futureFieldObjectType == FieldObjectType.BerryBushTundra)
                    {

                        // Before the tutorial ends, the food hint stays hidden and no sound plays.
                        if (AchievementManager.tutorialFinished)
                        {
                            toolTipOpen = true;
                             chef.Gui.imageFieldInfo.gameObject.SetActive(true);
                            chef.Gui.textFieldInfo.text = "Smells like food!";

                            AnimalManager.animalInHand.audioSourceAnimal.clip = AnimalManager.animalInHand.animalSounds[3];
                            AnimalManager.animalInHand.audioSourceAnimal.Play();
                        
                    }

                    }
                }
                else if (myHidingPlace.eventSomethingHidding)
                {
                    Debug.Log("Something is hiding here!");
                    // Hearing is checked first, so an animal with both hearing and smelling above
                    // 1 gets the "Sounds" text; wildAnimalHidding chooses between the friend text
                    // and the danger text.
                    if (myHidingPlace.eventSomethingHidding && AnimalManager.animalInHand.valueHearing > 1)
                    {
                        if(myHidingPlace.wildAnimalHidding == true)
                        {
                            chef.Gui.textFieldInfo.text = "Sounds like a new friend!";
                        }
                        else
                        {
                            chef.Gui.textFieldInfo.text = "Sounds dangerous!";
                        }
                      
                        chef.Gui.imageFieldInfo.gameObject.SetActive(true);
                        toolTipOpen = true;
                    }
                    else if (myHidingPlace.eventSomethingHidding && AnimalManager.animalInHand.valueSmelling > 1)
                    {
                        if (myHidingPlace.wildAnimalHidding == true)
                        {
                            chef.Gui.textFieldInfo.text = "Smells like a new friend!";
                        }
                        else
                        {
                            chef.Gui.textFieldInfo.text = "Smells dangerous!";
                        }
                        chef.Gui.imageFieldInfo.gameObject.SetActive(true);
                        toolTipOpen = true;
                    }

                }
            }
        }
    } //END OnPointerEnter()

    public void OnPointerExit(PointerEventData eventData) //if mouse is not hovering over this button anymore close tooltip
    {

        // Hides the shared image without checking which button opened it.
        mouseOverMe = false;
        this.gameObject.transform.localScale = startSize;
        chef.Gui.imageFieldInfo.gameObject.SetActive(false);
        toolTipOpen = false;
    }


}
