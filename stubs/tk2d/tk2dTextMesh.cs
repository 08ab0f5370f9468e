// Stand-in for 2D Toolkit's tk2dTextMesh: text and colour; its MeshRenderer's bounds are one unit wide a character.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	private string m_Text = string.Empty;
	private Color m_Color = Color.white;
	private MeshRenderer meshRenderer;

	public string text
	{
		get { return m_Text; }
		set
		{
			m_Text = value == null ? string.Empty : value;
			UpdateBounds();
		}
	}

	public Color color
	{
		get { return m_Color; }
		set { m_Color = value; }
	}

	void Awake()
	{
		UpdateBounds();
	}

	// Text can be set before Awake (on an inactive object), so the renderer is found on demand.
	private void UpdateBounds()
	{
		if (meshRenderer == null)
		{
			meshRenderer = GetComponent<MeshRenderer>();
			if (meshRenderer == null)
			{
				meshRenderer = gameObject.AddComponent<MeshRenderer>();
			}
		}
		Bounds b = meshRenderer.bounds;
		meshRenderer.bounds = new Bounds(b.center, new Vector3(m_Text.Length, 1f, 0f));
	}
}
