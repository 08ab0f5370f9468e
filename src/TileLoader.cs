using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out city tiles from a pool, cloning a prefab only when no pooled tile of that kind is free.
/// </summary>
public class TileLoader : MonoBehaviour {
	private static TileLoader m_Instance;
	public static TileLoader Instance{
		get{
			return m_Instance;
		}
	}
	
	public GameController gameController;
	// A straight road along z, used for the run's start and behind the title.
	public Tile startTilePrefab;
	public Tile[] cityTilePrefabs;
	
	private List<Tile> pool = new List<Tile>();
	
	// Set in Awake: GameController.SetUp asks for tiles in the very first frame.
	void Awake(){
		m_Instance = this;
	}
	
	public Tile GetTile(TileLocation location, Transform parent, List<Tile> tiles, bool firstSpawn, bool startTile){
		Tile prefab = startTile ? startTilePrefab : cityTilePrefabs[Random.Range(0, cityTilePrefabs.Length)];
		
		Tile tile = null;
		for(int i=0;i<pool.Count && tile == null;i++){
			if(pool[i].prefab == prefab){
				tile = pool[i];
				pool.RemoveAt(i);
			}
		}
		bool reused = tile != null;
		if(!reused){
			tile = Instantiate(prefab);
			tile.prefab = prefab;
		}
		
		tile.transform.parent = parent;
		tile.transform.position = gameController.GetLocationFromTilePos(location);
		tile.location = location;
		tile.gameObject.SetActive(true);
		
		for(int i=0;i<tile.buildingPieces.Length;i++){
			// A new clone has not run Start yet, so it has nothing to restore.
			if(reused){
				tile.buildingPieces[i].Reset();
			}
			tile.buildingPieces[i].AddCoin();
		}
		for(int i=0;i<tile.cows.Length;i++){
			tile.cows[i].SetActive(GameData.CanSpawnCows);
		}
		return tile;
	}
	
	public void RecycleTile(Tile tile){
		RecycleTileInstantly(tile);
	}
	
	public void RecycleTileInstantly(Tile tile){
		tile.gameObject.SetActive(false);
		if(!pool.Contains(tile)){
			pool.Add(tile);
		}
	}
	
	public void RemoveCowsFromTile(Tile tile){
		for(int i=0;i<tile.cows.Length;i++){
			tile.cows[i].SetActive(false);
		}
	}
}
