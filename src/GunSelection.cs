/*
 * Runs a weapon shop screen whose state lives in PlayerPrefs: "totalMoney" holds the balance,
 * "gunUnlockedN" holds "unlocked" or "locked" for gun N, "currentGunSelected" holds the equipped
 * index and "CurrentPosition" holds the horizontal scroll offset of the list. Start restores the
 * scroll offset and the balance text, and may start the tutorial hint. Update saves the offset
 * back every frame, so it survives leaving the scene. Each GunNSelection handler is a button
 * target. It buys gun N when the balance covers allCosts[N], equips an owned gun, or loads the
 * "Store" scene when neither applies. The chosen index is also kept in the static selectedGun.
 */
using UnityEngine;
using UnityEngine.UI;
public class GunSelection : MonoBehaviour {
	public GameObject content;
	/// <summary>
	/// Static, so the last equipped index stays readable after this screen's object is destroyed.
	/// </summary>
	public static int selectedGun;

	public Text totalMoneyTxt;

	public static GunSelection _instance;

	public GameObject energyBarParticle;

	public GameObject refillPopUp;

	public GameObject euipBtnAnimation;
	public GameObject nextBtnAnimation;

	/// <summary>
	/// Indexed by gun number, the same way allCosts is.
	/// </summary>
	public Text[] allEquipTexts;

	public int[] allCosts ;
	// 0 based
	int gunIndex;
	void Start () {

		// _instance stays null until Start runs.
		_instance = this;
	
		// Gun 0 is marked owned on every visit, so it can always be equipped for free.
		PlayerPrefs.SetString("gunUnlocked0", "unlocked");

		totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();


		// A saved offset of exactly 0 leaves the position as laid out in the scene. That is also
		// what GetFloat returns when the key was never written. Any other value replaces only x: a
		// saved -420 scrolls the list to x = -420 and keeps y and z.
		if (PlayerPrefs.GetFloat ("CurrentPosition") == 0) {
						content.transform.localPosition = new Vector3 (content.transform.localPosition.x, content.transform.localPosition.y, content.transform.localPosition.z);
		} else {
						content.transform.localPosition = new Vector3 (PlayerPrefs.GetFloat ("CurrentPosition"), content.transform.localPosition.y, content.transform.localPosition.z);
				}

		MainMenu.currentSceneLoaded = Application.loadedLevelName;
		// GetInt returns 0 for a missing key, so a first run lands here. currentGunSelected is set
		// to 10, outside the 0–8 range the handlers write, and the equip button hint is shown.
		if (PlayerPrefs.GetInt ("showTutorial")==0) {
			PlayerPrefs.SetInt("currentGunSelected",10);
			print("show tutorial now");
			euipBtnAnimation.SetActive(true);
		}
	}
	
