/*
 * Builds the game's world in code for the scene builder and the level export. Build creates the
 * manager objects inactive, fills their fields with generated clips, materials, textures and
 * prefabs, and switches them on in a fixed order at its end. Prefab roots go under the caller's
 * inactive holder, kept in a static field, so Build must set it before Prefab, MakeTile, Character
 * and MakeVehicle run. Those builders also share the static materials. Each Build resets
 * TilePrefabs and records one entry for every tile it makes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The world as the engine's scene would hold it: the world managers, then the prefabs under the
/// caller's inactive holder (characters, city tiles, vehicles, effects). Scene.Build calls it first.
/// </summary>
public static class World
{
	/// <summary>
	/// Object names of the three tile prefabs that Build creates.
	/// </summary>
	public const string StartTileName = "startTile";
	public const string CrossTileName = "cityTileCross";
	public const string RowsTileName = "cityTileRows";

	// Tile layout: roads 24 wide through the tile centre, buildings of 16 x 16 with floors 6 high.
	public const float RoadHalfWidth = 12;
	/// <summary>
	/// With the road half width this gives a clearance of 12 + 16 / 2 = 20: a building centred
	/// nearer than that to a road axis would overlap the road.
	/// </summary>
	public const float BuildingSize = 16;
	/// <summary>
	/// Floor f of a building sits at y = f * 6, so its collider centre is at 3 above the floor's
	/// pivot.
	/// </summary>
	public const float FloorHeight = 6;

	// Every tile prefab's TilePrefab, for the level export.
	public static List<TilePrefab> TilePrefabs = new List<TilePrefab>();

	/// <summary>
	/// Set at the start of each Build; Prefab parents every prefab root under it.
	/// </summary>
	static Transform holder;
	/// <summary>
	/// Reassigned on each Build and shared by every tile and vehicle renderer made after that.
	/// </summary>
	static Material buildingMat, roofMat, roadMat, grassMat, vehicleMat;

	/// <summary>
	/// Grid coordinates of building centres and road spots. Every value in Blocks and Rows has a
	/// magnitude of at least 24 (Rows at least 30), beyond the clearance of 20. The 0 in Street and
	/// Columns is only used on an axis that has no road.
	/// </summary>
	static readonly float[] Blocks = { -84, -54, -24, 24, 54, 84 };
	static readonly float[] Street = { -84, -56, -28, 0, 28, 56, 84 };
	static readonly float[] Columns = { -88, -60, -30, 0, 30, 60, 88 };
	static readonly float[] Rows = { -70, -30, 30, 70 };
	/// <summary>
	/// Distances along a road for lane spots; six stops give 12 spots per road.
	/// </summary>
	static readonly float[] LaneStops = { -80, -50, -20, 20, 50, 80 };

	/// <summary>
	/// Sets the holder and clears TilePrefabs before anything else, because Prefab and MakeTile use
	/// both.
	/// </summary>
	public static GameController Build(Transform prefabHolder)
	{
		holder = prefabHolder;
		TilePrefabs = new List<TilePrefab>();

		// Managers in the scene's order, each off until its fields are filled, so Awake sees them.
		AudioManager audio = Manager<AudioManager>("audioManager");
		MaterialManager materials = Manager<MaterialManager>("materialManager");
		FXManager fx = Manager<FXManager>("fxManager");
		TileLoader tileLoader = Manager<TileLoader>("tileLoader");
		VehicleManager vehicles = Manager<VehicleManager>("vehicleManager");
		GameController game = Manager<GameController>("gameController");

		audio.painSound = Clip("pain");
		audio.openGiftSound = Clip("openGift");
		audio.openGiftCoinSound = Clip("openGiftCoin");
		audio.newHatchSound = Clip("newHatch");
		audio.beforeHatchSound = Clip("beforeHatch");
		audio.newspaperSpinSound = Clip("newspaperSpin");
		audio.newspaperLandSound = Clip("newspaperLand");
		// Two separate sources on the audio manager, one for menu sounds and one for game sounds.
		audio.menuSource = audio.gameObject.AddComponent<AudioSource>();
		audio.gameSource = audio.gameObject.AddComponent<AudioSource>();

		// The city's materials, shared by every tile and vehicle renderer; the snow look swaps them.
		buildingMat = Mat("building");
		roofMat = Mat("roof");
		roadMat = Mat("road");
		grassMat = Mat("grass");
		vehicleMat = Mat("vehicle");
		// Scene.Describe reports snow when any material in this array has the snow shader.
		materials.gameMaterials = new Material[] { buildingMat, roofMat, roadMat, grassMat, vehicleMat };
		materials.snowTexture = Texture("snow");
		// The snow particle object is a child of the material manager and starts inactive.
		materials.snowParticleManager = new GameObject("snowParticles");
		materials.snowParticleManager.transform.parent = materials.transform;
		materials.snowParticleManager.SetActive(false);

		game.coinMaterial = Mat("coin");
		game.normalCoin = Texture("coin");
		game.doubleCoin = Texture("doubleCoin");
		// The coin prefab carries a renderer with the coin material and the Coin component that
		// FXManager receives.
		GameObject coin = Prefab("coin");
		coin.AddComponent<MeshRenderer>().material = game.coinMaterial;
		fx.coinPrefab = coin.AddComponent<Coin>();
		fx.rubblePrefab = Prefab("rubble");
		fx.rubblePrefab.AddComponent<MeshRenderer>().material = buildingMat;
		fx.fallingBuildingParticlePrefab = Prefab("fallingBuildingParticle").AddComponent<FallingBuildingParticle>();

		tileLoader.gameController = game;
		// The start tile has a road along z only; with Blocks by Street it gets 6 x 7 = 42
		// buildings.
		tileLoader.startTilePrefab = MakeTile(StartTileName, true, false, Blocks, Street);
		tileLoader.cityTilePrefabs = new Tile[] {
			MakeTile(CrossTileName, true, true, Blocks, Blocks),
			// No road along z: a monster running straight meets a building in every row.
			MakeTile(RowsTileName, false, true, Columns, Rows)
		};

		// Only the ice-cream truck carries an achievement; the other civilians pass null.
		vehicles.nonHostilePrefabs = new GameObject[] {
			MakeVehicle<Vehicle>("car", 12, 50, null).gameObject,
			MakeVehicle<Vehicle>("taxi", 14, 50, null).gameObject,
			MakeVehicle<Vehicle>("bus", 8, 150, null).gameObject,
			MakeVehicle<Vehicle>("iceCreamTruck", 8, 200, AVAchievementID.AchievementType.SmashIceCreamTrucks).gameObject
		};
		// Threat ranges: police 1-4, SWAT 3-8, tank 6-81, helicopter 5-81 (the threat tops at 80).
		vehicles.hostilePrefabs = new MilitaryVehicle[] {
			Hostile(MakeVehicle<MilitaryVehicle>("policeCar", 22, 250, AVAchievementID.AchievementType.SmashPoliceCars), 1, 4, 12, 2, 1),
			Hostile(MakeVehicle<MilitaryVehicle>("swatVan", 20, 400, AVAchievementID.AchievementType.SmashSwatVans), 3, 8, 14, 1.5f, 1),
			Hostile(MakeVehicle<MilitaryVehicle>("tank", 12, 1000, AVAchievementID.AchievementType.SmashTanks), 6, 81, 25, 2.5f, 2)
		};
		// Hostile takes and returns a MilitaryVehicle, so the same helicopter object is cast back
		// to Helicopter.
		Helicopter helicopter = MakeVehicle<Helicopter>("helicopter", 30, 1500, AVAchievementID.AchievementType.SmashHelicopters);
		vehicles.helicopterPrefabs = new Helicopter[] { (Helicopter)Hostile(helicopter, 5, 81, 20, 1.5f, 1) };

		// The field is non-public, so it is set through reflection. GetField returns null if the
		// name or binding flags do not match, and the SetValue call then throws.
		typeof(GameController).GetField("characterPrefabs", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(game, Characters());

		game.gameRoot = new GameObject("gameRoot");
		game.cameraHolder = new GameObject("cameraHolder");
		// Placed at (-60, 90, -60) and turned 45 degrees down and 45 degrees about y, the camera
		// looks diagonally toward the holder's origin.
		GameObject camera = Child("gameCamera", game.cameraHolder.transform, new Vector3(-60, 90, -60));
		camera.transform.localRotation = Quaternion.Euler(45, 45, 0);
		game.gameCamera = camera.AddComponent<Camera>();
		game.gameCamera.orthographicSize = 30;
		// A second camera at the game camera's own position, kept inactive.
		game.screenShotCamera = Child("screenShotCamera", camera.transform, Vector3.zero);
		game.screenShotCamera.AddComponent<Camera>();
		game.screenShotCamera.SetActive(false);
		game.gameLight = new GameObject("gameLight").AddComponent<Light>();

		// The managers go active in creation order, so each Awake runs only after all fields are
		// filled, and GameController's runs last.
		audio.gameObject.SetActive(true);
		materials.gameObject.SetActive(true);
		fx.gameObject.SetActive(true);
		tileLoader.gameObject.SetActive(true);
		vehicles.gameObject.SetActive(true);
		game.gameObject.SetActive(true);
		return game;
	}

	/// <summary>
	/// The object is inactive before AddComponent, so the component's Awake waits until Build
	/// activates it.
	/// </summary>
	static T Manager<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	// A prefab root under the inactive holder: it never runs, its clones do.
	static GameObject Prefab(string name)
	{
		return Child(name, holder, Vector3.zero);
	}

	static GameObject Child(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	static Material Mat(string name)
	{
		// Every material starts on the tint shader; only a swap to the snow shader makes Describe
		// report snow.
		Material m = new Material(Shader.Find("TorriRo/Mobile/DiffuseTint"));
		m.name = name;
		return m;
	}

	static Texture2D Texture(string name)
	{
		Texture2D t = new Texture2D(32, 32);
		t.name = name;
		return t;
	}

	static AudioClip Clip(string name)
	{
		// 4410 samples of mono sound at 44100 Hz make a tenth of a second, created non-streamed.
		return AudioClip.Create(name, 4410, 1, 44100, false);
	}

	// ---- characters ----

	static PlayerController[] Characters()
	{
		List<PlayerController> list = new List<PlayerController>();
		// The default character comes first; the try and buy panels skip index 0.
		list.Add(Character("unlockeddefault", PlayerController.Rarity.COMMON, 6, 20,
			"The monster that started it all", "Stomps first, asks later", "Loves a tall building"));
		list.Add(Character("smashycitylizardgreen", PlayerController.Rarity.COMMON, 6, 20,
			"Cold blooded, hot tempered", "Climbs walls, then drops them", "Sheds her skin and your roof"));
		list.Add(Character("smashycitywolfblue", PlayerController.Rarity.COMMON, 6, 22,
			"Huffs, puffs and flattens", "Howls at the full moon", "Runs with the pack of one"));
		list.Add(Character("smashycityaligatorgreen", PlayerController.Rarity.COMMON, 8, 18,
			"Came up through the sewers", "Snaps skyscrapers like twigs", "Never see you later"));
		list.Add(Character("smashycityshrimp", PlayerController.Rarity.RARE, 6, 20,
			"Fresh from the harbour", "Pinches police cars", "Boiling with rage"));
		list.Add(Character("smashycityblob", PlayerController.Rarity.COMMON, 8, 18,
			"Oozes through the streets", "Eats the odd taxi", "Leaves a sticky trail"));
		list.Add(Character("smashycitygolem", PlayerController.Rarity.RARE, 10, 16,
			"Made of the city itself", "Slow but unstoppable", "Rock hard fists"));
		list.Add(Character("smashycitypenguin", PlayerController.Rarity.RARE, 6, 22,
			"Slides in from the south pole", "Cool under fire", "Waddles with purpose"));
		// Only the robot is given the coin doubler.
		PlayerController robot = Character("smashycityrobot", PlayerController.Rarity.EXOTIC, 8, 20,
			"Programmed to destroy", "Finds double the coins", "Beep boop smash");
		robot.hasCoinDoubler = true;
		list.Add(robot);
		list.Add(Character("smashycitymummy", PlayerController.Rarity.EPIC, 10, 20,
			"Three thousand years of anger", "Wrapped and ready", "Curses every block"));
		PlayerController ufo = Character("smashycityufo", PlayerController.Rarity.EPIC, 6, 22,
			"Came a long way for the cows", "Beams up the herd", "The farmers never saw it coming");
		// The cow characters' taglines replace the damage taglines; each keeps a {0} placeholder.
		ufo.CanSpawnCows = true;
		ufo.taglines = new string[] { "{0} cows beamed up", "The UFO took {0} cows and left" };
		list.Add(ufo);
		PlayerController nutcracker = Character("smashycitynutcracker", PlayerController.Rarity.EXOTIC, 8, 20,
			"Cracks more than nuts", "Brings the snow with him", "A very merry smashing");
		// The id matches the iapID that Scene.Build gives the start screen's seasonal panel.
		nutcracker.CanSpawnXmas = true;
		// The seasonal entry is bought, not hatched.
		nutcracker.hatchable = false;
		list.Add(nutcracker);
		return list.ToArray();
	}

	static PlayerController Character(string id, PlayerController.Rarity rarity, float health, float speed, params string[] lines)
	{
		// Array.Find returns null when no purchase entry has this name, and the fallback display
		// name is used.
		AVInAppID entry = Array.Find(AVAppConstants.InAppPurchases, e => e.Name == id);
		string name = entry != null ? entry.Display : "Rex the Monster";

		GameObject go = Prefab("character_" + id);
		PlayerController pc = go.AddComponent<PlayerController>();
		pc.purchaseReferenceName = id;
		pc.characterName = name;
		// For example, "smashycitylizardgreen" gives "lizardgreen-icon", and "unlockeddefault",
		// with no prefix to strip, gives "unlockeddefault-icon".
		pc.spriteicon = id.Replace("smashycity", "") + "-icon";
		pc.characterSelectLines = lines;
		pc.headlines = new string[] { name + " wrecks downtown", "Monster mayhem", "City in ruins" };
		pc.taglines = new string[] { "Damage estimated at ${0}", name + " leaves a ${0} repair bill" };
		pc.rarity = rarity;
		pc.health = health;
		pc.runSpeed = speed;
		// Each character gets its own material, outside MaterialManager's gameMaterials array.
		pc.material = Mat(id);
		// The visible body sits 6 above the character's pivot.
		GameObject body = Child("body", go.transform, new Vector3(0, 6, 0));
		body.AddComponent<MeshRenderer>().material = pc.material;
		pc.body = body.transform;
		return pc;
	}

	// ---- tiles ----

	// A 200 x 200 tile centred on its transform: grass, roads through the centre with lane spots,
	// a building on every grid cell off the roads (2 or 3 floors) and cows by the first road.
	static Tile MakeTile(string name, bool roadZ, bool roadX, float[] xs, float[] zs)
	{
		GameObject go = Prefab(name);
		Tile tile = go.AddComponent<Tile>();
		// Every tile gets a TilePrefab, collected for the export.
		TilePrefabs.Add(go.AddComponent<TilePrefab>());
		List<Transform> spots = new List<Transform>();
		List<BuildingPiece> pieces = new List<BuildingPiece>();
		List<GameObject> cows = new List<GameObject>();

		Ground(go, "grass", new Vector3(200, 0.1f, 200), grassMat);
		// The full road width is 24.
		float road = RoadHalfWidth * 2;
		if (roadZ)
		{
			Ground(go, "road_z", new Vector3(road, 0.1f, 200), roadMat);
		}
		if (roadX)
		{
			Ground(go, "road_x", new Vector3(200, 0.1f, road), roadMat);
		}
		// Traffic keeps right: on the z road +z runs at x = 5, on the x road +x runs at z = -5.
		foreach (float d in LaneStops)
		{
			if (roadZ)
			{
				// Each stop d gives a spot in each direction. For example, d = 20 on the z road
				// gives (5, 0, 20) heading 0 and (-5, 0, -20) heading 180. The cross tile, with
				// both roads, gets 24 spots.
				spots.Add(Spot(go, new Vector3(5, 0, d), 0));
				spots.Add(Spot(go, new Vector3(-5, 0, -d), 180));
			}
			if (roadX)
			{
				spots.Add(Spot(go, new Vector3(d, 0, -5), 90));
				spots.Add(Spot(go, new Vector3(-d, 0, 5), 270));
			}
		}

		float clear = RoadHalfWidth + BuildingSize / 2;
		for (int ix = 0; ix < xs.Length; ix++)
		{
			for (int iz = 0; iz < zs.Length; iz++)
			{
				// A cell is skipped only if it lies within the clearance of a road this tile has.
				// With the shown arrays no cell is skipped: the cross tile keeps 36 and the rows
				// tile 7 x 4 = 28.
				if ((roadZ && Mathf.Abs(xs[ix]) < clear) || (roadX && Mathf.Abs(zs[iz]) < clear))
				{
					continue;
				}
				// Floors alternate like a checkerboard: cell (0, 0) gets 2, and cells (0, 1) and
				// (1, 0) get 3.
				int floors = 2 + (ix + iz) % 2;
				for (int f = 0; f < floors; f++)
				{
					// A three-floor building gets pieces at y = 0, 6 and 12, and only the last one
					// is a roof.
					pieces.Add(Piece(go, new Vector3(xs[ix], f * FloorHeight, zs[iz]), f == floors - 1));
				}
			}
		}

		// Four cows stand at 30 and 60 either way along the z road, 9 from its centre line. The
		// rows tile has no z road, so they go beside the x road.
		foreach (float d in new float[] { -60, -30, 30, 60 })
		{
			Vector3 pos = roadZ ? new Vector3(d > 0 ? 9 : -9, 0, d) : new Vector3(d, 0, d > 0 ? 9 : -9);
			GameObject cow = Child("cow", go.transform, pos);
			cow.layer = GameLayers.PROPS_LAYER;
			// The 2 x 2 x 4 box is centred 1 up so that its bottom rests on the ground.
			BoxCollider box = cow.AddComponent<BoxCollider>();
			box.size = new Vector3(2, 2, 4);
			box.center = new Vector3(0, 1, 0);
			cows.Add(cow);
		}

		tile.roadSpots = spots.ToArray();
		tile.buildingPieces = pieces.ToArray();
		tile.cows = cows.ToArray();
		return tile;
	}

	static void Ground(GameObject tile, string name, Vector3 scale, Material material)
	{
		GameObject go = Child(name, tile.transform, Vector3.zero);
		go.layer = GameLayers.GROUND_LAYER;
		go.transform.localScale = scale;
		go.AddComponent<MeshRenderer>().material = material;
		GroundPiece piece = go.AddComponent<GroundPiece>();
		piece.name = name;
	}

	/// <summary>
	/// Heading is a rotation about y: 0 faces +z, 90 faces +x.
	/// </summary>
	static Transform Spot(GameObject tile, Vector3 position, float heading)
	{
		GameObject go = Child("roadSpot", tile.transform, position);
		go.transform.localRotation = Quaternion.Euler(0, heading, 0);
		return go.transform;
	}

	// One floor: pivot at its bottom centre, the collider on a boxColliderHolder child.
	static BuildingPiece Piece(GameObject tile, Vector3 position, bool roof)
	{
		string name = roof ? "building_roof" : "building_floor";
		GameObject go = Child(name, tile.transform, position);
		go.layer = GameLayers.BUILDING_LAYER;
		go.AddComponent<MeshRenderer>().material = roof ? roofMat : buildingMat;
		BuildingPiece piece = go.AddComponent<BuildingPiece>();
		piece.name = name;
		piece.health = 100;
		piece.score = 100;
		piece.threatValue = 0.2f;
		piece.fallDuration = 2;

		GameObject colliderHolder = Child("boxColliderHolder", go.transform, Vector3.zero);
		colliderHolder.layer = GameLayers.BUILDING_LAYER;
		piece.boxCollider = colliderHolder.AddComponent<BoxCollider>();
		// The 16 x 6 x 16 box, centred 3 up, spans one floor from its pivot to the next floor's
		// pivot.
		piece.boxCollider.size = new Vector3(BuildingSize, FloorHeight, BuildingSize);
		piece.boxCollider.center = new Vector3(0, FloorHeight / 2, 0);
		piece.boxColliderHolder = colliderHolder;
		return piece;
	}

	// ---- vehicles ----

	// Civilians on the non-hostile layer, the rest on the hostile one; helicopters fly with their
	// collider around their own height.
	static T MakeVehicle<T>(string name, float speed, int score, AVAchievementID.AchievementType? achievement) where T : Vehicle
	{
		GameObject go = Prefab(name);
		// MilitaryVehicle and every type derived from it, the helicopter included, count as
		// hostile.
		bool hostile = typeof(MilitaryVehicle).IsAssignableFrom(typeof(T));
		go.layer = hostile ? GameLayers.HOSTILE_VEHICLE_LAYER : GameLayers.NON_HOSTILE_VEHICLE_LAYER;
		BoxCollider box = go.AddComponent<BoxCollider>();
		// The helicopter's box is centred on its pivot. The other vehicles' boxes are raised 1.5
		// so that they start at the pivot.
		box.size = typeof(T) == typeof(Helicopter) ? new Vector3(8, 4, 10) : new Vector3(3, 3, 7);
		box.center = typeof(T) == typeof(Helicopter) ? Vector3.zero : new Vector3(0, 1.5f, 0);
		go.AddComponent<MeshRenderer>().material = vehicleMat;
		T vehicle = go.AddComponent<T>();
		vehicle.speed = speed;
		vehicle.score = score;
		vehicle.threatValue = hostile ? 0.2f : 0.1f;
		vehicle.achievement = achievement;
		return vehicle;
	}

	/// <summary>
	/// Changes the vehicle in place and returns it, so it can be called inside the array
	/// initialisers.
	/// </summary>
	static MilitaryVehicle Hostile(MilitaryVehicle vehicle, float minThreat, float maxThreat, float range, float rate, float damage)
	{
		vehicle.minThreatValue = minThreat;
		vehicle.maxThreatValue = maxThreat;
		vehicle.attackRange = range;
		vehicle.attackRate = rate;
		vehicle.damage = damage;
		return vehicle;
	}
}
