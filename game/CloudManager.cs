using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds cloud objects assigned in the Inspector; nothing here reads or changes them.
/// </summary>
public class CloudManager : MonoBehaviour
{
	// all clouds, every type
	public List <GameObject> cloudObjects;
	
	// Use this for initialization
	void Start ()
	{
		
	}
}
