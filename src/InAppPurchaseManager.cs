using UnityEngine;

/// <summary>
/// The store's products and the answers of billing to their purchase. The seventh SKU unlocks
/// all guns through GunSelection's UnlockAllGuns.
/// </summary>
public class InAppPurchaseManager : MonoBehaviour {

	public static string[] allSkus = {"coins_pack_1", "coins_pack_2", "coins_pack_3", "coins_pack_4", "coins_pack_5", "coins_pack_6", "unlock_all_guns"};

	void OnEnable () {
		GoogleIAB.purchaseSucceededEvent += purchaseSucceeded;
		GoogleIAB.purchaseFailedEvent += purchaseFailed;
	}

	void OnDisable () {
		GoogleIAB.purchaseSucceededEvent -= purchaseSucceeded;
		GoogleIAB.purchaseFailedEvent -= purchaseFailed;
	}

	void purchaseSucceeded (string sku)
	{
		print ("purchased " + sku);
		if (sku == allSkus [6] && GunSelection._instance)
		{
			GunSelection._instance.SendMessage ("UnlockAllGuns");
		}
	}

	void purchaseFailed (string sku)
	{
		print ("purchase failed " + sku);
	}
}
