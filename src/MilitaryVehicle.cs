using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hostile vehicle: drives at the monster, slides along buildings in its way and shoots it when
/// in range. VehicleManager spawns it while the threat lies in [minThreatValue, maxThreatValue).
/// </summary>
public class MilitaryVehicle : Vehicle {
	public float minThreatValue = 1;
	public float maxThreatValue = 4;
	// Seconds it has been unable to move; the manager drops vehicles stuck far away.
	public float stuckTime;
	
	public float attackRange = 12;
	public float attackRate = 2;
	public float damage = 1;
	// It stops this close to the monster.
	public float keepDistance = 8;
	
	protected float attackTime;
	
	public override void SetStartValues(RoadInfo roadInfo, Tile tile, List<Tile> tiles, Vector3 playerLocation){
		base.SetStartValues(roadInfo, tile, tiles, playerLocation);
		stuckTime = 0;
		attackTime = attackRate;
	}
	
	public override bool MyUpdate(List<Tile> tiles, Vector3 playerLocation, Transform playerTransform){
		if(smashed){
			return false;
		}
		float distance = FacePlayer(playerLocation);
		
		if(distance > keepDistance){
			Vector3 step = transform.forward;
			if(IsBlocked(step)){
				step = transform.right;
				if(IsBlocked(step)){
					step = -transform.right;
					if(IsBlocked(step)){
						step = Vector3.zero;
					}
				}
			}
			if(step == Vector3.zero){
				stuckTime += Time.deltaTime;
			}else{
				stuckTime = 0;
				transform.position += step * speed * Time.deltaTime;
			}
		}
		
		Shoot(distance, playerLocation, playerTransform);
		return true;
	}
	
	// Turns to the monster; returns the flat distance to it.
	protected float FacePlayer(Vector3 playerLocation){
		Vector3 toPlayer = playerLocation - transform.position;
		toPlayer.y = 0;
		float distance = toPlayer.magnitude;
		if(distance > 0.1f){
			transform.rotation = Quaternion.LookRotation(toPlayer);
		}
		return distance;
	}
	
	/// <summary>
	/// At its rate, takes health when within range; a hit from behind the monster's facing sets
	/// GameData.HitFromBehind. A rampaging monster takes no hits.
	/// </summary>
	protected void Shoot(float distance, Vector3 playerLocation, Transform playerTransform){
		attackTime -= Time.deltaTime;
		if(attackTime <= 0 && distance < attackRange && GameData.playerHealth > 0 && !GameData.inRampage){
			attackTime = attackRate;
			Vector3 fromPlayer = transform.position - playerLocation;
			fromPlayer.y = 0;
			GameData.HitFromBehind = Vector3.Dot(fromPlayer, playerTransform.forward) < 0;
			GameData.playerHealth -= damage;
		}
	}
}
