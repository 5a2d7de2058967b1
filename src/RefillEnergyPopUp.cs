/*
 * Popup for refilling the energy count stored in PlayerPrefs under NoOfEnergies, which has a cap
 * of 10. When enabled, it shows either the buy controls or an energy-full panel. A finished
 * rewarded Unity Ads video adds one energy. Paying 1000 totalMoney sets the energy to 10 and
 * updates the money text of whichever scene is loaded. refillPopUpIsShowing tracks whether the
 * popup is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class RefillEnergyPopUp : MonoBehaviour {

	public GameObject BuyEnergyStuff,EnergyFilledStuff;
	public static bool refillPopUpIsShowing;

	
	public static RefillEnergyPopUp _instance;
 void Start () {
  _instance = this;
 // If the object started active, OnEnable has already set the flag to true, so closing it here
 // resets the flag to false.
 ClosePopUp();
	}
	
	void OnEnable()
	{
		refillPopUpIsShowing = true;
	if (PlayerPrefs.GetInt("NoOfEnergies")<10)
	{
		BuyEnergyStuff.SetActive (true);
		EnergyFilledStuff.SetActive (false);
	}
	else
	{
		BuyEnergyStuff.SetActive (false);
		EnergyFilledStuff.SetActive (true);
	}
	}

	public void ClosePopUp () {
		gameObject.SetActive (false);
	refillPopUpIsShowing = false;
	}
	
	public void WatchVideoToFillEnergy()
	{
		if (Advertisement.IsReady ("rewardedVideo")) {
			// The callback runs after the ad ends. Only a Finished result grants energy, so
			// skipped or failed views give nothing, and this path does not enforce the cap of 10.
			var options = new ShowOptions { resultCallback = result => {
					Debug.Log ("UnityAdsss=" + result.ToString ());
					if (result.ToString () == "Finished")
					{
						
						PlayerPrefs.SetInt("NoOfEnergies",PlayerPrefs.GetInt("NoOfEnergies")+1);
						gameConfigs.mee.jarToast("Successfully you gained +1 energy");
						// EnergyBar is found by name each time so the bar redraws from the new
						// count.
						GameObject.Find("EnergyBar").GetComponent<TotalEnergy>().AssignHealth();
						
					}
					
				}
			};
			Advertisement.Show ("rewardedVideo", options);
		}
		print("watch video");
	}
	private static System.Action<ShowResult> bo;
	
	public void RefillWithCash(GameObject go)
	{
			
		// Costs 1000 and fills energy to the cap of 10, so 1500 money leaves 500.
		// Too little money or 10 or more energies opens the Store scene.
		if(PlayerPrefs.GetInt("totalMoney")>=1000 && PlayerPrefs.GetInt("NoOfEnergies")<10)
		{
			PlayerPrefs.SetInt("totalMoney",PlayerPrefs.GetInt("totalMoney")-1000);
			PlayerPrefs.SetInt("NoOfEnergies",10);
			if(Application.loadedLevelName=="GunSelection")
			{GunSelection._instance.totalMoneyTxt.text = PlayerPrefs.GetInt("totalMoney").ToString();}
					else
					if(Application.loadedLevelName=="LevelSelection")
					{LevelSelection._instance.totalCoinsTxt.text = PlayerPrefs.GetInt("totalMoney").ToString();}
				print("refill with cash");
			go.GetComponentInChildren<Text>().text = "EnergyFull";
			GameObject.Find("EnergyBar").GetComponent<TotalEnergy>().AssignHealth();
			ClosePopUp();
		}
		else
		{
			Application.LoadLevel("Store");
		}
		
	  }
	}
