// Stand-in for 2D Toolkit's tk2dClippedSprite: a sprite showing only its ClipRect (0..1 of the sprite).
using UnityEngine;

public class tk2dClippedSprite : MonoBehaviour
{
	private Rect m_ClipRect = new Rect(0f, 0f, 1f, 1f);

	public Rect ClipRect
	{
		get { return m_ClipRect; }
		set { m_ClipRect = value; }
	}
}
