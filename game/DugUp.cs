/*
 * Marks a spot where food was dug up. On setup it randomizes its sound pitch and sinks itself
 * below the field. BeerenAusgraben then spawns berries there through an ObjectSpawner, with the
 * amount taken from the digging animal's valueDigging.
 */
using UnityEngine;

public class DugUp : FieldObject
{

    // Use this for initialization
    public override void StartManuell()
    {
        GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.2f);

        //position of dug food on spot
        Vector3 digPos = new Vector3(0f, -1.8f, 0f);
        // The offset is added to the current position, so the object ends up 1.8 units below where
        // it was placed.
        transform.position += digPos;
        
        EnvironmentManager envManager = GetComponentInParent<EnvironmentManager>();
    }


    //drop berries on spot
    public void BeerenAusgraben(Animal inAnimal)
    {
        chef = GameObject.Find("GameChef").GetComponent<GameChef>();
        GameObject objectSpawner = Instantiate(chef.Ressources.foodSpawner, transform.position, Quaternion.identity) as GameObject;
        objectSpawner.GetComponent<ObjectSpawner>().SpawnObject(inAnimal.valueDigging, transform.position, chef, ObjectType.Berry);

    }
    

}
