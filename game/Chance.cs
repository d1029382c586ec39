/*
 * Holds one mutable chance value, shared by reference between EventManager and its NightEvent
 * entries.
 */
using UnityEngine;

public class Chance {

	public int myValue;

}
