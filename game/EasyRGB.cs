/*
 * Converts colours between RGB and HSV using plain floats and out parameters. Each method treats
 * grey (no chroma) separately and otherwise works through hue sectors, with hue always between 0
 * and 1.
 */
using UnityEngine;

public class EasyRGB
{

	/// <summary>
	/// Converts an RGB color to an HSV color.
	/// </summary>
	/// <param name="inR">Red value must be between 0 and 255.</param>
	/// <param name="inG">Green value must be between 0 and 255.</param>
	/// <param name="inB">Blue value must be between 0 and 255.</param>
	/// <param name="h">Hue.</param>
	/// <param name="s">Saturation.</param>
	/// <param name="v">Value.</param>
	public static void RGBToHSV(float inR, float inG, float inB, out float h, out float s, out float v)
	{
		h = s = v = 0.0f;


		float r = inR;
		float g = inG;
		float b = inB;


		float var_Min = Mathf.Min(new float[] { r, g, b });   //Min. value of RGB
		float var_Max =  Mathf.Max(new float[] { r, g, b });   //Max. value of RGB
		float del_Max = var_Max - var_Min;

		// v is the largest channel on the same scale as the inputs, while h and s are ratios
		// between 0 and 1.
		v = var_Max;

		// Equal channels, including black, take this branch, so the divisions by del_Max and
		// var_Max below never see zero.
		if (del_Max == 0f)                     //This is a gray, no chroma...
		{
			h = 0f;
			s = 0f;
		}

		else                                    //Chromatic data...
		{
			s = del_Max / var_Max;

			// Worked case, pure red (1,0,0): del_Max is 1, del_R 0.5, del_G and del_B 0.667; red
			// is the max, so h = 0. Pure green gives 1/3 + 0.667 - 0.667 = 1/3.
			float del_R = (((var_Max - r) / 6f) + (del_Max / 2f)) / del_Max;
			float del_G = (((var_Max - g) / 6f) + (del_Max / 2f)) / del_Max;
			float del_B = (((var_Max - b) / 6f) + (del_Max / 2f)) / del_Max;

			if (r == var_Max) h = del_B - del_G;
			else if (g == var_Max) h = (1.0f / 3.0f) + del_R - del_B;
			else if (b == var_Max) h = (2.0f / 3.0f) + del_G - del_R;

			// Wraps the hue back into the range 0..1.
			if (h < 0f) h = h + 1f;
			if (h > 1f) h = h - 1f;
		}
	}



	/// <summary>
	/// Converts an HSV color to an RGB color.
	/// </summary>
	/// <param name="h">Hue must be between 0 and 1.</param>
	/// <param name="s">Saturation must be between 0 and 1.</param>
	/// <param name="v">Value must be between 0 and 1.</param>
	/// <param name="r">Resulting red value.</param>
	/// <param name="g">Resulting green value.</param>
	/// <param name="b">Resulting blue value.</param>
	public static void HSVToRGB(float h, float s, float v, out float r, out float g, out float b)
	{
		r = g = b = 0f;

		if (s == 0f)
		{
			//HSV from 0 to 1
			r = v;
			g = v;
			b = v;
		}
		else
		{
			// Scales hue to six sectors; h = 1 would give sector 6, so it wraps to 0, the same
			// red.
			float var_h = h * 6f;
			if (var_h == 6f) var_h = 0;      //H must be < 1
			int var_i = Mathf.FloorToInt(var_h);
			float var_1 = v * (1 - s);
			float var_2 = v * (1 - s * (var_h - var_i));
			float var_3 = v * (1 - s * (1 - (var_h - var_i)));

			float var_r, var_g, var_b;


			// The sector decides which channel is full, falling, rising or minimal. For example, h
			// 0.5, s 1, v 1 gives sector 3, fraction 0, var_1 0, var_2 1, so the result is
			// (0,1,1), cyan. Any sector above 4 falls into the last branch.
			if (var_i == 0) { var_r = v; var_g = var_3; var_b = var_1; }
			else if (var_i == 1) { var_r = var_2; var_g = v; var_b = var_1; }
			else if (var_i == 2) { var_r = var_1; var_g = v; var_b = var_3; }
			else if (var_i == 3) { var_r = var_1; var_g = var_2; var_b = v; }
			else if (var_i == 4) { var_r = var_3; var_g = var_1; var_b = v; }
			else { var_r = v; var_g = var_1; var_b = var_2; }

			r = var_r;
			g = var_g;
			b = var_b;
		}
	}
}
