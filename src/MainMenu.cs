using UnityEngine;

/// <summary>
/// The menu: currentSceneLoaded holds the name of the last scene that set it.
/// </summary>
public class MainMenu : MonoBehaviour {

	public static string currentSceneLoaded;
}
