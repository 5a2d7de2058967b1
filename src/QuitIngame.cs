/*
 * Toggles a pause page with the Escape key. Showing it freezes time and disables the main
 * helicopter's RotationController, and hiding it restores both. Start hides the page just after
 * load. QuitApp resets time and goes to Menu through the Loading scene.
 */
using UnityEngine;

public class QuitIngame : MonoBehaviour {
	public bool quitIsShowing;
	public GameObject quitPage;
	
	// Use this for initialization
	void Start () {
		Invoke("HidePage",0.01f);
	}
	
	// Update is called once per frame
	void Update () {
		Navigate();
	}
	
	void Navigate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
		CheckQuit();
		}
	}
	public void CheckQuit()
	{

		if(quitIsShowing==false)
			{ShowPage();}
			else
			{HidePage();}
		
	
	}
	
	public void ShowPage()
	{
		GameManager._instance.mainHelicopter.GetComponentInChildren<RotationController>().enabled =false;
		Time.timeScale = 0;
		quitPage.SetActive(true);
		quitIsShowing=true;
	}
	
	public void HidePage()
	{
		Time.timeScale = 1;
		quitPage.SetActive(false);
		quitIsShowing=false;
		GameManager._instance.mainHelicopter.GetComponentInChildren<RotationController>().enabled =true;
		print("++onn");
	}
	
	public void QuitApp()
	{
		// Time.timeScale persists across scene loads, so it is reset here, or the next scene would
		// start frozen.
		Time.timeScale = 1;
		Loading.nextlevel= "Menu";
		Application.LoadLevel("Loading");
	}
}
