// Stand-in for 2D Toolkit's tk2dSprite: keeps the name of the sprite shown and its colour.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	private string m_CurrentSprite = string.Empty;
	private Color m_Color = Color.white;

	public string CurrentSprite
	{
		get { return m_CurrentSprite; }
	}

	public Color color
	{
		get { return m_Color; }
		set { m_Color = value; }
	}

	public void SetSprite(string spriteName)
	{
		m_CurrentSprite = spriteName;
	}
}
