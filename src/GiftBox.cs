/*
 * Plays the gift opening. Open hides the closed box, starts the Open animation and throws pooled
 * coin rigidbodies upward; ResetStuff restores the closed box for the next gift.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftBox : MonoBehaviour
{
	public GameObject box;
	public GameObject boxExplode;
	public Animator boxAnimator;

	public GameObject coinPrefab;
	/// <summary>
	/// Coin pool that only grows; coins beyond the current request stay inactive.
	/// </summary>
	public List<GameObject> coins = new List<GameObject>(0);

	private void Start()
	{
		boxExplode.SetActive(false);
	}

	public void ResetStuff()
	{
		for (var i = 0; i < coins.Count; i++)
		{
			coins[i].SetActive(false);
		}

		box.SetActive(true);
		boxExplode.SetActive(false);
	}

	public void Open(int coins)
	{
		SpawnCoins(coins);
	}

	private void SpawnCoins(int amount)
	{
		boxExplode.SetActive(true);
		boxAnimator.Play("Open");

		box.SetActive(false);

		for (int i = 0; i < coins.Count; i++)
		{
			coins[i].SetActive(false);
		}

		// Grows the pool up to amount, parenting each new coin to the box; existing coins are
		// reused.
		for (int i = coins.Count; i < amount; i++)
		{
			coins.Add(Instantiate(coinPrefab));
			coins[i].transform.parent = transform;
		}

		for (int i = 0; i < amount; i++)
		{
			coins[i].SetActive(true);
			coins[i].transform.localPosition = new Vector3(0, 1, 0);

			// From local (0,1,0), each coin gets an upward force of 650 plus random sideways force
			// and torque within ±500.
			var force = 500f;
			coins[i].GetComponent<Rigidbody>().AddForce(Random.Range(-force, force),
				force*1.3f, Random.Range(-force, force));
			coins[i].GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(-force, force),
				Random.Range(-force, force), Random.Range(-force, force)));
		}
	}

	void Update()
	{
		// The explosion hides once the Open state has played through once (normalizedTime reaches
		// 1).
		if (boxAnimator.GetCurrentAnimatorStateInfo(0).IsName("Open"))
		{
			if (boxAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
			{
				boxExplode.SetActive(false);
			}
		}
	}
}
