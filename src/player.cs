/*
 * Holds only a public flag for whether the player has landed.
 */
using UnityEngine;

public class player : MonoBehaviour {
	public bool playerLanded;
}
