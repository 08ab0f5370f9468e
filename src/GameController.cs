/*
 * Runs the play world around the player character: it spawns the chosen character, keeps 200-unit
 * tiles loaded around it, updates vehicles and effects, and drives the camera and the slowed death
 * view. SetUp builds the character and five starting tiles. Restart recycles the tiles, clears
 * vehicles and effects, and calls SetUp again. ChangeCurrentMonster swaps the model in place.
 * MyUpdate is called from outside once per frame and shares the tiles list, playerController and
 * the static GameData fields with the other methods. The character comes from
 * GameData.TrialCharacter during a trial and from SaveData.CurrentCharacter otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour {
	public GameObject gameRoot;
	[SerializeField]
	PlayerController[] characterPrefabs;
	
	/// <summary>
	/// Linear search: returns the first prefab whose purchaseReferenceName matches, or null if none
	/// does.
	/// </summary>
	public PlayerController GetCharacterPrefabForId(string characterId){
		for(int i=0; i<characterPrefabs.Length;i++){
			if(characterPrefabs[i].purchaseReferenceName == characterId){
				return characterPrefabs[i];
			}
		}
		return null;
	}
	/// <summary>
	/// Returns the serialized array itself, not a copy.
	/// </summary>
	public PlayerController[] GetCharacterPrefabs(){
		return characterPrefabs;
	}
	public List<Tile> tiles = new List<Tile>();
	
	public GameObject cameraHolder;
	public Camera gameCamera;
	private PlayerController playerController;
	
	public GameObject screenShotCamera;
	
	public HUD hud;
	
	float cameraZoom = 30;
	
	void Start(){
		for(int i=0; i<characterPrefabs.Length;i++){
			characterPrefabs[i].SetUpIAP();
		}
	}
	
	public void SetUp(bool firstSetup){
		//choose player character... here
		if(GameData.InTrial){
			playerController = GameObject.Instantiate(GetCharacterPrefabForId(GameData.TrialCharacter));
		}else{
			playerController = GameObject.Instantiate(GetCharacterPrefabForId(SaveData.CurrentCharacter));
		}
		
		playerController.transform.parent = transform;
		playerController.ResetShader(gameLight);
		playerController.SetShaders();

		hud.SetCharacter(playerController);
		SetUpCoinMaterial();
		GameData.CanSpawnCows = playerController.CanSpawnCows;
		GameData.CanSpawnXmas = playerController.CanSpawnXmas;
		
		// Clears the death timer and the slowed time scale left over from a run that ended in
		// death.
		deathTime = 0;
		
		Time.timeScale = 1;
		
		GameData.inRampage = false;
		
		GameData.threatLevel = 1;
		// inRampage was cleared just above, so the playerHealth setter accepts this write instead
		// of dropping it.
		GameData.playerHealth = playerController.health;
		GameData.playerMaxHealth = playerController.health;
		
		// (100, 0.1, 100) is the centre of tile (0,0) per GetLocationFromTilePos; the tiles below
		// are that tile and its four neighbours, with only the x = 0 column marked as start tiles.
		playerController.transform.localPosition = new Vector3(100,0.1f,100);
		SpawnTileAt(new TileLocation(0,0),true,true);
		SpawnTileAt(new TileLocation(0,1),true,true);
		SpawnTileAt(new TileLocation(0,-1),true,true);
		SpawnTileAt(new TileLocation(1,0),true,false);
		SpawnTileAt(new TileLocation(-1,0),true,false);
		
		
		
		TileLocation userTileLocation = GetUserTileLocation();
		// Vehicles are placed after the tiles exist, because they are spawned on the tiles list.
		VehicleManager.Instance.SpawnStartingVehicles(tiles,userTileLocation,playerController.transform.position);
		
	}
	void SetUpCoinMaterial(){
		GameData.CoinDoubler = playerController.hasCoinDoubler;
		if(GameData.CoinDoubler){
			coinMaterial.SetTexture("_MainTex",doubleCoin);
		}else{
			coinMaterial.SetTexture("_MainTex",normalCoin);
		}
	}
	public void ChangeCurrentMonster(){
		// The position is saved before the old model is destroyed and applied to the new one after
		// parenting, so the swap happens in place.
		Vector3 pos = playerController.transform.position;
		
		playerController.Reset();
		Destroy(playerController.gameObject);
		if(GameData.InTrial){
			playerController = GameObject.Instantiate(GetCharacterPrefabForId(GameData.TrialCharacter));
		}else{
			playerController = GameObject.Instantiate(GetCharacterPrefabForId(SaveData.CurrentCharacter));
		}
		playerController.transform.parent = transform;
		playerController.ResetShader(gameLight);
		playerController.SetShaders();
		
		hud.SetCharacter(playerController);
		SetUpCoinMaterial();
		GameData.CanSpawnCows = playerController.CanSpawnCows;
		GameData.CanSpawnXmas = playerController.CanSpawnXmas;
		
		// A character that cannot spawn cows also clears the cows already on the loaded tiles.
		if(!GameData.CanSpawnCows){
			RemoveExistingCows();
		}
		
		playerController.transform.position = pos;
		// The new character starts at its own full health.
		GameData.playerHealth = playerController.health;
		GameData.playerMaxHealth = playerController.health;
	}
	void RemoveExistingCows(){
		for(int i=0;i<tiles.Count;i++){
			TileLoader.Instance.RemoveCowsFromTile(tiles[i]);
		}
	}
	
	public void Restart(){
		GameData.destroyedBuilding = false;
		takenScreenShot = false;
		GameData.rampageValue = 0;
		gameCamera.orthographicSize = 35f;
		
		playerController.Reset();
		Destroy(playerController.gameObject);
		
		
		// Tiles are recycled instantly and the list cleared before SetUp, so SetUp's duplicate
		// check finds no old tiles.
		for(int i=0;i<tiles.Count;i++){
			TileLoader.Instance.RecycleTileInstantly(tiles[i]);
		}
		tiles.Clear();
		VehicleManager.Instance.ClearAllCars();
		FXManager.Instance.ClearAllFX();
		SetUp(false);
	}
	
	
	
	
	/// <summary>
	/// Maps the player's local position to a tile index by dividing by 200. The int cast truncates
	/// toward zero, so negatives are shifted down by 200 first: x = 50 gives 0.25 and tile 0, while
	/// x = -50 gives -250/200 = -1.25 and tile -1.
	/// </summary>
	public TileLocation GetUserTileLocation(){
		Vector3 userLoc = playerController.transform.localPosition;
		if(userLoc.x < 0){
			userLoc.x -= 200;
		}
		if(userLoc.z < 0){
			userLoc.z -= 200;
		}
		
		userLoc.x /= 200;
		userLoc.z /= 200;
		
		return new TileLocation((int)userLoc.x, (int)userLoc.z);
	}
	
	/// <summary>
	/// Returns false if a tile already has this location or if its centre is 300 units or more from
	/// the player. Otherwise it takes a tile from TileLoader, adds it to tiles, and spawns vehicles
	/// only on that new tile.
	/// </summary>
	bool SpawnTileAt(TileLocation location, bool firstSpawn = false, bool startTile = false){
		for(int i=0;i<tiles.Count;i++){
			if(tiles[i].location.Equals(location)){
				//tile already exists, dont spawn anything
				return false;
			}
		}
		
		Vector3 newTileLocation = GetLocationFromTilePos(location);
		
		//proximity check (Tile must be within 0-300m)
		if((newTileLocation - playerController.transform.position).magnitude < 300){
			Tile cTile = TileLoader.Instance.GetTile(location,gameRoot.transform,tiles,firstSpawn,startTile);
			tiles.Add(cTile);
			
			List<Tile> newTiles = new List<Tile>();
			newTiles.Add(cTile);
			VehicleManager.Instance.SpawnVehiclesOnTiles(newTiles,GetUserTileLocation(),playerController.GetPlayerLocation());
			
			return true;
		}else{
			return false;
		}
	}
	public Vector3 GetLocationFromTilePos(TileLocation location){
		// Tile centre in world space, with TileLocation.y on the z axis: (-1, 0) gives (-100, 0,
		// 100).
		return new Vector3((location.x * 200) + 100, 0,(location.y * 200) + 100);
	}
	
	float deathTime = 0;
	
	bool takenScreenShot = false;
	
	/// <summary>
	/// 0.5 seconds after death, turns the screenshot camera on for a single frame.
	/// </summary>
	IEnumerator DisableScreenShotCamera(){
		yield return new WaitForSeconds(0.5f);
		screenShotCamera.SetActive(true);
		yield return new WaitForEndOfFrame();
		screenShotCamera.SetActive(false);
	}
	
	public Material coinMaterial;
	public Texture2D normalCoin;
	public Texture2D doubleCoin;
	
	public void MyUpdate(bool inGame = true){
		
		// During the tutorial only the player's tutorial update runs; tiles, vehicles and camera
		// are not touched.
		if(hud.inTutorial){
			playerController.TutorialUpdate();
			return;
		}
		
		// inGame false is the menu background: score and threat are zeroed and the zoom is held at
		// 30.
		if(!inGame){
			GameData.score = 0;
			GameData.cowScore = 0;
			GameData.threatLevel = 0;
			cameraZoom = 30;
			gameCamera.orthographicSize = cameraZoom;
		}else{
			SaveData.GameTime += Time.deltaTime;
			
			// Threat never drops below 8 for cow-spawning characters or below 1 otherwise. The
			// check below caps it at 80 in every mode.
			if(GameData.CanSpawnCows){
				// Threat is raised to at least 8 for cow-spawning characters and at least 1
				// otherwise; the check after this block caps it at 80, menu mode included.
				if(GameData.threatLevel < 8){
					GameData.threatLevel = 8;
				}
			}else{
				if(GameData.threatLevel < 1){
					GameData.threatLevel = 1;
				}
			}

			if(GameData.playerHealth > 0){
				// While alive, zoom grows by 40 per second from 30 until it is held at 40, which
				// takes about a quarter of a second.
				if(cameraZoom < 40){
					cameraZoom += Time.deltaTime * 40;
				}else{
					cameraZoom = 40;
				}
				gameCamera.orthographicSize = cameraZoom;
			}
		}
		if(GameData.threatLevel > 80){
			GameData.threatLevel = 80;
		}
		
		
		TileLocation userTileLocation = GetUserTileLocation();
		
		VehicleManager.Instance.MyUpdate(tiles,userTileLocation,playerController.transform.position, GameData.threatLevel,playerController.GetControllerTransform());
		FXManager.Instance.MyUpdate(playerController.transform.position);
		
		
		List<Tile> tilesToRemove = new List<Tile>();
		for(int i=0;i<tiles.Count;i++){
			TileLocation location = tiles[i].location;
			Vector3 locationV3 = GetLocationFromTilePos(location);
			
			// Tiles whose centre is more than 300 units from the player are recycled. They are
			// removed in a second loop, because removing during this index loop would skip the
			// tile after each removal.
			if((locationV3 - playerController.transform.position).sqrMagnitude > 300*300){
				//remove tile
				tilesToRemove.Add(tiles[i]);
				TileLoader.Instance.RecycleTile(tiles[i]);
					
				
			}
		}
		for(int i=0;i<tilesToRemove.Count;i++){
			tiles.Remove(tilesToRemove[i]);
		}
		
		// The eight neighbours are requested every frame, and SpawnTileAt ignores those that
		// already exist. In menu mode the north and south tiles are requested as start tiles.
		SpawnTileAt(new TileLocation(userTileLocation.x,userTileLocation.y + 1), false,!inGame);
		SpawnTileAt(new TileLocation(userTileLocation.x,userTileLocation.y - 1), false,!inGame);
		SpawnTileAt(new TileLocation(userTileLocation.x + 1,userTileLocation.y), false,false);
		SpawnTileAt(new TileLocation(userTileLocation.x - 1,userTileLocation.y), false,false);
		
		SpawnTileAt(new TileLocation(userTileLocation.x - 1,userTileLocation.y - 1), false,false);
		SpawnTileAt(new TileLocation(userTileLocation.x - 1,userTileLocation.y + 1), false,false);
		SpawnTileAt(new TileLocation(userTileLocation.x + 1,userTileLocation.y - 1), false,false);
		SpawnTileAt(new TileLocation(userTileLocation.x + 1,userTileLocation.y + 1), false,false);
		
		playerController.MyUpdate(hud, gameLight);
		
		if(GameData.playerHealth > 0){
			
			cameraHolder.transform.localPosition = playerController.transform.localPosition;
			
		}else{
			// After death the screenshot runs once. Time scale then drops by the frame time until
			// it reaches 0.5, the camera drifts toward the body, and the view shrinks by 25 per
			// second down to a size of 25.
			if(!takenScreenShot){
				takenScreenShot = true;
				StartCoroutine(DisableScreenShotCamera());
			}
			deathTime += Time.deltaTime;
			if(Time.timeScale > 0.5){
				Time.timeScale -= Time.deltaTime;
			}
			
			cameraHolder.transform.position = Vector3.Lerp(cameraHolder.transform.position,playerController.GetBodyPosition(), Time.deltaTime * 3);
			
			if(gameCamera.orthographicSize > 12.5f * 2){
				gameCamera.orthographicSize -= Time.deltaTime * (12.5f * 2);
				
			}
		}
	}
	public Light gameLight;
}
