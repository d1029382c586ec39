/*
 * Component that tags a game object with an AbilityName value.
 */
using UnityEngine;

public class Ability : MonoBehaviour {

	public AbilityName myName;
}
