using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The background fade of a screen: FadeOut darkens it in the 0.3 s before the scene changes.
/// </summary>
public class BgFade : MonoBehaviour {

	void Awake()
	{
		// Starts clear, so the fade out is seen.
		GetComponent<Image> ().CrossFadeAlpha (0.0f, 0.01f, false);
	}

	public void FadeOut()
	{
		GetComponent<Image> ().CrossFadeAlpha (1.0f, 0.3f, false);
	}
}
