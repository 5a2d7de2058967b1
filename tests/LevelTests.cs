/*
 * Plays GameManager's level flow in loaded GamePlay and tutorial scenes: the typed intro, each
 * level's way past Continue, the ride into areas, CheckTargets clearing an area, completion, hurt
 * and failure. Kills are stood for by setting GameManager.EnemyCount, sendAlert and currentArea
 * directly before calling CheckTargets. Scene changes are read from Application.loadedLevelName,
 * several a frame or some seconds after the call that starts them, and PlayerPrefs set in a test
 * carry over between its levels.
 */
using UnityEngine;
using Xunit;

/// <summary>The level intro, the tutorial steps, the ride, area targets and level
/// complete, the player hurt and game over.</summary>
public class LevelTests : Play
{
	[Fact]
	public void IntroTypesTheLevelsGoalAndSetsItsEnemyDamage()
	{
		Level(3);
		Assert.Equal("D", Game.levelNameText.text);
		// The name is typed a letter at a time: only "D" on the first frame, the goal's start
		// after 1 s, all of it by 6 s; the intro text fades in between 1 and 3 s and is still
		// being typed then.
		Assert.Equal(1, Game.levelIntroImage.alpha);
		Host.Run(1);
		Assert.StartsWith("Destroy", Game.levelNameText.text);
		Assert.Equal(0, Game.levelIntroText.alpha);
		Host.Run(2);
		Assert.Equal(1, Game.levelIntroText.alpha);
		Assert.True(Game.levelIntroText.text.Length < 20);
		Assert.False(Game.ContinueGameBtn.activeSelf);
		Host.Run(3);
		Assert.Equal("Destroy 2 tankers", Game.levelNameText.text);
		Assert.Equal("Kill before getting killed! Shoot all to accomplish the mission.", Game.levelIntroText.text);
		// Level 3 sets the enemies' hurt to 3, the value each soldier hit takes in the enemy
		// tests.
		Assert.Equal(3.0f, GameManager.PlayerHurtValueForEnemies);
		Assert.True(Game.ContinueGameBtn.activeSelf);
	}

	[Fact]
	public void ALevelPastTwentyKeepsTheSceneTextsAndTheLastDamage()
	{
		Level(6);
		// Level 21 loads after level 6 in the same run; no goal or hurt value is set for it, so
		// the name stays empty and level 6's 2.5 remains.
		Level(21);
		Host.Run(5);
		Assert.Equal("", Game.levelNameText.text);
		Assert.Equal(2.5f, GameManager.PlayerHurtValueForEnemies);
	}

	[Fact]
	public void LevelsOneAndTwoHideTheGunChangeUntilTheLauncherIsSeen()
	{
		Level(2);
		Assert.False(LevelScene.hud.gunChangeButton.enabled);
		PlayerPrefs.SetInt("onTimeLauncer", 1);
		// The gun change stays hidden on level 2 until onTimeLauncer is 1, checked here on a fresh
		// load.
		Level(2);
		Assert.True(LevelScene.hud.gunChangeButton.enabled);
	}

	[Fact]
	public void TutorialsSetTheirOwnTextsAndTurnTheSwipeOff()
	{
		Level(1, "TutorialHelp1");
		// Tutorial 1 fills its second intro text on load, turns the swipe off by 0.5 s and types
		// "Welcome!" by 3.5 s; tutorial 2 types no name.
		Assert.Equal("Check your controls\nKill the enemies, who have blocked the road.", Game.levelIntroText2.text);
		Host.Run(0.5f);
		Assert.False(LevelScene.view.GetComponent<RotationController>().enabled);
		Host.Run(3);
		Assert.Equal("Welcome!", Game.levelNameText.text);

		Level(1, "TutorialHelp2");
		Host.Run(1);
		Assert.Equal("", Game.levelNameText.text);
		Assert.StartsWith("Let’s check", Game.levelIntroText.text);
	}

