/*
 * On enable, the collider is turned on, the backdrop is made opaque and the text slides in from
 * the right over half a second. The backdrop then fades over about a third of a second and the
 * collider turns off. RemoveText slides the text off to the left and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {
	
	public tk2dTextMesh text;
	public tk2dSprite back;
	
	public BoxCollider boxCollider;
	
	private void OnEnable(){
		boxCollider.enabled = true;
		Color c = back.color;
		c.a = 1f;
		back.color = c;
		
		c = text.color;
		c.a = 1f;
		text.color = c;
		
		text.transform.localPosition = new Vector3(10f, -1.7f, 0);
		StartCoroutine(MoveText());
	}
	
	private IEnumerator MoveText(){
		float time = 0f;
		while(time < 1f)
		{
			time += Time.deltaTime * 2f;
			text.transform.localPosition = Vector3.Lerp(new Vector3(10f, -1.7f, 0), new Vector3(0, -1.7f, 0), time);
			
			yield return new WaitForEndOfFrame();
		}
		
		Color c = back.color;
		time = 0f;
		while(time < 1f)
		{
			time += Time.deltaTime * 3f;
			c.a = 1f-time;
			back.color = c;
			
			yield return new WaitForEndOfFrame();
		}
		
		boxCollider.enabled = false;
		
	}
	
	public void RemoveText(){
		StartCoroutine(HideText());
	}
	
	private IEnumerator HideText(){
		float time = 0f;
		while(time < 1f)
		{
			time += Time.deltaTime * 2f;
			text.transform.localPosition = Vector3.Lerp(new Vector3(0f, -1.7f, 0), new Vector3(-10, -1.7f, 0), time);
			
			yield return new WaitForEndOfFrame();
		}
		gameObject.SetActive(false);
	}
}
