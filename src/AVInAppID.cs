using System;

/// <summary>
/// One store product: its internal Name, an ID per store, the text shown to players and the price
/// label. OnBought runs when a purchase of it completes; AmountBought counts completed purchases.
/// </summary>
public class AVInAppID
{
	public string Name;
	public string AndroidID;
	public string iOSID;
	public string AmazonID;
	public string AmazonUGID;
	public string Display;
	public string Price;
	public bool isConsumable;
	public bool Managed;
	public Action OnBought;
	public int AmountBought;
}
