/*
 * Switches the shared game materials between a snow shader and a plain tint shader, and turns the
 * snow particle object on or off with them. Instance is assigned in Start, so it stays null for
 * anything that reads it before this component starts.
 */
using UnityEngine;

public class MaterialManager : MonoBehaviour {
	private static MaterialManager m_Instance;
	
	public GameObject snowParticleManager;
	public Texture2D snowTexture; 
	public Material[] gameMaterials;
	
	public static MaterialManager Instance{
		get{
			return m_Instance;
		}
	}
	// Use this for initialization
	void Start () {
		m_Instance = this;
	}
	
	/// <summary>
	/// Each material gets the snow shader by name, the snow texture and a blend alpha of 0.8; since
	/// these are Material assets, every renderer sharing them changes.
	/// </summary>
	public void EnableSnow(){
		for(int i=0;i<gameMaterials.Length;i++){
			gameMaterials[i].shader = Shader.Find("TorriRo/Mobile/DiffuseSnow");
			gameMaterials[i].SetTexture("_SnowTexture",snowTexture);
			gameMaterials[i].SetFloat("_BlendAlpha",0.8f);
		}
		snowParticleManager.SetActive(true);
	}

	/// <summary>
	/// Only the shader is swapped back; the snow texture and blend value stay set on the materials.
	/// </summary>
	public void DisableSnow(){
		for(int i=0;i<gameMaterials.Length;i++){
			gameMaterials[i].shader = Shader.Find("TorriRo/Mobile/DiffuseTint");
		}
		snowParticleManager.SetActive(false);
	}
}
