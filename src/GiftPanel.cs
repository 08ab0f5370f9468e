/*
 * Runs the gift screen. AnimateAmount hides the main game-over view, mutes game sounds and rolls a
 * coin amount. A tap on touchArea opens the box and credits the coins, and the resume button
 * restores the view.
 */
using UnityEngine;
using System.Collections;

public class GiftPanel : MonoBehaviour
{
	public GameObject mainGameOver;

	public tk2dTextMesh text;
	public tk2dUIItem touchArea;
	public GiftBox giftBox;

	public tk2dUIItem resumeBtn;

	private int prevAmount;

	/// <summary>
	/// The Nth gift uses entry N-1, and gifts from the 8th on use the last pair. Random.Range
	/// excludes the upper bound, so the first gift pays 100 to 119 and the third always pays 89.
	/// </summary>
	private int[] lowerAmounts = new int[] {100, 100, 89, 50, 90, 50, 80, 70};
	private int[] upperAmounts = new int[] {120, 120, 90, 70, 110, 70, 100, 120};

	private void Start()
	{
		touchArea.OnClick += TouchArea_OnClick;
		resumeBtn.OnClick += ResumeBtn_OnClick;
	}

	private void TouchArea_OnClick()
	{
		// opened stops a second tap from crediting the same gift twice; AnimateAmount clears it
		// for the next gift.
		if (!opened)
		{
			opened = true;
			giftBox.Open(prevAmount);
			StartCoroutine(ShowContinue());

			SaveData.Coins += prevAmount;
			SaveData.SaveCoins();
			AudioManager.Instance.PlaySound(AudioManager.Instance.openGiftSound, true, 1f);
			AudioManager.Instance.PlaySound(AudioManager.Instance.openGiftCoinSound, true, 1f);
		}
	}

	private void ResumeBtn_OnClick()
	{
		AudioManager.Instance.UnMuteAllGameSounds();
		gameObject.SetActive(false);
		mainGameOver.SetActive(true);
	}

	private bool opened = false;

	public int AnimateAmount()
	{
		AudioManager.Instance.MuteAllGameSounds();
		opened = false;

		mainGameOver.SetActive(false);
		text.gameObject.SetActive(false);
		resumeBtn.gameObject.SetActive(false);

		giftBox.ResetStuff();

		SaveData.GiftCount++;

		int outLower, outUpper;

		if (SaveData.GiftCount >= lowerAmounts.Length)
		{
			outLower = lowerAmounts[lowerAmounts.Length - 1];
			outUpper = upperAmounts[lowerAmounts.Length - 1];
		}
		else
		{
			outLower = lowerAmounts[SaveData.GiftCount - 1];
			outUpper = upperAmounts[SaveData.GiftCount - 1];
		}

		var amount = Random.Range(outLower, outUpper);
		text.text = "You Earned " + amount + " Coins";

		prevAmount = amount;

		GoogleAnalytics.Instance.LogPageView("Gift Screen");

		return amount;
	}

	private IEnumerator ShowContinue()
	{
		// The text and resume button appear 0.5 s after the box opens.
		yield return new WaitForSeconds(0.5f);
		text.gameObject.SetActive(true);
		resumeBtn.gameObject.SetActive(true);
	}
}
