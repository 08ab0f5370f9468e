using UnityEngine;

/// <summary>
/// Dust that follows a falling building piece and hides when the fall is over.
/// </summary>
public class FallingBuildingParticle : MonoBehaviour {
	private BuildingPiece piece;
	private float timeLeft;
	
	public void SetBuilding(BuildingPiece piece, float duration){
		this.piece = piece;
		timeLeft = duration;
		Follow();
	}
	
	void Update(){
		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0 || piece == null){
			gameObject.SetActive(false);
			return;
		}
		Follow();
	}
	
	void Follow(){
		transform.position = piece.transform.position + piece.boxCollider.center;
	}
}
