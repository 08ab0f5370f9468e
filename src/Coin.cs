using UnityEngine;

/// <summary>
/// A coin floating over a building piece; FXManager pools it and picks it up.
/// </summary>
public class Coin : MonoBehaviour {
	public float spinSpeed = 180;
	
	void Update(){
		transform.Rotate(0, spinSpeed * Time.deltaTime, 0);
	}
}
