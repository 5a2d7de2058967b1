/*
 * Counts a minutes-and-seconds timer down once a second in a single object kept across scene
 * loads, writing it to TimerGui. When it runs out it resets to ten minutes and marks a free gift
 * as won. The gift popup appears 2.5 s later, and only in the LevelCompleted scene, either on
 * arriving there or when the timer ends there.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FreeGiftTimer : MonoBehaviour {

	public 	Text 	TimerGui;
	public 	float 	Minutes;
	public 	float 	Seconds;
	public static bool FreeGiftWon;
	public static FreeGiftTimer _instance;
	
	void Start ()
	{
		// The timer kept from an earlier load goes on counting; the copy a reloaded scene brings goes.
		if (_instance != null)
		{
			Destroy (gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad (transform.gameObject);
		StartCoroutine (Wait ());
	}
	
	void OnLevelWasLoaded()
	{
		if (Application.loadedLevelName == "LevelCompleted")
		{
			ShowFreeGift();
		}
	}
	
	public void MinusMinute ()
	{
		Minutes--;
	}
	
	public void MinusSeconds ()
	{
		
		Seconds--;
		// Pads one-digit seconds: 3 minutes and 5 seconds shows "3:05".
		if (Seconds < 10)
		{
			TimerGui.text = Minutes + ":" + "0" + Seconds;
		}
		
		if (Seconds > 9)
		{
			TimerGui.text = Minutes + ":" + Seconds;
		}
		
	}
	
	public IEnumerator Wait ()  
	{
		yield return new WaitForSeconds (1f);
		CountDown ();
		StartCoroutine (Wait ());
	}

	public void StopTimer ()
	{
		Seconds = 0;
		Minutes = 0;

	}
	
	public void CountDown ()
	{
		// At 1:00, Seconds 0 becomes Minutes 0 and Seconds 60, then MinusSeconds shows "0:59".
		if (Seconds <= 0)
		{
			MinusMinute ();
			Seconds = 60;
		}
		
		if (Minutes >= 0) 
		{
			MinusSeconds ();
		}
		
		if (Minutes <= 0 && Seconds <= 0)
		{
			Debug.Log ("Time Up");
			Minutes = 10;
			Seconds = 0;
			FreeGiftWon = true;
			
			if (Application.loadedLevelName == "LevelCompleted")
			{
				ShowFreeGift();
			}
		}
		
	}
	
	
	void ShowPopUp ()
	{
		if (Application.loadedLevelName == "LevelCompleted")
		{
			LevelComplete._instance.freeGiftPopup.SetActive (true);
		
		}
	}
	
	void ShowFreeGift ()
	{
		
		if (FreeGiftWon)
		{
			print ("you won free gift");
			Invoke ("ShowPopUp", 2.5f);
			
		}
	}

}
