// Stand-in for 2D Toolkit's tk2dUIItem: a touchable UI item; the host presses, releases and clicks it.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;

	// Host side: a touch reaches only items active in the hierarchy.

	public void Press()
	{
		if (gameObject.activeInHierarchy && OnDown != null)
		{
			OnDown();
		}
	}

	public void Release()
	{
		if (gameObject.activeInHierarchy && OnUp != null)
		{
			OnUp();
		}
	}

	public void Click()
	{
		if (gameObject.activeInHierarchy && OnClick != null)
		{
			OnClick();
		}
	}
}
