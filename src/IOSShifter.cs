using UnityEngine;

/// <summary>
/// The disableOnIOS objects are never touched here.
/// </summary>
public class IOSShifter : MonoBehaviour {
	
	public GameObject[] disableOnIOS;
	
	// Use this for initialization
	void Start () {
	}
}
