using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The game keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh, with the example's scenes registered, and ends
/// failing if any of the game's messages threw.</summary>
public abstract class Play : IDisposable
{
	protected Play()
	{
		Host.Reset();
		LevelScene.Register();
		GoogleIAB.AnswerPaidForTest(false);
		Advertisement.videoReady = true;
		FreeGiftTimer.FreeGiftWon = false;
		UnityEngine.Random.InitState(7);
	}

	public void Dispose()
	{
		Assert.Empty(Host.errors);
	}

	protected static GameManager Game { get { return GameManager._instance; } }
	protected static float Health { get { return GameManager._instance.playerHealth; } }

	/// <summary>Loads the level scene under that name and runs its first frame.</summary>
	protected static void Level(int level, string scene = "GamePlay")
	{
		LevelSelection.selectedLevel = level;
		Load(scene);
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Host.Step();
	}

	/// <summary>Registers a scene that the test builds, loads it and runs its first frame.</summary>
	protected static void Scene(string name, Action build)
	{
		Host.RegisterScene(name, build);
		Load(name);
	}

	/// <summary>A tap as a device reports it: the finger lands there, stays three frames, then lifts.</summary>
	protected static void Tap(Vector2 at)
	{
		Input.touches = new[] { new Touch { position = at, phase = TouchPhase.Began } };
		Host.Run(4 / 60f);
		Input.touches = new[] { new Touch { position = at, phase = TouchPhase.Ended } };
		Host.Step();
	}

	protected static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 60 * 60 && !done(); i++) { Host.Step(); }
		Assert.True(done());
	}

	/// <summary>Aims the camera at the target and taps the shoot button.</summary>
	protected static void ShootAt(GameObject target)
	{
		LevelScene.camera.transform.LookAt(target.transform);
		Tap(GameObject.Find("ShootingBtn").GetComponent<GUITexture>().GetScreenRect().center);
	}

	/// <summary>Waits until the intro shows its Continue button, then presses it.</summary>
	protected static void Continue()
	{
		RunUntil(() => Game.ContinueGameBtn.activeInHierarchy);
		Game.ContinueGame();
	}

	/// <summary>The intro's Continue, then the ride until area 1 is open.</summary>
	protected static void RideToArea1()
	{
		Continue();
		RunUntil(() => GameManager.sendAlert);
	}
}
