/*
 * Tints a renderer with a color picked at random from the list that matches the parent Field's
 * floor type. Gras uses the grass list, Savanna the desert list and Tundra the tundra list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorVariation : MonoBehaviour
{
    public Renderer myRenderer;
    public FieldFloorType myFloor;
    public Field myField;

    public List<Color> fieldColorsGrass = new List<Color>();
    public List<Color> fieldColorsTundra = new List<Color>();
    public List<Color> fieldColorsDesert = new List<Color>();

    // Use this for initialization
    void Start()
    {
        myField = GetComponentInParent(typeof(Field)) as Field;

        if (myField.floorType == FieldFloorType.Gras)
        {
            // The integer Random.Range excludes Count, so any index from 0 to Count-1 can be
            // picked. If the list is empty, Range returns 0 and the indexing throws.
            int randColor = Random.Range(0, fieldColorsGrass.Count);
            myRenderer.material.color = fieldColorsGrass[randColor];
        }
        if (myField.floorType == FieldFloorType.Savanna)
        {
            int randColor = Random.Range(0, fieldColorsDesert.Count);
            myRenderer.material.color = fieldColorsDesert[randColor];
        }
        if (myField.floorType == FieldFloorType.Tundra)
        {
            int randColor = Random.Range(0, fieldColorsTundra.Count);
            myRenderer.material.color = fieldColorsTundra[randColor];
        }
    }
}
