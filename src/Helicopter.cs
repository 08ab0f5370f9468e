using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flies in low over the roofs from a point around the monster and shoots like the ground units;
/// low enough to be in the monster's reach.
/// </summary>
public class Helicopter : MilitaryVehicle {
	public float flyHeight = 14;
	
	public void SetStartHelicopterValues(Vector3 start, Vector3 playerLocation){
		start.y = flyHeight;
		transform.position = start;
		FacePlayer(playerLocation);
		smashed = false;
		stuckTime = 0;
		attackTime = attackRate;
	}
	
	public override bool MyUpdate(List<Tile> tiles, Vector3 playerLocation, Transform playerTransform){
		if(smashed){
			return false;
		}
		float distance = FacePlayer(playerLocation);
		if(distance > keepDistance){
			transform.position += transform.forward * Mathf.Min(speed * Time.deltaTime, distance - keepDistance);
		}
		Shoot(distance, playerLocation, playerTransform);
		return true;
	}
}
