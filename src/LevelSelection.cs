using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level selection screen: selectedLevel is the level the next level scene plays.
/// </summary>
public class LevelSelection : MonoBehaviour {

	public static int selectedLevel;
	public static LevelSelection _instance;
	public Text totalCoinsTxt;

	void Start () {
		_instance = this;
		totalCoinsTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
	}
}