	[Fact]
	public void ContinueTakesEachLevelsWay()
	{
		Level(2);
		// On level 2, Continue opens the second intro and starts its typer, while the HUD stays
		// hidden until ContinueGameAfterIntroducing.
		Continue();
		Assert.False(Game.levelIntroObjects.activeSelf);
		Assert.True(Game.levelIntroObjects2.activeSelf);
		Assert.True(Game.levelIntroText2.GetComponent<TextTyper>().enabled);
		Assert.False(LevelScene.hud.gameObject.activeSelf);
		Game.ContinueGameAfterIntroducing();
		Assert.False(Game.levelIntroObjects2.activeSelf);
		Assert.True(LevelScene.hud.gameObject.activeSelf);

		Level(4);
		// Level 4 shows a popup that reaches local (0, 0, 0) within 1.2 s; ConrinueLevel4 closes
		// it and shows the HUD.
		Continue();
		Assert.True(Game.level4Popup.activeSelf);
		Host.Run(1.2f);
		Assert.Equal(Vector3.zero, Game.level4Popup.transform.localPosition);
		Game.ConrinueLevel4();
		Assert.False(Game.level4Popup.activeSelf);
		Assert.True(LevelScene.hud.gameObject.activeSelf);

		Level(7);
		// Level 7 goes straight to play: HUD and swipe on, no blood shown.
		Continue();
		Assert.True(LevelScene.hud.gameObject.activeSelf);
		Assert.True(LevelScene.view.GetComponent<RotationController>().enabled);
		Assert.Equal(0, LevelScene.hud.bloodSplatter.alpha);

		Level(1, "TutorialHelp2");
		Host.Run(0.5f);
		Continue();
		Assert.True(LevelScene.hud.gameObject.activeSelf);
		Assert.False(LevelScene.hud.shootButton.enabled);
		Assert.True(LevelScene.view.GetComponent<RotationController>().enabled);
	}

	[Fact]
	public void AfterTheTutorialTextThePlayerChecksTheControls()
	{
		Level(1, "TutorialHelp1");
		Host.Run(0.5f);
		Continue();
		Assert.True(Game.levelIntroObjects2.activeSelf);
		// Ending tutorial 1's text turns shooting and zoom on but leaves the gun change off.
		Game.ContinueGameAfterTutoril();
		Assert.False(Game.levelIntroObjects2.activeSelf);
		Assert.True(LevelScene.hud.shootButton.enabled);
		Assert.True(LevelScene.hud.zoomBtn.enabled);
		Assert.False(LevelScene.hud.gunChangeButton.enabled);
		Assert.True(LevelScene.view.GetComponent<RotationController>().enabled);
	}

	[Fact]
	public void TheLauncherHelpShowsOnlyUntilItIsSeen()
	{
		Level(3);
		Continue();
		// On level 3 the launcher help shows and the shoot button takes no taps until
		// onTimeLauncer is 1; then the help is skipped and the HUD shows.
		Game.ContinueLauncherTutorial();
		Assert.True(Game.level3HelpObjects.activeSelf);
		Assert.False(LevelScene.hud.shootButton.raycastTarget);

		PlayerPrefs.SetInt("onTimeLauncer", 1);
		Level(3);
		Continue();
		Game.ContinueLauncherTutorial();
		Assert.False(Game.level3HelpObjects.activeSelf);
		Assert.True(LevelScene.hud.shootButton.raycastTarget);
		Assert.True(LevelScene.hud.gameObject.activeSelf);
	}

	[Fact]
	public void TutorialStepsShowTheBulletThenTheHealthHelpThenLetTheRideOn()
	{
		Level(1, "TutorialHelp2");
		RideToArea1();
		GameManager.EnemyCount = 3;
		// A count of 3 meets area 1's target; 2.1 s later tutorial 2 shows the bullet help and
		// holds the vehicle and swipe until DisableAllHelps, with ShowHealthTutorial swapping in
		// the health help between.
		Game.CheckTargets();
		Host.Run(2.1f);
		Assert.True(Game.numberOfBulletsObj.activeSelf);
		Assert.False(LevelScene.vehicle.enabled);
		Assert.False(LevelScene.view.GetComponent<RotationController>().enabled);
		Game.ShowHealthTutorial();
		Assert.False(Game.numberOfBulletsObj.activeSelf);
		Assert.True(Game.healthObj.activeSelf);
		Game.DisableAllHelps();
		Assert.False(Game.healthObj.activeSelf);
		Assert.True(LevelScene.vehicle.enabled);
		Assert.True(LevelScene.view.GetComponent<RotationController>().enabled);
	}

