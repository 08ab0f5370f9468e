using UnityEngine;

/// <summary>
/// A spot on a road lane in world space, with the direction traffic drives there.
/// </summary>
public class RoadInfo {
	public Vector3 location;
	public Vector3 direction;
	
	public RoadInfo(Vector3 location, Vector3 direction){
		this.location = location;
		this.direction = direction;
	}
}
