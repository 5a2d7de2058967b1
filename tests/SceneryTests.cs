/*
 * Exercises smaller behaviours, most in a scene the test builds with Scene and Obj and then
 * advances frame by frame; the touch, pause and button-drawing tests load level 1 instead. Input
 * goes in through Input.touches, Input.buttonsHeld and Input.keysDown, and results are read from
 * transforms, the camera's field of view, GUI.drawn and Time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static LevelScene;

/// <summary>Counts the copies of a prefab that wake.</summary>
public class Woken : MonoBehaviour
{
	/// <summary>
	/// Static, so it sums wakes over every copy; a test resets it after its scene loads.
	/// </summary>
	public static int count;
	void Awake() { count++; }
}

/// <summary>Scenery, touch controls, the reload indicator and the in-game quit.</summary>
public class SceneryTests : Play
{
	[Fact]
	public void AJeepDrivesToItsTargetAndStopsOnIt()
	{
		JeepMovement jeep = null;
		Scene("Street", () =>
		{
			jeep = Obj("Jeep").AddComponent<JeepMovement>();
			jeep.target = Obj("JeepTarget").transform;
			jeep.target.position = new Vector3(0, 0, 10);
			jeep.speed = 5;
		});
		Host.Run(1);
		// At speed 5 the jeep is at z 5 after 1 s and, 3 s on, exactly on its target at z 10
		// rather than past it.
		Assert.Equal(5, jeep.transform.position.z, 0);
		Host.Run(3);
		Assert.Equal(new Vector3(0, 0, 10), jeep.transform.position);
	}

	[Fact]
	public void PlayAreaBlastsSoundThenBlastOnceSixSecondsLaterEachCycle()
	{
		PlayAreaBlasts blasts = null;
		Scene("Blasts", () =>
		{
			LevelScene.Build();
			blasts = Obj("Blasts").AddComponent<PlayAreaBlasts>();
			blasts.blastEffect = Obj("Blast");
			blasts.blastEffect.AddComponent<Woken>();
			blasts.blastSound = blasts.gameObject.AddComponent<AudioSource>();
			blasts.blastStartTime = 2;
			blasts.timeToStartAgain = 10;
		});
		// The Blast object built with the scene has already woken, so the count starts from zero
		// here.
		Woken.count = 0;
		Host.Run(2.1f);
		// The sound plays at 2 s and a blast copy wakes 6 s later; the second sound comes by 20.1
		// s and its blast 6 s after that.
		Assert.Equal(1, blasts.blastSound.plays);
		Assert.Equal(0, Woken.count);
		Host.Run(6);
		Assert.Equal(1, Woken.count);
		Assert.True(LevelScene.camera.GetComponent<CameraShakeNew>().shakeDuration > 0);
		Host.Run(12);
		Assert.Equal(2, blasts.blastSound.plays);
		Assert.Equal(1, Woken.count);
		Host.Run(6);
		Assert.Equal(2, Woken.count);
	}

	[Fact]
	public void RespawnsBringTheNextEnemyThreeSecondsLaterUntilAllAreUsed()
	{
		RespawnableEnemies respawn = null;
		Scene("Respawn", () =>
		{
			respawn = Obj("Respawner").AddComponent<RespawnableEnemies>();
			respawn.respawnEnemies = new[] { Obj("E1", null, false), Obj("E2", null, false) };
			respawn.respawnEnemiesGui = new[] { Obj("G1", null, false), Obj("G2", null, false) };
		});
		respawn.RespawnEnemy();
		// The first call shows E1 and G1 between 2.9 and 3.1 s; two more calls with only E2 left
		// bring just E2, and Dispose would fail the test had the extra call thrown.
		Host.Run(2.9f);
		Assert.False(respawn.respawnEnemies[0].activeSelf);
		Host.Run(0.2f);
		Assert.True(respawn.respawnEnemies[0].activeSelf);
		Assert.True(respawn.respawnEnemiesGui[0].activeSelf);
		Assert.False(respawn.respawnEnemies[1].activeSelf);
		respawn.RespawnEnemy();
		respawn.RespawnEnemy();
		Host.Run(3.1f);
		Assert.True(respawn.respawnEnemies[1].activeSelf);
		Assert.True(respawn.respawnEnemiesGui[1].activeSelf);
	}

	[Fact]
	public void TheGroundProbeLetsGoOfItsParentOnlyOnTheGround()
	{
		GameObject probe = null, wall = null, ground = null;
		Scene("Ground", () =>
		{
			GameObject platform = Obj("Platform");
			probe = Obj("Probe", platform);
			probe.AddComponent<BoxCollider>();
			probe.AddComponent<GroundCheck>();
			wall = Obj("Wall", null, false);
			wall.AddComponent<BoxCollider>();
			ground = Obj("Ground", null, false);
			ground.tag = "GroundCollider";
			ground.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
		});
		// An untagged wall touching the probe leaves its parent in place; ground tagged
		// GroundCollider makes it let go on the next frame.
		wall.SetActive(true);
		Host.Step();
		Assert.NotNull(probe.transform.parent);
		ground.SetActive(true);
		Host.Step();
		Assert.Null(probe.transform.parent);
	}

	static Vector2 Button(string name) { return GameObject.Find(name).GetComponent<GUITexture>().GetScreenRect().center; }

	[Fact]
	public void TouchesAimMoveJumpShootAndZoom()
	{
		Level(1);
		RideToArea1();
		GameObject player = LevelScene.player;
		Input.touches = new[] { new Touch { fingerId = 1, position = new Vector2(300, 300), phase = TouchPhase.Began } };
		Host.Step();
		Input.touches = new[] { new Touch { fingerId = 1, position = new Vector2(400, 300), deltaPosition = new Vector2(100, 0), phase = TouchPhase.Moved } };
		Host.Step();
		// A 100-pixel drag turns the player 20° about y, and the next frame with the finger still
		// moving moves it along x.
		Assert.Equal(20, player.transform.localEulerAngles.y, 1);
		float x = player.transform.localPosition.x;
		Host.Step();
		Assert.True(player.transform.localPosition.x > x);
		Input.touches = new Touch[0];

		// Jump held for 0.1 s lifts the player; within 2 s it is back at y 0.
		Input.buttonsHeld.Add("Jump");
		Host.Run(0.1f);
		Input.buttonsHeld.Clear();
		Assert.True(player.transform.localPosition.y > 0);
		Host.Run(2);
		Assert.Equal(0, player.transform.localPosition.y);

		// Each tap on the zoom button flips the field of view between 30 and 60.
		Tap(Button("ZommingBtn"));
		Assert.Equal(30, LevelScene.camera.fieldOfView);
		Tap(Button("ZommingBtn"));
		Assert.Equal(60, LevelScene.camera.fieldOfView);

		Gun gun = player.GetComponentInChildren<Gun>();
		DamageManager soldier = LevelScene.soldiers[0].GetComponent<DamageManager>();
		LevelScene.camera.transform.LookAt(soldier.transform);
		Tap(Button("ShootingBtn"));
		// One tap fires one shot, taking the soldier from 3 hp to 2; a finger kept down for a
		// second fires just once more.
		Assert.Equal(1, gun.shots);
		Assert.Equal(2, soldier.hp);
		// A finger held on the button fires once.
		Input.touches = new[] { new Touch { position = Button("ShootingBtn"), phase = TouchPhase.Began } };
		Host.Run(1);
		Input.touches = new Touch[0];
		Assert.Equal(2, gun.shots);
		Assert.Equal(1, soldier.hp);
	}

	[Fact]
	public void NoTouchReachesThePlayerWhilePaused()
	{
		Level(1);
		RideToArea1();
		// While Gamepause is set, the taps neither shoot nor zoom, and every GUI draw is a
		// Texture2D.
		FPSInputController.Gamepause = true;
		LevelScene.camera.transform.LookAt(LevelScene.soldiers[0].transform);
		Tap(Button("ShootingBtn"));
		Tap(Button("ZommingBtn"));
		Assert.Equal(3, LevelScene.soldiers[0].GetComponent<DamageManager>().hp);
		Assert.Equal(60, LevelScene.camera.fieldOfView);
		Assert.All(GUI.drawn, d => Assert.IsType<Texture2D>(d.Value));
	}

	[Fact]
	public void TheShootButtonIsDrawnToScaleRightOfAndBelowTheCentre()
	{
		Screen.width = 1920;
		Screen.height = 1080;
		Level(1);
		Screen.width = 1280;
		Screen.height = 720;
		// The level's first frame draws at 1920×1080, so the first texture drawn is placed from
		// that screen's centre (960, 540): 2.45 and 0.478 of its 170.64 width to the right and
		// below.
		Rect drawn = GUI.drawn.First(d => d.Value is Texture2D).Key;
		Assert.Equal(170.64f, drawn.width, 2);
		Assert.Equal(960 + 2.45f * 170.64f, drawn.x, 2);
		Assert.Equal(540 + 0.478f * 170.64f, drawn.y, 2);
	}

	[Fact]
	public void TheReloadImageFillsOverItsWaitThenResetsAndStops()
	{
		GunReloadImage reload = null;
		Scene("Reload", () =>
		{
			reload = Obj("Reload").AddComponent<GunReloadImage>();
			reload.loadingImage = reload.gameObject.AddComponent<Image>();
			reload.loadingImage.fillAmount = 0;
			reload.coolingDown = true;
		});
		Host.Run(1.7f);
		// Half filled at 1.7 s; by 3.5 s the fill is back to 0 and the script is disabled.
		Assert.Equal(0.5f, reload.loadingImage.fillAmount, 1);
		Host.Run(1.8f);
		Assert.Equal(0, reload.loadingImage.fillAmount);
		Assert.False(reload.enabled);
	}

	[Fact]
	public void EscapePausesTheGameAndResumesItAndQuitGoesToTheMenu()
	{
		QuitIngame quit = null;
		Scene("QuitLevel", () =>
		{
			LevelScene.Build();
			quit = Obj("Quit").AddComponent<QuitIngame>();
			quit.quitPage = Obj("QuitPage", quit.gameObject);
		});
		Host.Run(0.1f);
		Assert.False(quit.quitPage.activeSelf);
		Input.keysDown.Add(KeyCode.Escape);
		Host.Step();
		Assert.True(quit.quitPage.activeSelf);
		// Escape opens the quit page, sets timeScale to 0 and turns the swipe off, so Time.time
		// stands still over 2 s; a second Escape undoes all three.
		Assert.Equal(0, Time.timeScale);
		Assert.False(LevelScene.view.GetComponent<RotationController>().enabled);
		float time = Time.time;
		Host.Run(2);
		Assert.Equal(time, Time.time);
		Input.keysDown.Add(KeyCode.Escape);
		Host.Step();
		Assert.False(quit.quitPage.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.True(LevelScene.view.GetComponent<RotationController>().enabled);

		quit.ShowPage();
		// QuitApp puts timeScale back to 1, and the Menu loads on the next frame.
		quit.QuitApp();
		Assert.Equal(1, Time.timeScale);
		Host.Step();
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
