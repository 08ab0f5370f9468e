/*
 * Holds the two half-heart sprites that make up one HUD heart, set separately by HeartHolder.
 */
using UnityEngine;

public class Heart : MonoBehaviour {
	public tk2dSprite left;
	public tk2dSprite right;
	
}
