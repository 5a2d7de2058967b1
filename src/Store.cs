/*
 * Runs a two-page store screen. Start shows the first item set and loads the coin balance and
 * price labels from PlayerPrefs. The arrow handlers swap pages, and StoreActions starts a Google
 * Play purchase. ShowVideo1 plays a rewarded Unity Ads video that adds coins to the stored
 * "totalMoney" balance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms.GameCenter;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class Store : MonoBehaviour {

	public Text[] BuyPrices;
	public Text totalMoneyTxt;

	public GameObject set1;
	public GameObject set2;
	public GameObject prevBtn;
	public GameObject nextBtn;

	// Use this for initialization
	void Start () {
		set1.SetActive(true);
		set2.SetActive(false);
		nextBtn.SetActive(true);
		prevBtn.SetActive(false);

		totalMoneyTxt.text = PlayerPrefs.GetInt("totalMoney").ToString();

		for(int i=0;i<BuyPrices.Length;i++)
		{
			// Each label shows the string saved under its SKU, or "BUY" if none is saved; label i
			// pairs with allSkus[i], so BuyPrices must not be longer than allSkus.
			BuyPrices[i].text = PlayerPrefs.GetString(InAppPurchaseManager.allSkus[i],"BUY");
		}
	}

	public void OnNextButton()
	{
		set1.SetActive(false);
		set2.SetActive(true);
		nextBtn.SetActive(false);
		prevBtn.SetActive(true);
	}

	public void OnPrevButton()
	{
		set1.SetActive(true);
		set2.SetActive(false);
		nextBtn.SetActive(true);
		prevBtn.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	}


	/// <summary>
	/// Names "buy1" to "buy7" map to allSkus[0] to allSkus[6]; any other name starts no purchase.
	/// </summary>
	public void StoreActions(string buttonName){

		if(buttonName == "buy1")
		{
			print ("buy1");
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[0]);
		}
		if(buttonName == "buy2")
		{
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[1]);
		}
		if(buttonName == "buy3")
		{
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[2]);
		}
		if(buttonName == "buy4")
		{
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[3]);
		}
		if(buttonName == "buy5")
		{
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[4]);
		}
		if(buttonName == "buy6")
		{
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[5]);
		}
		if(buttonName == "buy7")
		{
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[6]);
		}
	}

	public void ShowVideo1(){
		if (Advertisement.IsReady("rewardedVideo"))
		{
			print("123");
			var options = new ShowOptions
			{
				resultCallback = result =>
				{
					Debug.Log("UnityAdsss=" + (result.ToString()));
					
					// Only a finished view pays: a balance of 250 becomes 350, and the label is
					// then refreshed from the stored value.
					if(result.ToString()=="Finished")
					{
						PlayerPrefs.SetInt("totalMoney",PlayerPrefs.GetInt("totalMoney")+100);
						totalMoneyTxt.text = PlayerPrefs.GetInt("totalMoney").ToString();
						gameConfigs.mee.jarToast("Successfully you earned 100 coins");
					}
				}
			};
			Advertisement.Show("rewardedVideo", options);
		} 
		else
			gameConfigs.mee.jarToast("Video is getting ready..");
	}
}
