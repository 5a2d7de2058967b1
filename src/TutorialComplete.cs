/*
 * Shows the tutorial-complete screen. Start hides the stars, starts ShowStar to reveal them one by
 * one with sound, tween and particles, and picks a message from the "playedTutorial" flag. OnNext
 * fades the background and, 0.3 seconds later, loads a scene chosen by that same flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialComplete : MonoBehaviour {

	//--Text Configs
	public Text tutorial1Text;
	public Text tutorial2Text;

	//--Stars and particles configs
	public GameObject[] stars;
	public GameObject[] particles;
	int starsAchieved;
	public AudioClip starSound;

	// Use this for initialization
	void Start () 
	{
		// Fixed at 3, so ShowStar reveals every star; stars and particles each need at least three
		// entries.
		starsAchieved = 3;
		for(int i=0; i<stars.Length; i++)
		{
			stars[i].SetActive(false);
		}
		StartCoroutine("ShowStar");

		if(PlayerPrefs.GetInt("playedTutorial") == 0) //--First time user
		{
			tutorial1Text.enabled = true;
			tutorial2Text.enabled = false;
		}
		else
		{
			tutorial1Text.enabled = false;
			tutorial2Text.enabled = true;
		}
		if(gameConfigs.mee)
		{
			// Skipped when gameConfigs.mee is not set.
			gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page,1);
			PlusButtonsAPIExample.mee.HideButtons();
		}
	}

	public void OnNext()
	{
		FadeOutBg();
		// The delay gives the fade time to play before the scene changes.
		Invoke("LoadOnNext", 0.3f);
	}

	void FadeOutBg()
	{
		GameObject.Find("BgFadeObj").GetComponent<BgFade>().FadeOut();	
	}

	void LoadOnNext()
	{
		if(PlayerPrefs.GetInt("playedTutorial") == 0) //--First time user
		{
			// First-time players go through the Loading scene, with Loading.nextlevel set to
			// TutorialHelp2 before it loads.
			Loading.nextlevel = "TutorialHelp2";
			Application.LoadLevel("Loading");
		}
		else
		{
			Application.LoadLevel("LevelSelection");
		}
	}

	IEnumerator ShowStar()
	{
		// Timeline: star 1 appears at 1 s with its particles at 1.2 s, star 2 at 1.6 s and 1.8 s,
		// and star 3 at 2.2 s and 2.4 s; only stars 1 and 3 also rotate in, in opposite
		// directions.
		yield return new WaitForSeconds(1);
		if(starsAchieved >=1)
		{
			AudioSource.PlayClipAtPoint( starSound, transform.position );
			stars[0].SetActive(true);
			iTween.ScaleFrom( stars[0],   iTween.Hash("x", 4.5, "y", 4.5, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo ) );
			iTween.RotateFrom(stars[0],   iTween.Hash("z", 20, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo ) );
			yield return new WaitForSeconds (0.2f);
			particles[0].SetActive(true);
		}
		yield return new WaitForSeconds (0.4f);

		if(starsAchieved >=2)
		{
			AudioSource.PlayClipAtPoint( starSound, transform.position );
			stars[1].SetActive(true);
			iTween.ScaleFrom( stars[1],   iTween.Hash("x", 4.5, "y", 4.5, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo ) );
			yield return new WaitForSeconds (0.2f);
			particles[1].SetActive(true);
		}
		yield return new WaitForSeconds (0.4f);

		if(starsAchieved >=3)
		{
			AudioSource.PlayClipAtPoint( starSound, transform.position );
			stars[2].SetActive(true);
			iTween.ScaleFrom( stars[2],   iTween.Hash("x", 4.5, "y", 4.5, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo ) );
			iTween.RotateFrom(stars[2],   iTween.Hash("z", -20, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo ) );
			yield return new WaitForSeconds (0.2f);
			particles[2].SetActive(true);
		}
	}
}
