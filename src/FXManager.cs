using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools the coins, rubble and falling-building dust the buildings ask for. Hands them out active;
/// collects coins the monster reaches and frees anything left far behind.
/// </summary>
public class FXManager : MonoBehaviour {
	private static FXManager m_Instance;
	public static FXManager Instance{
		get{
			return m_Instance;
		}
	}
	
	public Coin coinPrefab;
	public GameObject rubblePrefab;
	public FallingBuildingParticle fallingBuildingParticlePrefab;
	
	// Flat distance from the monster within which coins are picked up.
	public float coinReach = 15;
	public float clearDistance = 300;
	
	private List<Coin> coins = new List<Coin>();
	private List<Coin> freeCoins = new List<Coin>();
	private List<Transform> rubble = new List<Transform>();
	private List<Transform> freeRubble = new List<Transform>();
	private List<FallingBuildingParticle> particles = new List<FallingBuildingParticle>();
	private List<FallingBuildingParticle> freeParticles = new List<FallingBuildingParticle>();
	
	// Set in Awake: tiles ask for coins in the very first frame.
	void Awake(){
		m_Instance = this;
	}
	
	public Coin GetMoney(){
		return Take(coins, freeCoins, coinPrefab);
	}
	
	public GameObject GetRubble(){
		return Take(rubble, freeRubble, rubblePrefab.transform).gameObject;
	}
	
	public FallingBuildingParticle GetFallingBuildingParticles(){
		return Take(particles, freeParticles, fallingBuildingParticlePrefab);
	}
	
	T Take<T>(List<T> active, List<T> free, T prefab) where T : Component {
		T item;
		if(free.Count > 0){
			item = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
		}else{
			item = Instantiate(prefab);
			item.transform.parent = transform;
		}
		item.gameObject.SetActive(true);
		active.Add(item);
		return item;
	}
	
	void Free<T>(List<T> active, List<T> free, int i) where T : Component {
		active[i].gameObject.SetActive(false);
		free.Add(active[i]);
		active.RemoveAt(i);
	}
	
	public void ClearAllFX(){
		for(int i=coins.Count-1;i>=0;i--){
			Free(coins, freeCoins, i);
		}
		for(int i=rubble.Count-1;i>=0;i--){
			Free(rubble, freeRubble, i);
		}
		for(int i=particles.Count-1;i>=0;i--){
			Free(particles, freeParticles, i);
		}
	}
	
	bool IsFar(Transform t, Vector3 playerPos, float distance){
		Vector3 offset = t.position - playerPos;
		offset.y = 0;
		return offset.magnitude > distance;
	}
	
	public void MyUpdate(Vector3 playerPos){
		for(int i=coins.Count-1;i>=0;i--){
			if(!IsFar(coins[i].transform, playerPos, coinReach)){
				SaveData.Coins += GameData.CoinDoubler ? 2 : 1;
				Free(coins, freeCoins, i);
			}else if(IsFar(coins[i].transform, playerPos, clearDistance)){
				Free(coins, freeCoins, i);
			}
		}
		for(int i=rubble.Count-1;i>=0;i--){
			if(IsFar(rubble[i], playerPos, clearDistance)){
				Free(rubble, freeRubble, i);
			}
		}
		// Dust hides itself when its fall is over.
		for(int i=particles.Count-1;i>=0;i--){
			if(!particles[i].gameObject.activeSelf || IsFar(particles[i].transform, playerPos, clearDistance)){
				Free(particles, freeParticles, i);
			}
		}
	}
}
