using UnityEngine;

/// <summary>
/// A monster character prefab. GameController clones it for a run and drives it through MyUpdate;
/// the menus clone it as a preview, where it does nothing by itself.
/// </summary>
public class PlayerController : MonoBehaviour {
	public enum Rarity {
		COMMON,
		RARE,
		EXOTIC,
		EPIC
	}
	
	public string purchaseReferenceName;
	public string characterName;
	public string spriteicon;
	public string[] characterSelectLines;
	// Game over picks one of each; a tagline's {0} takes the score.
	public string[] headlines;
	public string[] taglines;
	
	// Two health points make one heart.
	public float health = 6;
	public Rarity rarity;
	public bool hatchable = true;
	public bool CanSpawnCows;
	public bool CanSpawnXmas;
	public bool hasCoinDoubler;
	
	public Material material;
	public Transform body;
	
	public float runSpeed = 20;
	public float turnSpeed = 120;
	// Seconds between swipes; each swipe hits everything in reach in front.
	public float attackRate = 0.25f;
	public float attackReach = 12;
	public float attackHeight = 8;
	public float attackDamage = 50;
	
	public int rampageLimit = 3000;
	public float rampageDuration = 8;
	
	private float attackTime;
	
	/// <summary>
	/// Called on the prefab: buying its catalogue entry unlocks it and opens the bought screen.
	/// The free "unlocked..." characters have no entry.
	/// </summary>
	public void SetUpIAP(){
		AVInAppID iap = AVInAppUnity.Instance.GetInAppWithReferenceName(purchaseReferenceName);
		if(iap != null){
			string id = purchaseReferenceName;
			iap.OnBought = () => {
				SaveData.UnlockCharacter(id);
				MenuManager.Instance.GoToBoughtCharacterScreen(id);
			};
		}
	}
	
	public void ResetShader(Light light){
		material.shader = Shader.Find("TorriRo/Mobile/DiffuseTint");
	}
	
	public void SetShaders(){
		if(CanSpawnXmas){
			MaterialManager.Instance.EnableSnow();
		}else{
			MaterialManager.Instance.DisableSnow();
		}
	}
	
	public void MyUpdate(HUD hud, Light light){
		GameData.rampageLimit = rampageLimit;
		GameData.rampageDuration = rampageDuration;
		
		if(GameData.playerHealth <= 0){
			return;
		}
		float dt = Time.deltaTime;
		
		if(hud.ShouldStartRampage()){
			GameData.inRampage = true;
			GameData.rampageTime = rampageDuration;
		}
		if(GameData.inRampage){
			GameData.rampageTime -= dt;
			if(GameData.rampageTime <= 0){
				GameData.rampageTime = 0;
				GameData.inRampage = false;
			}
		}
		
		if(hud.IsLeftDown()){
			transform.Rotate(0, -turnSpeed * dt, 0);
		}
		if(hud.IsRightDown()){
			transform.Rotate(0, turnSpeed * dt, 0);
		}
		
		// A standing building in the way holds the monster until it falls.
		Collider[] blocking = Physics.OverlapSphere(transform.position + transform.forward * 5 + Vector3.up * 2, 3, GameLayers.BuildingCollisionMask);
		if(blocking.Length == 0){
			transform.position += transform.forward * runSpeed * (GameData.inRampage ? 1.5f : 1f) * dt;
		}
		
		// Behind the title the threat is held at 0: the monster only walks the start road.
		if(GameData.threatLevel > 0){
			attackTime -= dt;
			if(attackTime <= 0){
				attackTime = attackRate;
				Attack();
			}
		}
	}
	
	void Attack(){
		Vector3 centre = transform.position + transform.forward * attackReach * 0.6f + Vector3.up * attackHeight;
		
		Collider[] hits = Physics.OverlapSphere(centre, attackReach, GameLayers.BuildingCollisionMask);
		for(int i=0;i<hits.Length;i++){
			// The colliders sit on the piece's boxColliderHolder child.
			BuildingPiece piece = hits[i].GetComponentInParent<BuildingPiece>();
			if(piece != null){
				piece.Attack(attackDamage);
			}
		}
		
		hits = Physics.OverlapSphere(centre, attackReach, GameLayers.VehicleCollisionMask);
		for(int i=0;i<hits.Length;i++){
			Vehicle vehicle = hits[i].GetComponentInParent<Vehicle>();
			if(vehicle != null){
				vehicle.Smash();
			}
		}
		
		if(CanSpawnCows){
			hits = Physics.OverlapSphere(centre, attackReach, GameLayers.PropCollisionMask);
			for(int i=0;i<hits.Length;i++){
				hits[i].gameObject.SetActive(false);
				GameData.cowScore++;
			}
		}
	}
	
	public void TutorialUpdate(){
		// Stands still while a tutorial covers the screen.
	}
	
	// Ends the run's rampage and forgets the last hit from behind.
	public void Reset(){
		GameData.inRampage = false;
		GameData.rampageTime = 0;
		GameData.HitFromBehind = false;
	}
	
	public Vector3 GetPlayerLocation(){
		return transform.position;
	}
	
	public Transform GetControllerTransform(){
		return transform;
	}
	
	public Vector3 GetBodyPosition(){
		return body.position;
	}
}
