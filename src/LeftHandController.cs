/*
 * Each time it is enabled, shows the left-hand items and hides the right-hand ones when
 * SaveData.LeftHand is set, and does the reverse otherwise; the setting is read only on enable.
 */
using UnityEngine;

public class LeftHandController : MonoBehaviour {

	public GameObject[] leftItems;
	public GameObject[] rightItems;
	
	void OnEnable(){
		for(int i=0;i<leftItems.Length;i++){
			leftItems[i].SetActive(SaveData.LeftHand);
		}
		for(int i=0;i<rightItems.Length;i++){
			rightItems[i].SetActive(!SaveData.LeftHand);
		}
	}
}
