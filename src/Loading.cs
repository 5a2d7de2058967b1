using UnityEngine;

/// <summary>
/// The "Loading" scene's script: it loads the scene named in nextlevel.
/// </summary>
public class Loading : MonoBehaviour {

	public static string nextlevel;

	void Start () {
		Application.LoadLevel (nextlevel);
	}
}
