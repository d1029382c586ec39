/*
 * A field object that, while the mouse is over it and preyAnimalLivinginMe is set, shows the field
 * info panel with the rabbit's strength text 50 pixels above the object's screen position.
 */
using UnityEngine;

public class Rabbit : FieldObject
{
    public GameObject rabbit;
    public GameObject preyAnimalLivinginMe;


    public override void StartManuell() 
    {
    }

    void OnMouseOver() {
        if (preyAnimalLivinginMe) {
            chef.Gui.imageFieldInfo.gameObject.SetActive(true);
            chef.Gui.textFieldInfo.text = "Rabbit - Requires 2 strenght to attack";
            chef.Gui.imageFieldInfo.transform.position = chef.Gui.uiCamera.WorldToScreenPoint(transform.position) + new Vector3(0, 50, 0);
        }
    }
}
