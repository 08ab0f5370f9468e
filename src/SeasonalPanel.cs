using UnityEngine;

/// <summary>
/// Seasonal offer opened from the start screen, which hides the loading screen while it shows.
/// </summary>
public class SeasonalPanel : MonoBehaviour {

	public string iapID;
	public tk2dUIItem buyBtn;
	public tk2dUIItem closeBtn;
	
	void Start(){
		buyBtn.OnClick += BuyBtn_OnClick;
		closeBtn.OnClick += CloseBtn_OnClick;
	}
	
	void BuyBtn_OnClick(){
		AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.Instance.GetInAppWithReferenceName(iapID));
	}
	
	void CloseBtn_OnClick(){
		gameObject.SetActive(false);
		MenuManager.Instance.loadingScreen.gameObject.SetActive(true);
	}
}
