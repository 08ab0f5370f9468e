using UnityEngine;

/// <summary>
/// Also runs in the editor, so placement is visible while editing.
/// </summary>
[ExecuteInEditMode]
public class LeftTextAdjuster : MonoBehaviour {
	public tk2dTextMesh text;
	private MeshRenderer meshRenderer; 
	float width = 0;
	// Use this for initialization
	void Start () {
		meshRenderer = text.GetComponent<MeshRenderer>();
		width = GetComponent<MeshRenderer>().bounds.size.x;
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps this object left of the centred text with a 0.1 gap, reading the text bounds every
		// frame.
		transform.localPosition = new Vector3(-meshRenderer.bounds.size.x / 2 - width / 2 - 0.1f, transform.localPosition.y, transform.localPosition.z);
	}
}
