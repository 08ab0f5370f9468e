/*
 * Shows one character prefab at a time as a live clone parented to viewCamera, chosen by index
 * into GameController.GetCharacterPrefabs. MyEnable sets index from SaveData.CurrentCharacter, the
 * arrow buttons step it with wraparound, and each change goes through ShowCharacter, which
 * destroys the old clone before making the next, so at most one preview exists. Select either
 * saves the character and returns to the title or, when it is locked, asks the store to buy its
 * catalogue entry.
 */
using UnityEngine;

/// <summary>
/// Browses every character prefab with a spinning preview; an unlocked one is picked, a locked one
/// is offered from the store.
/// </summary>
public class CharacterSelectScreen : Menu {

	public GameController gameController;
	public Camera viewCamera;
	
	public tk2dUIItem nextBtn;
	public tk2dUIItem prevBtn;
	public tk2dUIItem selectBtn;
	public tk2dUIItem backBtn;
	
	public tk2dTextMesh characterNameText;
	public tk2dTextMesh costText;
	
	public tk2dTextMesh line1;
	public tk2dTextMesh line2;
	public tk2dTextMesh line3;
	
	public GameObject lockedIcon;
	
	private int index = 0;
	private PlayerController currentChar;
	private float time = 0;
	
	// Called once by MenuManager.Start, before the screen is switched off.
	public override void MyStart(){
		nextBtn.OnClick += NextBtn_OnClick;
		prevBtn.OnClick += PrevBtn_OnClick;
		selectBtn.OnClick += SelectBtn_OnClick;
		backBtn.OnClick += BackBtn_OnClick;
	}
	
	// Opens on the current character.
	public override void MyEnable(){
		GoogleAnalytics.Instance.LogPageView("Character Select Screen");
		
		PlayerController[] characters = gameController.GetCharacterPrefabs();
		// Falls back to the first prefab when no name matches; the loop does not stop early, so
		// with duplicate names the last match wins.
		index = 0;
		for(int i=0;i<characters.Length;i++){
			if(characters[i].purchaseReferenceName == SaveData.CurrentCharacter){
				index = i;
			}
		}
		ShowCharacter();
	}
	
	public override void MyUpdate(){
		if(currentChar != null){
			// The turn per frame is cos(time)/3 degrees, so the clone sways: about 0.33 degrees
			// per frame at first, zero once time reaches π/2 after about 0.8 s, then back the
			// other way.
			time += Time.deltaTime * 2;
			currentChar.transform.Rotate(new Vector3(0,(Mathf.Cos(time) / 3),0));
		}
	}
	
	// The preview does not outlive the screen.
	void OnDisable(){
		RemovePreview();
	}
	
	void RemovePreview(){
		if(currentChar != null){
			Destroy(currentChar.gameObject);
			currentChar = null;
		}
	}
	
	void ShowCharacter(){
		RemovePreview();
		
		PlayerController pc = GameObject.Instantiate(gameController.GetCharacterPrefabs()[index]);
		pc.material.shader = Shader.Find("TorriRo/Mobile/DiffuseTint");
		pc.transform.parent = viewCamera.transform;
		pc.transform.localPosition = new Vector3(0f,-1.2f,5f);
		pc.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		pc.transform.Rotate(17,180,0);
		// Layer is not inherited by children, so every child is set too.
		SetLayerRecursively(pc.gameObject,GameLayers.CHARACTER_SELECT_LAYER);
		
		time = 0;
		currentChar = pc;
		
		characterNameText.text = pc.characterName;
		// Missing lines become empty so text from the previous character is not left behind.
		line1.text = pc.characterSelectLines.Length > 0 ? pc.characterSelectLines[0] : string.Empty;
		line2.text = pc.characterSelectLines.Length > 1 ? pc.characterSelectLines[1] : string.Empty;
		line3.text = pc.characterSelectLines.Length > 2 ? pc.characterSelectLines[2] : string.Empty;
		
		bool unlocked = SaveData.CharacterUnlocked(pc.purchaseReferenceName);
		lockedIcon.SetActive(!unlocked);
		if(unlocked){
			costText.text = "Play";
		}else{
			AVInAppID iap = AVInAppUnity.Instance.GetInAppWithReferenceName(pc.purchaseReferenceName);
			costText.text = iap != null ? iap.Price : string.Empty;
		}
	}
	
	void NextBtn_OnClick(){
		index = (index + 1) % gameController.GetCharacterPrefabs().Length;
		ShowCharacter();
	}
	
	void PrevBtn_OnClick(){
		int count = gameController.GetCharacterPrefabs().Length;
		// Adding count first keeps the value non-negative: with 5 characters, index 0 gives
		// (0+5-1)%5 = 4, where C# would give -1 for (0-1)%5.
		index = (index + count - 1) % count;
		ShowCharacter();
	}
	
	void SelectBtn_OnClick(){
		string id = gameController.GetCharacterPrefabs()[index].purchaseReferenceName;
		if(SaveData.CharacterUnlocked(id)){
			SaveData.CurrentCharacter = id;
			// ReturnToTitle swaps the title's monster for the new current one.
			MenuManager.Instance.ReturnToTitle();
		}else{
			AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.Instance.GetInAppWithReferenceName(id));
		}
	}
	
	void BackBtn_OnClick(){
		MenuManager.Instance.ReturnToTitle();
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
