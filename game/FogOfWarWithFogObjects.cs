/*
 * Covers every field with a fog object when the scene starts, then clears the fog on fields
 * already explored. Start finds the EnvironmentManager by its GameObject name and parents one
 * prefab instance to each field. Each instance is named with Field.FOG_OF_WAR_PRIMARY_NAME and
 * kept in fogGOs. Afterwards, every field in allExploredFields calls UncoverFog(true).
 */
using UnityEngine;
using System.Collections.Generic;

public class FogOfWarWithFogObjects : MonoBehaviour {
    public GameObject prefabFogObject;
    public bool doUpdateHeight;

    public float fogHeight = 1f;

    private List<GameObject> fogGOs = new List<GameObject>();

    private EnvironmentManager envMgr;
    private AnimalManager animalMgr;

	// -----------------------------------------------------------------------
	void Start () {
        envMgr = GameObject.Find("EnvironmentManager").GetComponent<EnvironmentManager>();

        List<Field> tempFields = envMgr.allFields;

        for (int i = 0; i < tempFields.Count; i++) {
            Field currField = tempFields[i];

            Transform tempTransForm = currField.transform;

            // Create the fog of war and parent it to the field
            GameObject tempGO = (GameObject)Instantiate(prefabFogObject);
            // SetParent keeps the world position by default, so the local rotation, position and
            // scale are reset afterwards to place the fog exactly fogHeight above the field's
            // origin.
            tempGO.transform.SetParent(tempTransForm);
            // Reset all the transform properties
            tempGO.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            tempGO.transform.localPosition = new Vector3(0f, fogHeight, 0f);
            tempGO.transform.localScale = new Vector3(1f, 1f, 1f);

            tempGO.name = Field.FOG_OF_WAR_PRIMARY_NAME;

            fogGOs.Add(tempGO);
        }

        List<Field> tempExpFields = envMgr.allExploredFields;

        for (int i = 0; i < tempExpFields.Count; i++) {
            Field currField = tempExpFields[i];
                currField.UncoverFog(true);
        }

    }

}
