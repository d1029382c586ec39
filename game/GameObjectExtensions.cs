using UnityEngine;

public static class GameObjectExtensions
{
	/// <summary>
	/// Eases the alpha of every renderer's material colour under the object toward targetAlpha,
	/// by speed per second; called every frame until it is reached.
	/// </summary>
	public static void ChangeTransparency(this GameObject inObject, float targetAlpha, float speed)
	{
		foreach (Renderer renderer in inObject.GetComponentsInChildren<Renderer>())
		{
			Color color = renderer.material.color;
			color.a = Mathf.MoveTowards(color.a, targetAlpha, speed * Time.deltaTime);
			renderer.material.color = color;
		}
	}
}
