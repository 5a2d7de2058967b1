// Stand-in for the ad and cross-promotion SDK's gameConfigs prefab: it shows no ads; page
// actions are logged and jarToast (an Android toast) is written to the console.
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee;
	public static string INGAME_page = "ingame";
	public static string LEVELCOMPLETE_page = "levelcomplete";
	public string lastToast;

	void Awake()
	{
		mee = this;
	}

	public void runActions(string page, int count)
	{
		Debug.Log("ad page " + page + " " + count);
	}

	public void jarToast(string text)
	{
		lastToast = text;
		Debug.Log("toast: " + text);
	}
}
