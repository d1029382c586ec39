/*
 * Holds the Gene an icon shows, reached through a getter and setter, plus a public highlight Image
 * for that icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneIconData : MonoBehaviour {

    Gene myDisplayedGene;

    public Image myHighLight;

    // -------------------------------------------------------------------
    public Gene GetMyDisplayedGene()
    {
        return myDisplayedGene;
    }

    // -------------------------------------------------------------------
    public void SetMyDisplayedGene(Gene inGene)
    {
        myDisplayedGene = inGene;
    }


}
