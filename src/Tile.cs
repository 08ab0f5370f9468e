using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One 200 x 200 piece of city, centred on its transform. TileLoader pools and places it.
/// </summary>
public class Tile : MonoBehaviour {
	public TileLocation location;
	// The prefab this tile was cloned from, so the pool hands out the right kind.
	public Tile prefab;
	
	// Lane markers: position on the lane, forward along the traffic.
	public Transform[] roadSpots;
	public BuildingPiece[] buildingPieces;
	public GameObject[] cows;
	
	public bool IsInFrontOfPlayer(Transform playerTransform){
		Vector3 toTile = transform.position - playerTransform.position;
		toTile.y = 0;
		return Vector3.Dot(toTile, playerTransform.forward) > 0;
	}
	
	/// <summary>
	/// A random lane spot of this tile within maxDistance of the player, or null if none is.
	/// </summary>
	public RoadInfo GetVechileSpawnSpot(Vector3 playerLocation, float maxDistance){
		List<Transform> spots = new List<Transform>();
		for(int i=0;i<roadSpots.Length;i++){
			Vector3 offset = roadSpots[i].position - playerLocation;
			offset.y = 0;
			if(offset.magnitude < maxDistance){
				spots.Add(roadSpots[i]);
			}
		}
		if(spots.Count == 0){
			return null;
		}
		Transform spot = spots[Random.Range(0, spots.Count)];
		return new RoadInfo(spot.position, spot.forward);
	}
}
