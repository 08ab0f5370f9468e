/*
 * Shows three randomly chosen locked characters for the player to try. SetUp destroys any earlier
 * previews, builds matching lists of locked prefabs and their purchase ids, and then draws three
 * without repeats, placing each clone in front of viewCamera. Each try button starts a trial with
 * the id in its slot, sets the trial count to three and restarts the game through MenuManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class TryCharacterPanel : MonoBehaviour {

	public GameController gameRoot;
	public Camera viewCamera;
	public tk2dUIItem try1;
	public tk2dUIItem try2;
	public tk2dUIItem try3;
	
	/// <summary>
	/// Slot i holds the preview instance and characterIds[i] holds its purchase id; each try button
	/// reads the id of its own slot.
	/// </summary>
	private PlayerController[] currentSlots = new PlayerController[3];
	private string[] characterIds = new string[3];
	
	public void SetUp () {
		
		// Earlier previews are destroyed so that repeated SetUp calls don't pile up clones.
		for(int i=0;i<currentSlots.Length;i++)
		{
			if(currentSlots[i] != null)
			{
				Destroy(currentSlots[i].gameObject);
				currentSlots[i] = null;
			}
		}
		
		//get the people not bought
		List<PlayerController> remaining = new List<PlayerController>();
		List<string> remainingIds = new List<string>();
		
		//spawn monsters
		PlayerController[] monsters = gameRoot.GetCharacterPrefabs();
		
		// Starting at 1 leaves the first prefab out of the draw, even when it is locked.
		for(int i=1;i<monsters.Length;i++)
		{
			if(	!SaveData.CharacterUnlocked(monsters[i].purchaseReferenceName))
			{
				remaining.Add(monsters[i]);
				remainingIds.Add(monsters[i].purchaseReferenceName);
			}
		}
		
		//find 3
		for(int i=0;i<3;i++)
		{
			//get a random
			int rand = Random.Range(0, remaining.Count);
			
			//spawn
			PlayerController monster = Instantiate(remaining[rand]);
			// Removing index rand from both lists keeps them aligned. With five locked characters,
			// a draw of 2 takes that entry from each list, and the next draw is from 0 to 3.
			remaining.RemoveAt(rand);
			
			currentSlots[i] = monster;
			characterIds[i] = remainingIds[rand];
			remainingIds.RemoveAt(rand);
			
			//get change the shader
			monster.material.shader = Shader.Find("TorriRo/Mobile/DiffuseTint");
			
			//position in left
			monster.transform.parent = viewCamera.transform;
			// x = (i-1)*3 puts the three slots at -3, 0 and 3, seven units in front of the camera,
			// scaled down to a tenth.
			monster.transform.localPosition = new Vector3((i-1)*3,0,7);
			monster.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
			
			monster.transform.Rotate(17,180,0);
			
			// The layer is applied to every child too, so the whole model is drawn by the same
			// camera.
			SetLayerRecursively(monster.gameObject, GameLayers.CHARACTER_SELECT_LAYER);
			
		}
	}
	
	void SetLayerRecursively (GameObject obj, int newLayer)
	{
	    obj.layer = newLayer;
	    
	    foreach(Transform child in obj.transform)
	    {
	        SetLayerRecursively(child.gameObject, newLayer);
	    }
	}
	
	// Use this for initialization
	void Start () {		
		try1.OnClick += Try1_OnClick;
		try2.OnClick += Try2_OnClick;
		try3.OnClick += Try3_OnClick;
	}
	
	void Try1_OnClick ()
	{
		// Sets three trials for this slot's character and restarts from the title; opening the
		// character select screen sets InTrial back to false.
		GameData.InTrial = true;
		GameData.TrialCount = 3;
		GameData.TrialCharacter = characterIds[0];
		
		MenuManager.Instance.RestartGame();
	}
	void Try2_OnClick ()
	{
		GameData.InTrial = true;
		GameData.TrialCount = 3;
		GameData.TrialCharacter = characterIds[1];
		
		MenuManager.Instance.RestartGame();
	}
	void Try3_OnClick ()
	{
		GameData.InTrial = true;
		GameData.TrialCount = 3;
		GameData.TrialCharacter = characterIds[2];
		
		MenuManager.Instance.RestartGame();
	}
}
