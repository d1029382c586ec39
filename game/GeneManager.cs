/*
 * Static catalogue of all genes and of the subset the player has unlocked. StartManuell builds the
 * catalogue once and copies the unlocked genes into allUnlockedGenes only when that list is empty.
 * It also resets the unlock count and price. UnlockNewGene flips a gene's flag, charges gene
 * points and raises the price of the next unlock. GetGene looks a gene up by name, and
 * GetGeneDominanceList orders two genes so the dominant one comes first. All state is static, so
 * it lasts beyond a single play round.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using System.Collections.Generic;

public static class GeneManager
{
	public static List<Gene> allGenes = new List<Gene>();
	public static List<Gene> allUnlockedGenes = new List<Gene>();

	/// <summary>
	/// Number of names declared in GeneTypes, computed once when the class is initialised.
	/// </summary>
	public static int geneTypeCount = Enum.GetNames( typeof(GeneTypes) ).Length;
    /// <summary>
    /// Price in gene points of the next unlock. It is 0 after StartManuell, so the first unlock is
    /// free, and it becomes 10 times amountOfGenesUnlocked after each unlock.
    /// </summary>
    public static int geneUnlockingCost;
    public static int amountOfGenesUnlocked;

	/// <summary>
	/// Fills allGenes only while it is empty, so a second call keeps the genes and their unlocked
	/// flags.
	/// </summary>
	public static void StartManuell()
	{
		if( allGenes.Count == 0 )
		{
			CreateAllGenes();
		}
		// allUnlockedGenes is also kept when it is not empty, so genes unlocked in an earlier
		// round stay unlocked, while the next two lines restart the pricing at 0.
		DenfineGenesAtGameStart();
        amountOfGenesUnlocked = 0;
        geneUnlockingCost = 0;
    }

	/// <summary>
	/// Each CreateNewGene call appends to allGenes, so list order follows the order here. Stat
	/// fields start at 0 and are changed only as shown. Where a line sets unlocked after creation,
	/// that value replaces the argument; for example, BodyLean passes true but ends up locked.
	/// </summary>
	private static void CreateAllGenes()
	{
		Gene newGene = null;

		//Ears

		newGene = CreateNewGene( GeneNames.EarsMedium, GeneTypes.Ears, true );
		newGene.occurresInEveryBiome = true;
		newGene.valueHearing ++;

		newGene = CreateNewGene(GeneNames.EarsBig, GeneTypes.Ears, false);
		newGene.myBiomeOccurrenceList.Add( BiomeType.Desert );
		newGene.valueTemperaturResistence += 5;
		newGene.valueHearing += 2;

		//Eyes

		newGene = CreateNewGene(GeneNames.EyesNormal, GeneTypes.Eyes, true);
		newGene.occurresInEveryBiome = true;
        newGene.unlocked = true;

        //Snout

        newGene = CreateNewGene(GeneNames.SnoutNormal, GeneTypes.Snout, true);
        newGene.occurresInEveryBiome = true;
        newGene.unlocked = true;

        newGene = CreateNewGene( GeneNames.SnoutFangs, GeneTypes.Snout, false );
		newGene.myBiomeOccurrenceList.Add( BiomeType.Tundra );
		newGene.valueStrengthGene++;
        newGene.unlocked = false;

        newGene = CreateNewGene( GeneNames.SnoutBigNose, GeneTypes.Snout, true );
		newGene.myBiomeOccurrenceList.Add( BiomeType.Grass );
		newGene.valueSmelling+=2;
        newGene.unlocked = true;

        //Body

        newGene = CreateNewGene( GeneNames.BodyNormal, GeneTypes.Body, true );
		newGene.occurresInEveryBiome = true;
		newGene.valueStrengthGene ++;
		newGene.valueMovementRadius ++;
        newGene.unlocked = true;

        newGene = CreateNewGene( GeneNames.BodyBig, GeneTypes.Body, true );
		newGene.myBiomeOccurrenceList.Add( BiomeType.Grass );
		newGene.myBiomeOccurrenceList.Add( BiomeType.Tundra );
		newGene.valueStrengthGene +=2;
		newGene.valueTemperaturResistence -= 5;
        newGene.unlocked = true;


        newGene = CreateNewGene( GeneNames.BodyLean, GeneTypes.Body, true );
		newGene.myBiomeOccurrenceList.Add( BiomeType.Grass );
		newGene.myBiomeOccurrenceList.Add( BiomeType.Desert );
		newGene.valueMovementRadius += 2;
		newGene.valueTemperaturResistence += 5;
        newGene.unlocked = false;

        //Paws

        newGene = CreateNewGene(GeneNames.PawNormal, GeneTypes.Paw, true);
        newGene.valueCollectingGene++;
		newGene.occurresInEveryBiome = true;
		newGene.valueMovementRadius +=2;
        newGene.geneInfo = "Codominant";
        newGene.unlocked = true;

        newGene = CreateNewGene( GeneNames.PawBerry, GeneTypes.Paw, true );
		newGene.myBiomeOccurrenceList.Add( BiomeType.Grass );
		newGene.valueCollectingGene += 2;
		newGene.valueMovementRadius ++;
		newGene.geneInfo = "Codominant";
        newGene.unlocked = false ;

        newGene = CreateNewGene( GeneNames.PawClaw, GeneTypes.Paw, true );
		newGene.occurresInEveryBiome = true;
		newGene.valueStrengthGene ++;
		newGene.valueMovementRadius ++;
		newGene.geneInfo = "Codominant";
        newGene.unlocked = false;

        newGene = CreateNewGene( GeneNames.PawDig, GeneTypes.Paw, false );
		newGene.myBiomeOccurrenceList.Add( BiomeType.Tundra );
		newGene.valueCollectingGene ++;
		newGene.valueMovementRadius ++;
		newGene.valueDiggingGene +=2;
		newGene.geneInfo = "No dominance";
        newGene.unlocked = false;

        newGene = CreateNewGene(GeneNames.PawNo, GeneTypes.Paw, true);
        newGene.occurresInEveryBiome = true;
        newGene.geneInfo = "Codominant";

        newGene.unlocked = true;

        //Furcolor

        newGene = CreateNewGene(GeneNames.FurColor1, GeneTypes.Fur, true);
		newGene.occurresInEveryBiome = true;
		// Fur colours come by index 0 to 3 from the scene object named "GameChef", so that object
		// and at least four animalFurColors entries must exist when the catalogue is built.
		newGene.valueColor = GameObject.Find("GameChef").GetComponent<GameChef> ().Ressources.animalFurColors [0];
		newGene.geneInfo = "No dominant";
        newGene.unlocked = true;

        newGene = CreateNewGene(GeneNames.FurColor2, GeneTypes.Fur, true);
		newGene.occurresInEveryBiome = true;
		newGene.valueColor = GameObject.Find("GameChef").GetComponent<GameChef> ().Ressources.animalFurColors [1];
		newGene.geneInfo = "No dominant";
        newGene.unlocked = true;

        newGene = CreateNewGene(GeneNames.FurColor3, GeneTypes.Fur, true);
		newGene.occurresInEveryBiome = true;
		newGene.valueColor = GameObject.Find("GameChef").GetComponent<GameChef> ().Ressources.animalFurColors [2];
		newGene.geneInfo = "No dominant";
        newGene.unlocked = true;

        newGene = CreateNewGene(GeneNames.FurColor4, GeneTypes.Fur, true);
		newGene.myBiomeOccurrenceList.Add( BiomeType.Grass );
		newGene.valueColor = GameObject.Find("GameChef").GetComponent<GameChef> ().Ressources.animalFurColors [3];
		newGene.geneInfo = "No dominant";
        newGene.unlocked = true;

        //Immunity

        newGene = CreateNewGene(GeneNames.ImmunityGene, GeneTypes.Immunity, true);
		newGene.occurresInEveryBiome = true;
		newGene.geneInfo = "Codominant";
        newGene.unlocked = true;

	}

	/// <summary>
	/// The gene is added to allGenes before its fields are set, and the same instance is returned,
	/// so the caller's later edits change the stored gene.
	/// </summary>
	private static Gene CreateNewGene( GeneNames inGeneName, GeneTypes inGeneType, bool inUnlocked )
	{
		Gene newGene = new Gene();

		allGenes.Add( newGene );
		newGene.myGeneName = inGeneName;
		newGene.myGeneType = inGeneType;
		newGene.unlocked = inUnlocked;

		return newGene;
	}
	/// <summary>
	/// Fills the unlocked list only when it is empty, keeping allGenes order.
	/// </summary>
	private static void DenfineGenesAtGameStart()
	{
        if (allUnlockedGenes.Count == 0)
        {
            foreach (Gene gene in allGenes)
            {
                if (gene.unlocked == true)
                {
                    allUnlockedGenes.Add(gene);
                }
            }
        }
        Debug.Log ( "Currently unlocked Genes: " + allUnlockedGenes.Count );
	}
    /// <summary>
    /// Matches by the enum name as text, for example "PawDig". Returns false when no gene has that
    /// name or when it is already unlocked.
    /// </summary>
    public static bool UnlockNewGene(string inGeneName)
    {
        Debug.Log("Unlock Gene");
        foreach (Gene gene in allGenes)
        {
            if (gene.myGeneName.ToString() == inGeneName)
            {
                Debug.Log("Name fits");
                // Checks the gene's own unlocked flag, so a gene is unlocked and charged for once.
                if (gene.unlocked == false)
                {
                    gene.unlocked = true;
                    Debug.Log("All unlocked genes: " + allUnlockedGenes.Count);
                    // The current price is charged before it is raised. With 0 genes unlocked, the
                    // first unlock costs 0 and sets the price to 10; the second costs 10 and sets
                    // it to 20.
                    RessourcesManager.genePoints -= GeneManager.geneUnlockingCost;
                    allUnlockedGenes.Add(gene);
                    amountOfGenesUnlocked += 1;
                    GeneManager.geneUnlockingCost = 10 * amountOfGenesUnlocked;
                    Debug.Log("All unlocked genes: " + allUnlockedGenes.Count);
                    Debug.Log("Unlocked: " + allUnlockedGenes[allUnlockedGenes.Count - 1].myGeneName);
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Linear search returning the first gene with that name, or null if none matches.
    /// </summary>
    public static Gene GetGene( GeneNames inGeneName )
	{
		foreach( Gene currentGene in allGenes )
		{
			if( currentGene.myGeneName == inGeneName )
			{
				return currentGene;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns a new two-element array with the dominant gene at index 0. Only inGene1's name
	/// selects the case, and a swap happens only when inGene2 is the dominant partner. BodyNormal
	/// dominates BodyBig and BodyLean, BodyBig dominates BodyLean, SnoutNormal dominates SnoutFangs
	/// and SnoutBigNose, SnoutFangs dominates SnoutBigNose, and EarsMedium dominates EarsBig. For
	/// example, (BodyLean, BodyBig) returns [BodyBig, BodyLean].
	/// </summary>
	public static Gene[] GetGeneDominanceList( Gene inGene1, Gene inGene2 )
	{
		Gene[] returnValue = new Gene[2];
		returnValue[0] = inGene1;
		returnValue[1] = inGene2;

		switch( inGene1.myGeneName )
		{
		case GeneNames.BodyBig:
			if( inGene2.myGeneName == GeneNames.BodyNormal )
			{
				returnValue[0] = inGene2;
				returnValue[1] = inGene1;
				return returnValue;
			}
			break;
		case GeneNames.BodyLean:
			if( inGene2.myGeneName == GeneNames.BodyNormal )
			{
				returnValue[0] = inGene2;
				returnValue[1] = inGene1;
				return returnValue;
			}
			if( inGene2.myGeneName == GeneNames.BodyBig )
			{
				returnValue[0] = inGene2;
				returnValue[1] = inGene1;
				return returnValue;
			}
			break;
		case GeneNames.SnoutFangs:
			if( inGene2.myGeneName == GeneNames.SnoutNormal )
			{
				Debug.Log("SnoutNormal is dominant");
				returnValue[0] = inGene2;
				returnValue[1] = inGene1;
				return returnValue;
			}
			break;
		case GeneNames.SnoutBigNose:
			if( inGene2.myGeneName == GeneNames.SnoutNormal )
			{
				Debug.Log("SnoutNormal is dominant");
				returnValue[0] = inGene2;
				returnValue[1] = inGene1;
				return returnValue;
			}
			if( inGene2.myGeneName == GeneNames.SnoutFangs )
			{
				returnValue[0] = inGene2;
				returnValue[1] = inGene1;
				return returnValue;
			}
			break;
		case GeneNames.EarsBig:
			if( inGene2.myGeneName == GeneNames.EarsMedium ) 
				{
					returnValue[0] = inGene2;
					returnValue[1] = inGene1;
					return returnValue;
				}
			break;
		}
		// Reached for every pair without a swap, including pairs already in dominant order such as
		// (BodyNormal, BodyBig) and identical genes; the arguments stay in their given order.
		Debug.Log( "----- No case for current gene dominance combination defined" );

		return returnValue;
	}
}
