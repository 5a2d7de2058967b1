using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Once enabled, types its Text out a letter at a time.
/// </summary>
public class TextTyper : MonoBehaviour {

	public float letterPause = 0.05f;
	string message;

	void OnEnable () {
		message = GetComponent<Text> ().text;
		GetComponent<Text> ().text = "";
		StartCoroutine (TypeText ());
	}

	IEnumerator TypeText ()
	{
		foreach (char letter in message)
		{
			GetComponent<Text> ().text += letter;
			yield return new WaitForSeconds (letterPause);
		}
	}
}
