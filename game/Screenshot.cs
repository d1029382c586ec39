using UnityEngine;

public class Screenshot
{
	/// <summary>
	/// Captures the screen, enlarged by superSize, to a new file named after the moment it was taken.
	/// </summary>
	public static void Take(int superSize)
	{
		string fileName = "Screenshot_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png";
		Application.CaptureScreenshot(fileName, superSize);
		Debug.Log("Screenshot saved: " + fileName);
	}
}