	[Fact]
	public void TheTutorialGoesOnToTheSecondThroughLoadingOrToItsCompleteScreen()
	{
		Level(1, "TutorialHelp1");
		Game.LoadTutorial2();
		// LoadTutorial2 passes through Loading and reaches TutorialHelp2 a frame later;
		// LevelSelectionAfterTutorial loads TutorialLevelComplete at once.
		Assert.Equal("Loading", Application.loadedLevelName);
		Host.Step();
		Assert.Equal("TutorialHelp2", Application.loadedLevelName);
		Host.Step();
		Game.LevelSelectionAfterTutorial();
		Assert.Equal("TutorialLevelComplete", Application.loadedLevelName);
	}

	[Fact]
	public void TheRideOpensEachAreaAndAlertsItThenGoesOnOnceItsTargetIsMet()
	{
		Level(5);
		// Level 5's ride opens and alerts area 1 between 5 and 9 s after load, stops the vehicle
		// and idles the driver; the vehicle then stays at z 31.
		Host.Run(5);
		Assert.False(GameManager.sendAlert);
		Assert.False(LevelScene.area1.activeSelf);
		Host.Run(4);
		Assert.True(GameManager.sendAlert);
		Assert.True(LevelScene.area1.activeSelf);
		Assert.Equal(1, Game.currentArea);
		Assert.False(LevelScene.vehicle.enabled);
		Assert.Equal("idle", GameObject.FindWithTag("driver").GetComponent<Animator>().triggers[^1]);
		Host.Run(5);
		Assert.Equal(31, LevelScene.vehicle.transform.position.z, 1);

		GameManager.EnemyCount = 2;
		// Area 1's target is 3: a count of 2 leaves the vehicle stopped, while 3 clears the area
		// and resets the count to 0; the ride goes on about 1.1 s later, and area 2 replaces area
		// 1 within 8 s.
		Game.CheckTargets();
		Host.Run(2);
		Assert.False(LevelScene.vehicle.enabled);
		GameManager.EnemyCount = 3;
		Game.CheckTargets();
		Assert.Equal(0, GameManager.EnemyCount);
		Host.Run(1.1f);
		Assert.True(LevelScene.vehicle.enabled);
		Host.Run(8);
		Assert.Equal(2, Game.currentArea);
		Assert.True(LevelScene.area2.activeSelf);
		Assert.False(LevelScene.area1.activeSelf);
	}

	/// <summary>Clears the last area as a kill there does.</summary>
	static void ClearLastArea()
	{
		// With the alert on and area 2 current, a count of 1 completes the levels these tests use.
		GameManager.sendAlert = true;
		Game.currentArea = 2;
		GameManager.EnemyCount = 1;
		Game.CheckTargets();
	}

	[Fact]
	public void ClearingTheLastAreaCompletesTheLevel()
	{
		PlayerPrefs.SetInt("unlockLevels", 5);
		Level(5);
		Continue();
		ClearLastArea();
		// Completing level 5 with 5 unlocked hides the HUD, stops the gun and vehicle, adds an
		// energy and unlocks 6; the zoom is back to 60 within 3.1 s, the victory shows by 5.1 s
		// and LevelCompleted loads by 7.1 s.
		Assert.True(GameManager.isLevelComplete);
		Assert.False(LevelScene.hud.gameObject.activeSelf);
		Assert.False(LevelScene.player.GetComponentInChildren<Gun>().enabled);
		Assert.False(LevelScene.vehicle.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("NoOfEnergies"));
		Assert.Equal(6, PlayerPrefs.GetInt("unlockLevels"));
		LevelScene.camera.fieldOfView = 30;
		Host.Run(3.1f);
		Assert.Equal(60, LevelScene.camera.fieldOfView);
		Host.Run(2);
		Assert.True(Game.victoryAnimation.activeSelf);
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Host.Run(2);
		Assert.Equal("LevelCompleted", Application.loadedLevelName);
	}

