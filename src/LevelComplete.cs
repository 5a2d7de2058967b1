using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The LevelCompleted screen: shows the coins and holds the free gift popup.
/// </summary>
public class LevelComplete : MonoBehaviour {

	public static LevelComplete _instance;
	public GameObject freeGiftPopup;
	public Text totalMoneyTxt;

	void Start () {
		_instance = this;
		totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
	}
}
