using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A civilian vehicle: drives along its lane and turns back at a standing building. Pooled by
/// VehicleManager; the monster smashes it.
/// </summary>
public class Vehicle : MonoBehaviour {
	public float speed = 12;
	public int score = 50;
	public float threatValue = .1f;
	// The smash achievement it counts for, if any.
	public AVAchievementID.AchievementType? achievement;
	
	protected bool smashed;
	
	public virtual void SetStartValues(RoadInfo roadInfo, Tile tile, List<Tile> tiles, Vector3 playerLocation){
		transform.position = roadInfo.location;
		transform.rotation = Quaternion.LookRotation(roadInfo.direction);
		smashed = false;
	}
	
	public virtual void MyEnable(){
		smashed = false;
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Returns false once smashed, so the manager takes it back.
	/// </summary>
	public virtual bool MyUpdate(List<Tile> tiles, Vector3 playerLocation, Transform playerTransform){
		if(smashed){
			return false;
		}
		if(IsBlocked(transform.forward)){
			// U-turn into the other lane.
			transform.position -= transform.right * 10;
			transform.Rotate(0, 180, 0);
		}else{
			transform.position += transform.forward * speed * Time.deltaTime;
		}
		return true;
	}
	
	protected bool IsBlocked(Vector3 direction){
		Vector3 ahead = transform.position + direction * 5;
		ahead.y = 1.5f;
		return Physics.OverlapSphere(ahead, 2.5f, GameLayers.BuildingCollisionMask).Length > 0;
	}
	
	/// <summary>
	/// Scores like a building piece; counted once.
	/// </summary>
	public void Smash(){
		if(smashed){
			return;
		}
		smashed = true;
		GameData.score += score;
		if(!GameData.inRampage){
			GameData.rampageValue += score;
		}
		GameData.threatLevel += threatValue;
		if(achievement.HasValue){
			AVAchievementManager.Instance.AddProgressToAchievements(achievement.Value, 1);
		}
	}
	
	public virtual void Reset(){
		gameObject.SetActive(false);
	}
}