	public void UnlockAllGunsOnPurchase()
	{
		// Only starts the store purchase flow for the product at index 6 of
		// InAppPurchaseManager.allSkus. Nothing here changes a gunUnlocked key.
		GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus [6]);

	}
	void Update()
	{
		// Written every frame, so the value Start restores is wherever the list sat on the last
		// frame before leaving.
		if(content.gameObject != null)
		{
			PlayerPrefs.SetFloat("CurrentPosition", content.transform.localPosition.x);
		}
	}
	/// <summary>
	/// Covers gunUnlocked1 through gunUnlocked8 only; gun 0 is set separately in Start and
	/// Gun0Selection.
	/// </summary>
	void UnlockAllGuns()
	{
		PlayerPrefs.SetString("gunUnlocked1", "unlocked");
		PlayerPrefs.SetString("gunUnlocked2", "unlocked");
		PlayerPrefs.SetString("gunUnlocked3", "unlocked");
		PlayerPrefs.SetString("gunUnlocked4", "unlocked");
		PlayerPrefs.SetString("gunUnlocked5", "unlocked");
		PlayerPrefs.SetString("gunUnlocked6", "unlocked");
		PlayerPrefs.SetString("gunUnlocked7", "unlocked");
		PlayerPrefs.SetString("gunUnlocked8", "unlocked");
	}

	/// <summary>
	/// Any value other than "unlocked" makes the handlers treat a gun as unowned, so they charge
	/// for it again or open the store.
	/// </summary>
	void LockAllGuns()
	{
		PlayerPrefs.SetString("gunUnlocked1", "locked");
		PlayerPrefs.SetString("gunUnlocked2", "locked");
		PlayerPrefs.SetString("gunUnlocked3", "locked");
		PlayerPrefs.SetString("gunUnlocked4", "locked");
		PlayerPrefs.SetString("gunUnlocked5", "locked");
		PlayerPrefs.SetString("gunUnlocked6", "locked");
		PlayerPrefs.SetString("gunUnlocked7", "locked");
		PlayerPrefs.SetString("gunUnlocked8", "locked");

	}
	public void Gun0Selection()
	{
		// Equipping gun 0 is the step the tutorial waits for. It swaps the equip button hint for
		// the next button hint and stores showTutorial as 1, so Start skips the hint from then on.
		if(PlayerPrefs.GetInt ("showTutorial")==0)
		{
			euipBtnAnimation.SetActive(false);
			nextBtnAnimation.SetActive(true);
			PlayerPrefs.SetInt("showTutorial",1);

		}
		selectedGun = 0;
		gunIndex = 0;

		PlayerPrefs.SetInt("currentGunSelected", 0);	// unlocked by default
		PlayerPrefs.SetString("gunUnlocked0", "unlocked");
		// Only this handler also turns the label green.
		allEquipTexts [gunIndex].text = "Equiped";
		allEquipTexts [gunIndex].GetComponent<Text> ().color = Color.green;
	}

	public void Gun1Selection()
	{
		gunIndex = 1;
		// Buying needs both enough money and the gun not yet owned. A missing key reads as an
		// empty string, which counts as not owned. An owned gun skips both branches and falls
		// through to equipping at no charge. Example: with totalMoney 500 and allCosts[1] 300, the
		// balance becomes 200 and the label is refreshed.
		if (PlayerPrefs.GetInt ("totalMoney") >= allCosts[gunIndex] && PlayerPrefs.GetString("gunUnlocked1") != "unlocked")
		{
			PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") - allCosts [gunIndex]);
			totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
		} else if (PlayerPrefs.GetString("gunUnlocked1") != "unlocked") {
			// Neither affordable nor owned: the Store scene loads and the return skips equipping.
			Application.LoadLevel("Store");
			return;
		}

		selectedGun = 1;
		
		PlayerPrefs.SetString("gunUnlocked1", "unlocked");
		
		PlayerPrefs.SetInt("currentGunSelected", 1);
		allEquipTexts [gunIndex].text = "Equiped";
		
	}
	
	public void Gun2Selection()
	{
		gunIndex = 2;
		// Same three outcomes as Gun1Selection, written as if/else: buy and equip, equip an owned
		// gun, or open the Store scene. Guns 3, 4, 6, 7 and 8 repeat this with their own index.
		if (PlayerPrefs.GetInt ("totalMoney") >= allCosts[gunIndex] && PlayerPrefs.GetString("gunUnlocked2") != "unlocked")
		{
						PlayerPrefs.SetString("gunUnlocked2", "unlocked");
			selectedGun = 2;
			PlayerPrefs.SetInt("currentGunSelected", 2);
		
						PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") - allCosts [gunIndex]);
						totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
						allEquipTexts [gunIndex].text = "Equiped";
		} else if (PlayerPrefs.GetString ("gunUnlocked2") == "unlocked") {
			selectedGun = 2;
			PlayerPrefs.SetInt("currentGunSelected", 2);
			allEquipTexts[gunIndex].text = "Equiped";
				} 

		else {
			Application.LoadLevel("Store");
				}
		
	}
	public void Gun3Selection()
	{
		gunIndex = 3;
		if (PlayerPrefs.GetInt ("totalMoney") >= allCosts[gunIndex] && PlayerPrefs.GetString("gunUnlocked3") != "unlocked")
		{
			PlayerPrefs.SetString("gunUnlocked3", "unlocked");
			selectedGun = 3;
			
			PlayerPrefs.SetInt("currentGunSelected", 3);
			PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") - allCosts [gunIndex]);
			totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
			allEquipTexts [gunIndex].text = "Equiped";
		}
		else if(PlayerPrefs.GetString("gunUnlocked3") == "unlocked")
		{
			selectedGun = 3;
			
			PlayerPrefs.SetInt("currentGunSelected", 3);
			allEquipTexts[gunIndex].text = "Equiped";
		} else {
			Application.LoadLevel("Store");
		}
		
	}
	public void Gun4Selection()
	{
		gunIndex = 4;
		if (PlayerPrefs.GetInt ("totalMoney") >= allCosts[gunIndex] && PlayerPrefs.GetString("gunUnlocked4") != "unlocked")
		{
			PlayerPrefs.SetString("gunUnlocked4", "unlocked");
			selectedGun = 4;
			
			PlayerPrefs.SetInt("currentGunSelected", 4);
			PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") - allCosts [gunIndex]);
			totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
			allEquipTexts[gunIndex].text = "Equiped";
		} else if(PlayerPrefs.GetString("gunUnlocked4") == "unlocked")
		{
			selectedGun = 4;
			
			PlayerPrefs.SetInt("currentGunSelected", 4);
			allEquipTexts[gunIndex].text = "Equiped";
		} else {
			Application.LoadLevel("Store");
		}
	}
	
	// Gun 5 has no selection handler
	public void Gun6Selection()
	{

		gunIndex = 6;
		if (PlayerPrefs.GetInt ("totalMoney") >= allCosts[gunIndex] && PlayerPrefs.GetString("gunUnlocked6") != "unlocked")
		{
			PlayerPrefs.SetString("gunUnlocked6", "unlocked");
			selectedGun = 6;
			
			PlayerPrefs.SetInt("currentGunSelected", 6);
			PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") - allCosts [gunIndex]);
			totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
			allEquipTexts[gunIndex].text = "Equiped";
		} else if(PlayerPrefs.GetString("gunUnlocked6") == "unlocked")
		{
			selectedGun = 6;
			
			PlayerPrefs.SetInt("currentGunSelected", 6);
			allEquipTexts[gunIndex].text = "Equiped";
		} else {
			Application.LoadLevel("Store");
		}
	}
	public void Gun7Selection()
	{
		gunIndex = 7;
		if (PlayerPrefs.GetInt ("totalMoney") >= allCosts[gunIndex] && PlayerPrefs.GetString("gunUnlocked7") != "unlocked")
		{
			PlayerPrefs.SetString("gunUnlocked7", "unlocked");
			selectedGun = 7;
			
			PlayerPrefs.SetInt("currentGunSelected", 7);
			PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") - allCosts [gunIndex]);
			totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
			allEquipTexts[gunIndex].text = "Equiped";
		} else if(PlayerPrefs.GetString("gunUnlocked7") == "unlocked")
		{
			selectedGun = 7;
			
			PlayerPrefs.SetInt("currentGunSelected", 7);
			allEquipTexts[gunIndex].text = "Equiped";
		} else {
			Application.LoadLevel("Store");
		}
	}
	public void Gun8Selection()
	{
		gunIndex = 8;
		// Index 8 is the highest any handler uses, so allCosts and allEquipTexts need at least
		// nine entries or this line throws before any state changes.
		if (PlayerPrefs.GetInt ("totalMoney") >= allCosts[gunIndex] && PlayerPrefs.GetString("gunUnlocked8") != "unlocked")
		{
			PlayerPrefs.SetString("gunUnlocked8", "unlocked");
			selectedGun = 8;
			
			PlayerPrefs.SetInt("currentGunSelected", 8);
			PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") - allCosts [gunIndex]);
			totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
			allEquipTexts[gunIndex].text = "Equiped";
		} else if(PlayerPrefs.GetString("gunUnlocked8") == "unlocked")
		{
			selectedGun = 8;
			
			PlayerPrefs.SetInt("currentGunSelected", 8);
			allEquipTexts[gunIndex].text = "Equiped";
		} else {
			Application.LoadLevel("Store");
		}
	}

}
