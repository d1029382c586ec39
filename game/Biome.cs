using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Center is a grid coordinate; SyncCenter maps it to world X/Z each frame, keeping the height.
/// </summary>
public class Biome : MonoBehaviour
{
	public Vector2 center;
	public float weight;
	public BiomeType type;
	public float terrainHeight;
	public List<Field> fields = new List<Field> ();
	public List<Biome> neighbourBiomes = new List<Biome> ();
	public List<Biome> connectedByPathBiomes = new List<Biome> ();
	public bool wasGenerated;
	public int fieldDensity; 			// fields are placed where none are 
	public int animalDensity;        // animals outside of their specific biome
	public int[] temperaturRange;    // -10  ->  50 units
	public int rabbitDensity;        // more bunnies means more food (but also more 'attackers')
	public int predatorDensity;      // hunt the bunnies
	public Field centerField;
	
	/// <summary>
	/// Shifts grid x before scaling; GetGridPositionFromWorldPos undoes it, so both must use the
	/// same value.
	/// </summary>
	private int bug_offset = -4;
	
	void Awake ()
	{
		
	}
	
	void Update ()
	{
		SyncCenter ();
	}
	
	public void SyncCenter ()
	{
		// Example: center (10, 5) gives x = (10 - 4) * 0.9130435 - 12 ≈ -6.52 and z = 5 *
		// 0.9130435 - 8 ≈ -3.43.
		float x = (center.x + bug_offset) * EnvironmentManager.fieldDistance - 12f;
		float y = center.y * EnvironmentManager.fieldDistance - 8f;
		transform.position = new Vector3 (x, transform.position.y, y);
	}
	
	public Vector2 GetGridPositionFromWorldPos ()
	{
		// Exact inverse of SyncCenter: subtract the origin, divide by the scale, then remove
		// bug_offset.
		float x = (transform.position.x + 12f) / EnvironmentManager.fieldDistance - bug_offset;
		float y = (transform.position.z + 8f) / EnvironmentManager.fieldDistance;
		return new Vector2 (x, y);
	}
}