	[Fact]
	public void OnlyTheFurthestLevelUnlocksAndNoTutorialDoes()
	{
		PlayerPrefs.SetInt("unlockLevels", 8);
		Level(5);
		ClearLastArea();
		// With 8 unlocked, finishing level 5 leaves 8, and a tutorial unlocks nothing even with
		// level 8 selected; each completion still adds an energy (→ 2), and only tutorial 2 sets
		// playedTutorial.
		Assert.Equal(8, PlayerPrefs.GetInt("unlockLevels"));

		Level(8, "TutorialHelp1");
		ClearLastArea();
		Assert.Equal(8, PlayerPrefs.GetInt("unlockLevels"));
		Assert.Equal(0, PlayerPrefs.GetInt("playedTutorial"));
		Assert.Equal(2, PlayerPrefs.GetInt("NoOfEnergies"));
		Host.Run(7.1f);
		// Tutorials stay in their scene and show their own complete popup; tutorial 2's also turns
		// the bullet ray off.
		Assert.True(Game.tutorialLevelCompletePopup1.activeSelf);
		Assert.Equal("TutorialHelp1", Application.loadedLevelName);

		Level(8, "TutorialHelp2");
		ClearLastArea();
		Assert.Equal(1, PlayerPrefs.GetInt("playedTutorial"));
		Host.Run(7.1f);
		Assert.True(Game.tutorialLevelCompletePopup2.activeSelf);
		Assert.False(LevelScene.player.GetComponentInChildren<BulletPointRayCast>().enabled);
	}

	[Fact]
	public void AfterLevelTwentyTheMenuLoadsThroughLoading()
	{
		Level(20);
		ClearLastArea();
		Host.Run(7.1f);
		// Level 20 goes to the Menu instead of LevelCompleted and still unlocks 21.
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(21, PlayerPrefs.GetInt("unlockLevels"));
	}

	[Fact]
	public void AnAreaIsNotClearedBeforeItsAlertOrItsTarget()
	{
		Level(5);
		Game.currentArea = 2;
		GameManager.EnemyCount = 1;
		Game.CheckTargets();
		// Neither area 2 with a count but no alert, nor the alert with a count of 0, completes the
		// level.
		GameManager.sendAlert = true;
		GameManager.EnemyCount = 0;
		Game.CheckTargets();
		Assert.False(GameManager.isLevelComplete);
	}

	[Fact]
	public void HurtLowersHealthAndBarDownToGameOverAndLevelFailedFourSecondsLater()
	{
		Level(1);
		Continue();
		LevelScene.vehicle.enabled = false;
		LevelScene.area1.SetActive(true);
		HUD._instance.HurtPlayer(10);
		// 10 points leave health 90, the bar 0.9 and the splatter 0.1; 45 more give 0.3, and 30
		// more, leaving 15, give 0.5; the splatter clears within 0.6 s.
		Assert.Equal(90, Health);
		Assert.Equal(0.9f, LevelScene.hud.healthBar.fillAmount, 3);
		Assert.Equal(0.1f, LevelScene.hud.bloodSplatter.alpha);
		HUD._instance.HurtPlayer(45);
		Assert.Equal(0.3f, LevelScene.hud.bloodSplatter.alpha);
		HUD._instance.HurtPlayer(30);
		Assert.Equal(0.5f, LevelScene.hud.bloodSplatter.alpha);
		Assert.False(GameManager.isLevelFailed);
		Host.Run(0.6f);
		Assert.Equal(0, LevelScene.hud.bloodSplatter.alpha);

		// 20 more take health below zero: the level fails at once, area 1 and the HUD hide, the
		// player's animator gets playerCount 27, and LevelFailed loads between 3.9 and 4.1 s
		// later.
		HUD._instance.HurtPlayer(20);
		Assert.True(GameManager.isLevelFailed);
		Assert.False(LevelScene.area1.activeSelf);
		Assert.False(LevelScene.hud.gameObject.activeSelf);
		Assert.Equal(27, LevelScene.player.GetComponent<Animator>().integers["playerCount"]);
		Host.Run(3.9f);
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("LevelFailed", Application.loadedLevelName);
	}

	[Fact]
	public void NoGameOverAfterTheLevelIsComplete()
	{
		Level(1);
		RideToArea1();
		ClearLastArea();
		// Once the level is complete, even 200 points of hurt do not fail it.
		HUD._instance.HurtPlayer(200);
		Assert.False(GameManager.isLevelFailed);
		Host.Run(7.1f);
		Assert.Equal("LevelCompleted", Application.loadedLevelName);
	}
}
