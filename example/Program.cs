// The start: plays a level as a player would. It loads the level scene, presses the intro's
// Continue once the game shows it and, once an area is open, aims the camera at the enemies and
// taps the shoot button.
// All that happens is the game's own doing; the summary reads what the game left.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		LevelScene.Register();
		LevelSelection.selectedLevel = args.Length > 0 ? int.Parse(args[0]) : 1;
		UnityEngine.Random.InitState(1);
		Application.LoadLevel("GamePlay");
		for (int frame = 0; frame < 60 * 60 && !LevelScene.gameManager.ContinueGameBtn.activeInHierarchy; frame++) { Host.Step(); }
		Console.WriteLine("goal: " + LevelScene.gameManager.levelNameText.text);
		Console.WriteLine("detail: " + LevelScene.gameManager.levelIntroText.text);
		Console.WriteLine("enemy damage: " + GameManager.PlayerHurtValueForEnemies);
		Console.WriteLine("Continue shown at " + Time.time.ToString("0.00") + " s, pressed");
		GameManager._instance.ContinueGame();

		Vector2 shootAt = GameObject.Find("ShootingBtn").GetComponent<GUITexture>().GetScreenRect().center;
		float health = GameManager._instance.playerHealth, nextShot = 0;
		bool alerted = false;
		int held = -1;
		for (int frame = 0; frame < 60 * 180 && Application.loadedLevelName == "GamePlay"; frame++)
		{
			// A tap as a device reports it: the finger lands, stays three frames, then lifts.
			if (held >= 0 && ++held == 4)
			{
				Input.touches = new[] { new Touch { position = shootAt, phase = TouchPhase.Ended } };
				held = -1;
			}
			AS_BulletHiter target = GameObject.Find("World").GetComponentsInChildren<AS_BulletHiter>(false)
				.FirstOrDefault(Standing);
			if (GameManager.sendAlert != alerted)
			{
				alerted = GameManager.sendAlert;
				if (alerted) { Console.WriteLine("area " + GameManager._instance.currentArea + " alerted"); }
			}
			if (held < 0 && GameManager.sendAlert && target != null && Time.time >= nextShot)
			{
				LevelScene.camera.transform.LookAt(target.transform);
				Input.touches = new[] { new Touch { position = shootAt, phase = TouchPhase.Began } };
				held = 0;
				nextShot = Time.time + 0.3f;
			}
			Host.Step();
			if (GameManager._instance && GameManager._instance.playerHealth != health)
			{
				health = GameManager._instance.playerHealth;
				Console.WriteLine("player health: " + health);
			}
		}

		Console.WriteLine();
		Console.WriteLine("scene loaded:     " + Application.loadedLevelName);
		Console.WriteLine("player health:    " + health);
		Console.WriteLine("enemies killed:   " + GameManager.enemiesKilled);
		Console.WriteLine("level reward:     " + GameManager.levelReward);
		Console.WriteLine("unlockLevels:     " + PlayerPrefs.GetInt("unlockLevels"));
		Console.WriteLine("NoOfEnergies:     " + PlayerPrefs.GetInt("NoOfEnergies"));
		return Host.errors.Count == 0 ? 0 : 1;
	}

	/// <summary>What a player still shoots at: no blasted tank or box, no dead soldier.</summary>
	static bool Standing(AS_BulletHiter target)
	{
		if (target is Hit_Tank) { return target.GetComponent<EnemyTank>().isActive; }
		if (target is Hit_Rdx) { return ((Hit_Rdx)target).isAlive; }
		return target.GetComponent<BoxCollider>().enabled;
	}
}
