// Stand-in for the in-app billing plugin: the catalogue is AVAppConstants.InAppPurchases, and no store answers, so nothing is ever paid.
using System;

public class AVInAppUnity
{
	private static AVInAppUnity m_Instance;

	public static AVInAppUnity Instance
	{
		get { return m_Instance ?? (m_Instance = new AVInAppUnity()); }
	}

	/// <summary>
	/// The catalogue entry with this Name, or null.
	/// </summary>
	public AVInAppID GetInAppWithReferenceName(string name)
	{
		foreach (AVInAppID item in AVAppConstants.InAppPurchases)
		{
			if (item.Name == name)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// No store to ask: the prices stay as the catalogue has them.
	/// </summary>
	public void RequestPurchasePrices()
	{
		Console.WriteLine("[store] prices requested: no store, catalogue prices kept");
	}

	public void RequestPurchase(AVInAppID item)
	{
		Console.WriteLine("[store] purchase of " + (item == null ? "an unknown item" : item.Name)
			+ " requested: no store, no purchase was made");
	}

	public void RestorePurchases()
	{
		Console.WriteLine("[store] restore purchases: no store, nothing restored");
	}

	/// <summary>
	/// Tests only: completes a purchase as the store would, counting it and calling OnBought.
	/// </summary>
	public void CompletePurchase(AVInAppID item)
	{
		item.AmountBought++;
		Console.WriteLine("[store] purchase completed: " + item.Name);
		if (item.OnBought != null)
		{
			item.OnBought();
		}
	}
}
