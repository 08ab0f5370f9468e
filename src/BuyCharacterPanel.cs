/*
 * Shows one character offered for purchase, with its name, up to three description lines and store
 * price, and requests the purchase when buy is tapped. During a trial it shows
 * GameData.TrialCharacter. Otherwise it picks a random character that is still locked. Each SetUp
 * destroys the previous preview model and writes its pick back into GameData.TrialCharacter.
 * Update rotates the model SetUp created, so SetUp has to run before the panel's first Update.
 */
using UnityEngine;

public class BuyCharacterPanel : MonoBehaviour {
	public GameController gameRoot;
	public Camera viewCamera;
	
	public tk2dUIItem buyBtn;
	
	PlayerController currentChar;
	public tk2dTextMesh characterNameText;
	public tk2dTextMesh costText;
	
	public tk2dTextMesh line1;
	public tk2dTextMesh line2;
	public tk2dTextMesh line3;
	
	string currentCharacter;
	
	float time = 0;
	void Start(){
		buyBtn.OnClick += BuyBtn_OnClick;
	}

	void BuyBtn_OnClick ()
    {
        AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.Instance.GetInAppWithReferenceName(currentCharacter));
    }
	void OnEnable(){
		GoogleAnalytics.Instance.LogPageView("Game Over buy Character Panel");
	}
	public void SetUp(){
		if(currentChar != null){
			Destroy(currentChar.gameObject);
			currentChar = null;
		}
		
		string selectedCharacter = GameData.TrialCharacter;
		if(!GameData.InTrial){
			//get a locked character to display
			PlayerController[] characters = gameRoot.GetCharacterPrefabs();
			
			
			System.Collections.Generic.List<string> lockedChars = new System.Collections.Generic.List<string>();
			
			
			
			// Starts at index 1, so the first prefab is never offered; at least one other
			// character must still be locked for the pick below.
			for(int i=1;i<characters.Length;i++){
				if(!SaveData.CharacterUnlocked(characters[i].purchaseReferenceName)){
					lockedChars.Add(characters[i].purchaseReferenceName);
				}
			}
			// The integer Random.Range excludes its upper bound, so every entry of lockedChars can
			// be picked.
			selectedCharacter = lockedChars[Random.Range(0,lockedChars.Count)];
		}
		currentCharacter = selectedCharacter;
		GameData.TrialCharacter = selectedCharacter;
		PlayerController pc = GameObject.Instantiate(gameRoot.GetCharacterPrefabForId(selectedCharacter));
		pc.material.shader = Shader.Find("TorriRo/Mobile/DiffuseTint");
		pc.transform.parent = viewCamera.transform;
		// Places the model 5 units in front of the view camera and 1.2 below it, at a tenth of its
		// size, tilted 17 degrees and turned to face the camera.
		pc.transform.localPosition = new Vector3(0f,-1.2f,5f);
		pc.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		pc.transform.Rotate(17,180,0);
		
		SetLayerRecursively(pc.gameObject,GameLayers.CHARACTER_SELECT_LAYER);
		
		time = 0;
		currentChar = pc;
		characterNameText.text = pc.characterName;
		line1.text = string.Empty;
		line2.text = string.Empty;
		line3.text = string.Empty;
		if(pc.characterSelectLines.Length > 0){
			line1.text = pc.characterSelectLines[0];
		}
		
		if(pc.characterSelectLines.Length > 1){
			line2.text = pc.characterSelectLines[1];
		}
		
		if(pc.characterSelectLines.Length > 2){
			line3.text = pc.characterSelectLines[2];
		}
		// TrialCharacter equals currentCharacter after the assignment above, so this is the price
		// of the displayed character.
		costText.text = AVInAppUnity.Instance.GetInAppWithReferenceName(GameData.TrialCharacter).Price;
		
	}
	void Update(){
		// time grows by 2 per second, and the per-frame yaw is cos(time)/3 degrees: +0.33 at the
		// start, about -0.33 when time nears pi (about 1.6 s), so the model sways back and forth
		// instead of spinning.
		time += Time.deltaTime * 2;
		currentChar.transform.Rotate(new Vector3(0,(Mathf.Cos(time) / 3),0));
	}
	
	void SetLayerRecursively(GameObject obj, int newLayer)
	{
	    obj.layer = newLayer;

	    foreach (Transform child in obj.transform)
	    {
	        SetLayerRecursively(child.gameObject, newLayer);
	    }
	}
}
