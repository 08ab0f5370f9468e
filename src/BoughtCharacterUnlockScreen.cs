/*
 * Shows an egg for a character chosen beforehand and, on a tap, hatches it to reveal and unlock
 * that character. SetCharacter must be called before the tap, because OpenEgg looks the id up
 * through gameRoot. MyEnable resets the texts, starburst, egg animation and opened flag each time
 * the menu appears. The first tap on touchArea spawns the model inside the egg, grows it and the
 * starburst from zero scale, saves it as unlocked and current, and starts coroutines that show the
 * play button and up to three description lines after half a second. Update spins the model and
 * starburst and repeats a pre-hatch sound until the egg opens.
 */
using UnityEngine;
using System.Collections;

public class BoughtCharacterUnlockScreen : Menu {
	public tk2dUIItem touchArea;
	
	public tk2dUIItem playBtn;
	
	public Animator eggAnimator;
	
	public GameObject previousMonster;
	
	public GameController gameRoot;
	
	public tk2dTextMesh tapToHatchText;
	
	public Animator eggHolder;
	
	private string currentCharacter;
	
	private bool openedEgg = false;
	
	public GameObject starburstHolder;
	
	public tk2dTextMesh line1;
	public tk2dTextMesh line2;
	public tk2dTextMesh line3;
	
	float soundTime;
	
	/// <summary>
	/// Leaving the menu restores the game audio muted in MyEnable and destroys the hatched model.
	/// </summary>
	void OnDisable(){
		AudioManager.Instance.UnMuteAllGameSounds();
		if(previousMonster != null){
			Destroy(previousMonster);
			previousMonster = null;
		}
	}
	
	public void SetCharacter (string id){
		currentCharacter = id;
	}
	public override void MyEnable (){
		GoogleAnalytics.Instance.LogPageView ("Bought Character Unlock Screen");
		line1.text = string.Empty;
		line2.text = string.Empty;
		line3.text = string.Empty;
		
		starburstHolder.SetActive(false);
		openedEgg = false;
		AudioManager.Instance.MuteAllGameSounds();
		// Turning the egg object off and on again resets its Animator, so a repeat visit starts
		// from the closed egg.
		eggAnimator.gameObject.SetActive(false);
		eggAnimator.gameObject.SetActive(true);
		eggHolder.enabled = true;
		if(previousMonster != null){
			Destroy(previousMonster);
			previousMonster = null;
		}
		tapToHatchText.text = "Tap To hatch";
		playBtn.gameObject.SetActive(false);
	}
	void OpenEgg(){
		// Only the first tap acts; later taps do nothing until MyEnable clears openedEgg.
		if(!openedEgg){
			
			starburstHolder.SetActive(true);
			
			//tween starburstHolder
			starburstHolder.transform.localScale = Vector3.zero;
			Hashtable ht = new Hashtable();
			ht.Add("x",1.3f);
			ht.Add("y",1.3f);
			ht.Add("z",1.3f);
			ht.Add("time",0.3f);
			ht.Add("isLocal",true);
			
			iTween.ScaleTo(starburstHolder,ht);
			
			openedEgg = true;
			eggAnimator.enabled = true;
			// Stopping eggHolder's Animator and zeroing its local position and rotation leaves the
			// opened egg at rest at its holder's origin.
			eggHolder.enabled = false;
			
			eggHolder.transform.localPosition = Vector3.zero;
			eggHolder.transform.localRotation = Quaternion.identity;
			
			
			eggAnimator.Play("Open");
			
			// GetCharacterPrefabForId returns null when no prefab has this purchaseReferenceName,
			// so currentCharacter must match one.
			PlayerController player = GameObject.Instantiate(gameRoot.GetCharacterPrefabForId(currentCharacter));
			
			GameObject go = player.gameObject;
			
			player.material.shader = Shader.Find("TorriRo/Mobile/DiffuseTint");
			
			go.transform.parent = eggAnimator.transform;
			go.transform.localPosition = new Vector3(0,0.67f,0);
			go.transform.localRotation = Quaternion.Euler(0,180,0);
			// Starting at zero scale and tweening to 0.2 over 0.5 seconds makes the model grow out
			// of the egg.
			go.transform.localScale = Vector3.zero;
			
			// Moves the model onto the character select layer, so only the menu camera renders
			// it.
			SetLayerRecursively(go,GameLayers.CHARACTER_SELECT_LAYER);
			
			Hashtable ht2 = new Hashtable();
			ht2.Add("time",0.5f);
			ht2.Add("isLocal",true);
			ht2.Add("x",0.2);
			ht2.Add("y",0.2);
			ht2.Add("z",0.2);
			
			iTween.ScaleTo(go,ht2);
			
			// The prefab was found by purchaseReferenceName, so this unlocks the same id that is
			// stored as the current character.
			SaveData.UnlockCharacter(player.purchaseReferenceName);
			SaveData.CurrentCharacter = currentCharacter;
			
			StartCoroutine(ShowPlayBtn());
			
			// Kept so Update can spin it and MyEnable or OnDisable can destroy it.
			previousMonster = go;
			
			tapToHatchText.text = player.characterName;
			//make sound
			soundTime = 0;
			AudioManager.Instance.PlaySound(AudioManager.Instance.newHatchSound,true,1f);
			StartCoroutine(SetLines(player));
		}
	}
	/// <summary>
	/// Waits 0.5 seconds, then fills only as many lines as the character has; with two lines, line3
	/// keeps the empty text set in MyEnable.
	/// </summary>
	private IEnumerator SetLines(PlayerController pc){
		yield return new WaitForSeconds(0.5f);
		if(pc.characterSelectLines.Length > 0){
			line1.text = pc.characterSelectLines[0];
		}
		
		if(pc.characterSelectLines.Length > 1){
			line2.text = pc.characterSelectLines[1];
		}
		
		if(pc.characterSelectLines.Length > 2){
			line3.text = pc.characterSelectLines[2];
		}
	}
	void Update(){
		if(previousMonster != null){
			// Turns the model 90 degrees per second about its vertical axis.
			previousMonster.transform.Rotate(new Vector3(0,Time.deltaTime * 90,0));
		}
		
		if(!openedEgg){
			// Counts down, and each time it reaches zero plays the sound and restarts at 1.4
			// seconds.
			soundTime -= Time.deltaTime;
			if(soundTime <= 0){
				soundTime = 1.4f;
				AudioManager.Instance.PlaySound(AudioManager.Instance.beforeHatchSound,true,1f);
			}
		}
		
		// Spins at -90 degrees per second about z, even while the starburst is hidden.
		starburstHolder.transform.Rotate(0,0,-Time.deltaTime * 90);
	}
	
	/// <summary>
	/// Sets the layer on obj and on every descendant, depth first.
	/// </summary>
	void SetLayerRecursively(GameObject obj, int newLayer)
	{
	    obj.layer = newLayer;

	    foreach (Transform child in obj.transform)
	    {
	        SetLayerRecursively(child.gameObject, newLayer);
	    }
	}
	
	IEnumerator ShowPlayBtn(){
		yield return new WaitForSeconds(0.5f);
		playBtn.gameObject.SetActive(true);
	}
	
	void Start(){
		// Handlers are added once in Start and never removed.
		playBtn.OnClick += PlayBtn_OnClick;
		touchArea.OnClick += TouchArea_OnClick;
	}
	void TouchArea_OnClick ()
	{
		OpenEgg();
	}
	void PlayBtn_OnClick ()
	{
		MenuManager.Instance.RestartGame();
	}
}
