/*
 * Draws health as a row of hearts, two points per heart and one per half.
 */
using UnityEngine;

public class HeartHolder : MonoBehaviour {
	public Heart[] hearts; 
	public GameObject heartFlash;
	/// <summary>
	/// Example: amount 3 and max 6 become 1.5 and 3, so hearts 0 to 2 show. Heart 0 is full, heart
	/// 1 has a red left half and a white right half (2 &gt; 1.5), heart 2 is white, and later
	/// hearts are hidden.
	/// </summary>
	public void SetHearts(float amount, float max){
		amount /= 2;
		max /= 2;
		for(int i=0;i<hearts.Length;i++){
			if(i+1 > max){
				hearts[i].gameObject.SetActive(false);
			}else{
				hearts[i].gameObject.SetActive(true);
				hearts[i].left.SetSprite("heart-red");
				hearts[i].right.SetSprite("heart-red");
				
				if(i + 0.5f > amount){
					hearts[i].left.SetSprite("heart-white");
				}
				if(i + 1 > amount){
					hearts[i].right.SetSprite("heart-white");
				}
			}
				
		}
		// The flash shows only when one health point or less but more than zero remains.
		heartFlash.SetActive(amount <= 0.5f && amount > 0);
	}
}
