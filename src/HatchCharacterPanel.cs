/*
 * Runs the egg-hatch screen. MyEnable resets it to a wobbling egg, mutes game audio and starts a
 * repeating pre-hatch sound. A tap on the touch area or the hatch button calls OpenEgg once: it
 * charges 100 coins, picks a character, spawns its model on the egg, unlocks it and reveals Play
 * and Back after half a second. Play makes that character current, restarts the game and may show
 * an ad. Back returns to the game-over panel. The spawned model is kept in previousMonster, spun
 * in Update and destroyed on re-enable or disable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HatchCharacterPanel : MonoBehaviour {
	public tk2dUIItem touchArea;
	public tk2dUIItem hatchBtn;
	public tk2dUIItem playBtn;
	public tk2dUIItem backBtn;
	public Animator eggAnimator;
	private bool openedEgg = false;
	public GameObject previousMonster;
	public GameController gameRoot;
	public tk2dTextMesh tapToHatchText;
	public GameObject tryAgainTxt;
	
	public Animator eggHolder;
	
	public GameObject starburstHolder;
	public GameObject starParticles;
	
	public tk2dTextMesh line1;
	public tk2dTextMesh line2;
	public tk2dTextMesh line3;
	
	public GameObject mainGameOver;
	
	/// <summary>
	/// Hiding the panel restores game audio and destroys the displayed model.
	/// </summary>
	private void OnDisable(){
		AudioManager.Instance.UnMuteAllGameSounds();
		if (previousMonster != null)
		{
			Destroy(previousMonster);
			previousMonster = null;
		}
	}
	
	public void MyEnable(){
		
		mainGameOver.SetActive(false);
		
		line1.text = string.Empty;
		line2.text = string.Empty;
		line3.text = string.Empty;
		
		starburstHolder.SetActive(false);
		starParticles.SetActive(false);
		AudioManager.Instance.MuteAllGameSounds();
		// Turning the animator's object off and on resets it before the wobble plays.
		eggAnimator.gameObject.SetActive(false);
		eggAnimator.gameObject.SetActive(true);
		eggHolder.enabled = true;
		hatchBtn.gameObject.SetActive(true);
		openedEgg = false;
		if (previousMonster != null)
		{
			Destroy(previousMonster);
			previousMonster = null;
		}
		tapToHatchText.text = string.Empty;
		playBtn.gameObject.SetActive(false);
		backBtn.gameObject.SetActive(false);
		
		eggAnimator.Play("wobble");
		
		tryAgainTxt.SetActive(false);
		
		
		// Zero makes Update play the pre-hatch sound on the next frame, then every 1.4 seconds.
		soundTime = 0f;
		GoogleAnalytics.Instance.LogPageView("Hatch Character Panel coins");
	}
	
	
	
    private void OpenEgg(){
		// openedEgg makes repeated taps do nothing until MyEnable resets it.
		if (!openedEgg)
		{
            Hashtable ht = new Hashtable();
            ht.Add("x", 4f);
            ht.Add("y", 4f);
            ht.Add("z", 4f);
            ht.Add("time", 0.3f);
            ht.Add("isLocal", true);

            iTween.ScaleTo(starburstHolder, ht);
			eggAnimator.enabled = true;
			eggHolder.enabled = false;
			hatchBtn.gameObject.SetActive(false);
			openedEgg = true;
			SaveData.Coins -= 100;
			eggAnimator.Play("Open");
			PlayerController[] characters = gameRoot.GetCharacterPrefabs();
			// A uniform pick over all prefabs, kept if the weighted search below finds no
			// character.
			characterId = characters[UnityEngine.Random.Range(0,characters.Length)].purchaseReferenceName;
			
			
			Debug.Log(SaveData.CharactersUnlocked );
            // With fewer than 3 characters unlocked, the pick is uniform over a fixed starter
            // list, skipping starters already owned.
            if ( SaveData.CharactersUnlocked < 3 ) {
                List<string> possibleCharacters = new List<string>();
                if (!SaveData.CharacterUnlocked("smashycitylizardgreen")) {
                    possibleCharacters.Add("smashycitylizardgreen");
                }
                if (!SaveData.CharacterUnlocked("smashycitywolfblue"))
                {
					possibleCharacters.Add("smashycitywolfblue");
                }
                if (!SaveData.CharacterUnlocked("smashycityaligatorgreen"))
                {
                    possibleCharacters.Add("smashycityaligatorgreen");
                }
                if (!SaveData.CharacterUnlocked("smashycityshrimp"))
                {
                    possibleCharacters.Add("smashycityshrimp");
                }
                foreach (string s in possibleCharacters)
                {
					Debug.Log("possible = " + s);
                }
                characterId = possibleCharacters[UnityEngine.Random.Range(0,possibleCharacters.Count)];
            }else{
			//get rarity
				int totalChance = 0;
				for(int i = 0; i < characters.Length; i++){
					// A character is eligible if it is hatchable, its name does not start with
					// "unlocked", and it is either not yet owned or more than 6 are owned. Past 6,
					// duplicates can hatch.
					if (characters[i].hatchable 
							&& ! characters[i].purchaseReferenceName.StartsWith("unlocked")  
							&& (SaveData.CharactersUnlocked > 6 || ! SaveData.CharacterUnlocked( characters[i].purchaseReferenceName )))
					{
						switch(characters[i].rarity){
						case PlayerController.Rarity.COMMON:
							totalChance += 10;
							break;
						case PlayerController.Rarity.RARE:
							totalChance += 7;
							break;
						case PlayerController.Rarity.EXOTIC:
						
							totalChance += 4;
							break;
						case PlayerController.Rarity.EPIC:
							totalChance += 1;
							break;
						}
					}
				}
				
				bool found = false;
				// Picks a point in [0, totalChance). The first eligible character whose running
				// total passes that point wins.
				int random = UnityEngine.Random.Range(0,totalChance);
				int total = 0;
				// For example, with eligible COMMON, RARE and EPIC characters the total is 18. A
				// random 12 skips COMMON (10) and stops at RARE (17).
				for(int i = 0; i < characters.Length && !found; i++){
					if (characters[i].hatchable 
							&& ! characters[i].purchaseReferenceName.StartsWith("unlocked") 
							&& (SaveData.CharactersUnlocked > 6 || ! SaveData.CharacterUnlocked( characters[i].purchaseReferenceName )))
					{
						switch(characters[i].rarity){
						case PlayerController.Rarity.COMMON:
							total += 10;
							break;
						case PlayerController.Rarity.RARE:
							total += 7;
							break;
						case PlayerController.Rarity.EXOTIC:
							total += 4;
							break;
						case PlayerController.Rarity.EPIC:
							total += 1;
							break;
						}
						
						if (total > random)
						{
							found = true;
							characterId = characters[i].purchaseReferenceName;
						}
					}
				}
				
			}
			
			
			
			
			PlayerController p = Instantiate(gameRoot.GetCharacterPrefabForId(characterId));
			GameObject g = p.gameObject;
			// Applies the tint shader and the character select layer, presumably so the model renders
			// with this panel's camera setup. The model then grows from zero scale.
			p.material.shader = Shader.Find("TorriRo/Mobile/DiffuseTint");
			g.transform.parent = eggAnimator.transform;
			// The model sits above the egg, turned 180 degrees, starts at zero scale and grows to
			// 0.2 over 0.5 seconds.
			g.transform.localPosition = new Vector3(0, 0.67f, 0f);
			g.transform.localRotation = Quaternion.Euler(0, 180, 0);
			g.transform.localScale = Vector3.zero;
			SetLayerRecursively(g, GameLayers.CHARACTER_SELECT_LAYER);
			
            Hashtable ht2 = new Hashtable();
            ht2.Add("time", 0.5f);
            ht2.Add("isLocal", true);

            ht2.Add("x", 0.2);
            ht2.Add("y", 0.2);
            ht2.Add("z", 0.2);
            iTween.ScaleTo(g, ht2);

            // Ownership is checked before UnlockCharacter, so a duplicate shows the try-again text
            // and a new character gets the sound and the starburst.
            if (SaveData.CharacterUnlocked(characterId)) {
                tryAgainTxt.SetActive(true);
            } else {
                tryAgainTxt.SetActive(false);
				AudioManager.Instance.PlaySound( AudioManager.Instance.newHatchSound, true, 1f);
				starburstHolder.SetActive(true);
				starParticles.SetActive(true);
				starburstHolder.transform.localScale = Vector3.zero;
            }
			
			SaveData.UnlockCharacter(characterId);
			
			StartCoroutine(ShowPlayBtn());
			
			previousMonster = g;
			
			tapToHatchText.text = p.characterName;
			
			StartCoroutine(SetLines(p));
		}
	}
	
	private IEnumerator SetLines(PlayerController pc)
	{
		yield return new WaitForSeconds(0.5f);
		// Up to three lines are filled, each only if present; lines with no entry stay empty from
		// MyEnable.
		if (pc.characterSelectLines.Length>0)
		{
			line1.text = pc.characterSelectLines[0];
		}
		
		if (pc.characterSelectLines.Length>1)
		{
			line2.text = pc.characterSelectLines[1];
		}
		
		if (pc.characterSelectLines.Length>2)
		{
			line3.text = pc.characterSelectLines[2];
		}
	}
	
	private float soundTime = 0f;
	
	private void Update(){
		if (previousMonster != null)
		{
			// Spins the shown model at 90 degrees per second.
			previousMonster.transform.Rotate(new Vector3(0f, Time.deltaTime * 90f, 0f));
		}
		
		if (!openedEgg){
			soundTime -= Time.deltaTime;
			if (soundTime <= 0f)
			{
				soundTime = 1.4f;
				AudioManager.Instance.PlaySound( AudioManager.Instance.beforeHatchSound, true, 1f);
				
			}
		}
		
		starburstHolder.transform.Rotate(0,0, -Time.deltaTime * 90f);
	}
	private string characterId;
    public GameObject houseAd;

    /// <summary>
    /// Recursion applies the layer to every descendant, not just the root.
    /// </summary>
    private void SetLayerRecursively( GameObject obj, int newLayer ) {
        obj.layer = newLayer;
        
        foreach ( Transform child in obj.transform ) {
            SetLayerRecursively(child.gameObject,newLayer);
        }
    } 
	
   private IEnumerator ShowPlayBtn(){
		yield return new WaitForSeconds(0.5f);
		playBtn.gameObject.SetActive(true);
		backBtn.gameObject.SetActive(true);
    }
	
	// Use this for initialization
	void Start () {
		playBtn.OnClick += PlayBtn_OnClick;
		touchArea.OnClick += TouchArea_OnClick;
		hatchBtn.OnClick += TouchArea_OnClick;
		backBtn.OnClick += BackBtn_OnClick;
	}

    private void BackBtn_OnClick() {
	
        gameObject.SetActive(false);
		mainGameOver.SetActive(true);
    }

    private void TouchArea_OnClick() {
		OpenEgg();
    }

    private void PlayBtn_OnClick() {
        SaveData.CurrentCharacter = characterId;
        MenuManager.Instance.RestartGame();
		mainGameOver.SetActive(true);
        // Ads show from the third play on, on odd counts. TotalPlays 3 and 9 give (n-1)%6 == 2,
        // which shows the house ad. TotalPlays 5 gives 4, which shows an interstitial. TotalPlays
        // 4 shows nothing.
        if (SaveData.TotalPlays >= 3 && (SaveData.TotalPlays - 1) % 2 == 0)
        {
            if ((SaveData.TotalPlays - 1) % 6 == 2)
            {
                houseAd.SetActive(true);
            }
            else
            {
                AVAdMobManager.Instance.ShowAbMobIntersitial();
            }
        }
    }
	
}
