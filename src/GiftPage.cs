/*
 * Slides a gift popup in on start and, on claim, adds a random coin reward to the saved total,
 * shows it, slides the popup out and clears the won flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftPage : MonoBehaviour {
	public static bool GiftPageIsShowing;
	public Text giftText;

	int randomCoins;

	void Start () {
		OpenPopUp ();
	}

	public void GiveRandomGift()
	{
		// The integer Range excludes its top, so 10 to 39 times 5 gives 50 to 195 coins.
		randomCoins = Random.Range (10,40);
		PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney")+5*randomCoins);
		giftText.text = "Congratulations! \n You Earned \n" + 5*randomCoins + " Free Coins \n (keep playing to earn free coins \n every 10 minutes)";
	}

	public void ClaimReward()
	{
		GiveRandomGift ();
		ClosePopUp ();

		LevelComplete._instance.totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString();

		FreeGiftTimer.FreeGiftWon = false;
	}

	// method to open and close pop up
	public void OpenPopUp()
	{
		// The slide-in and the slide-out use the local y.
		iTween.MoveTo (gameObject,iTween.Hash ("y",0,"time",0.8f,"delay",0,"easetype",iTween.EaseType.easeOutExpo,"islocal",true));
	}
	
	public void ClosePopUp()
	{
		iTween.MoveTo (gameObject,iTween.Hash ("y",700,"time",0.8f,"delay",0,"easetype",iTween.EaseType.easeOutExpo,"islocal",true));
	}
}
