/*
 * Plain data record for one gene. It holds the gene's name and type, the stat changes it adds, a
 * fur colour, an info text and flags, plus the biomes it occurs in when it is not found
 * everywhere. GeneManager creates and fills every instance.
 */
using UnityEngine;
using System.Collections.Generic;


	public class Gene
	{
		public GeneNames myGeneName;
		public GeneTypes myGeneType;

		public int valueCollectingGene;
		public int valueDiggingGene;
		public int valueCoverGene;
		public int valueBodyWarmthGene;
		public int valueStrengthGene;
		public int valueMovementRadius;

		public int valueTemperaturResistence;
		public int valueHearing;
		public int valueSmelling;
		public int valueSeeing;

		public Color valueColor;

		public string geneInfo;
		public int immunityLetter;

		public bool unlocked;
		public bool mutation;
		public bool occurresInEveryBiome;

		public List<BiomeType> myBiomeOccurrenceList = new List<BiomeType>();

	}
