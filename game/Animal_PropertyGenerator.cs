/*
 * Produces random traits for new animals: GenerateSex picks male or female with equal odds, and
 * GenerateName uses that sex to choose a syllable table, joins two or three random syllables and
 * passes the result through CapitalizeFirstLetter.
 */
using UnityEngine;
using System;

public class Animal_PropertyGenerator
{
	public Animal_PropertyGenerator ()
	{
	}

	public static Sex GenerateSex ()
	{
		Sex sex;
		// Unity's integer Random.Range excludes the upper bound, so this yields 1 or 2 and each
		// sex has a one-in-two chance.
		int rndInt = UnityEngine.Random.Range (1, 3);
		if (rndInt == 1) {
			// male
			sex = Sex.male;
		} else {
			// female
			sex = Sex.female;
		}
		return sex;
	}

	public static string GenerateName (Sex inSex)
	{
		string output = string.Empty;
		// number of syllables
		int slices = UnityEngine.Random.Range (2, 4);
		// slices is 2 or 3 because the upper bound is exclusive; if inSex matches neither branch,
		// output stays empty and CapitalizeFirstLetter hands the empty string back unchanged.
		if (inSex == Sex.male) {
			for (int i = 0; i < slices; i++) {
				// Draws 1 to 11, one of the male syllables.
				int rndSlice = UnityEngine.Random.Range (1, 12);
				switch (rndSlice) {
				case 1:
					output += "duk";
					break;
				case 2:
					output += "van";
					break;
				case 3:
					output += "kir";
					break;
				case 4:
					output += "ro";
					break;
				case 5:
					output += "ta";
					break;
				case 6:
					output += "ku";
					break;
				case 7:
					output += "nu";
					break;
				case 8:
					output += "pri";
					break;
				case 9:
					output += "no";
					break;
				case 10:
					output += "don";
					break;
				case 11:
					output += "lur";
					break;
				}
			}
		} else if (inSex == Sex.female) {
			for (int i = 0; i < slices; i++) {
				// Draws 1 to 12, one of the female syllables.
				int rndSlice = UnityEngine.Random.Range (1, 13);
				switch (rndSlice) {
				case 1:
					output += "ana";
					break;
				case 2:
					output += "re";
					break;
				case 3:
					output += "is";
					break;
				case 4:
					output += "me";
					break;
				case 5:
					output += "ra";
					break;
				case 6:
					output += "ko";
					break;
				case 7:
					output += "si";
					break;
				case 8:
					output += "la";
					break;
				case 9:
					output += "len";
					break;
				case 10:
					output += "el";
					break;
				case 11:
					// "ta" is also in the male table, so names of either sex can contain this
					// syllable.
					output += "ta";
					break;
				case 12:
					output += "mi";
					break;
				}
			}
		}
		
		return CapitalizeFirstLetter(output);
	}
	
	public static string CapitalizeFirstLetter(string s)
	{
	    if (String.IsNullOrEmpty(s))
	        return s;
		
		// Remove(1) keeps only the first character, so "kirta" becomes "K" + "irta" = "Kirta"; a
		// one-character string is simply upper-cased.
		if (s.Length == 1)
			return s.ToUpper();
		else
	    	return s.Remove(1).ToUpper() + s.Substring(1);
	} // end of func capitalize
} // end of class
