// The host's part: wires the objects of a level scene as the game's scripts expect them, as a
// Unity scene holds them, and the small scenes the level goes on to.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class LevelScene
{
	public static GameManager gameManager;
	public static HUD hud;
	public static HelicopterManager vehicle;
	public static GameObject player, view, area1, area2, explosiveBox, roamingSoldier;
	public static Camera camera;
	public static GameObject[] soldiers;
	public static GameObject tank;

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) { go.transform.SetParent(parent.transform, false); }
		go.SetActive(active);
		return go;
	}

	static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static Text TypedText(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		Add<TextTyper>(go).enabled = false;
		return Add<Text>(go);
	}

	static GUITexture Bar(string name, GameObject parent)
	{
		GUITexture bar = Add<GUITexture>(Obj(name, parent));
		bar.pixelInset = new Rect(0, 0, 200, 10);
		return bar;
	}

	static GameObject Box(string name, GameObject parent, Vector3 position, string tag)
	{
		GameObject go = Obj(name, parent, position);
		go.tag = tag;
		Add<BoxCollider>(go);
		return go;
	}

	static void Soldier(GameObject go)
	{
		EnemyPatrol patrol = Add<EnemyPatrol>(go);
		patrol.target1 = Obj(go.name + "Left", go.transform.parent.gameObject, go.transform.localPosition + new Vector3(-2, 0, 0)).transform;
		patrol.target2 = Obj(go.name + "Right", go.transform.parent.gameObject, go.transform.localPosition + new Vector3(2, 0, 0)).transform;
		patrol.speed = 1;
		patrol.rotationSpeed = 2;
		patrol.yRot = 180;
		Add<Animator>(go);
		DamageManager damage = Add<DamageManager>(go);
		damage.healthBar = Bar(go.name + "Health", go);
		Add<EnemyShoot>(Obj("Gun", go)).muzzleFlash = Obj("MuzzleFlash", go, false);
	}

	/// <summary>A level: the intro and HUD, the vehicle's ride through two areas, the player with
	/// the camera and guns; in area 1 an explosive box, two soldiers and a tank, in area 2 a
	/// soldier who runs between covers.</summary>
	public static void Build()
	{
		GameObject hudObj = Obj("HUD");
		hud = Add<HUD>(hudObj);
		hud.healthBar = Add<Image>(Obj("HealthBar", hudObj));
		hud.bloodSplatter = Add<Image>(Obj("BloodSplatter", hudObj));
		hud.shootButton = Add<Image>(Obj("ShootButton", hudObj));
		hud.zoomBtn = Add<Image>(Obj("ZoomButton", hudObj));
		hud.gunChangeButton = Add<Image>(Obj("GunChangeButton", hudObj));
		hud.weaponDisplay = Add<Image>(Obj("WeaponDisplay", hudObj));
		hud.bulletsText = Add<Text>(Obj("BulletsText", hudObj));
		hud.cursor1 = Obj("Cursor1", hudObj);
		hud.cursor2 = Obj("Cursor2", hudObj);
		hud.cursor3 = Obj("Cursor3", hudObj);

		GameObject vehicleObj = Obj("Vehicle");
		Add<Animator>(Obj("Driver", vehicleObj)).tag = "driver";
		view = Obj("View", vehicleObj, new Vector3(0, 1, 0));
		Add<RotationController>(view);
		player = Obj("Player", view);
		Add<FPSInputController>(player);
		Add<GunHanddle>(player);
		Add<Animator>(player);
		player.GetComponent<FPSInputController>().ShootingBt = new Texture2D();
		GameObject cameraObj = Obj("Main Camera", player, new Vector3(0, 0.6f, 0));
		cameraObj.tag = "MainCamera";
		camera = Add<Camera>(cameraObj);
		Add<CameraShakeNew>(cameraObj);
		Add<CamZoom>(cameraObj);
		GameObject guns = Obj("Guns", player);
		CurrentGunHandling gunHandling = Add<CurrentGunHandling>(guns);
		gunHandling.guns = Enumerable.Range(0, 9).Select(i => Obj("Gun" + i, guns)).ToArray();
		foreach (GameObject gun in gunHandling.guns)
		{
			Add<Gun>(gun);
			Add<BulletPointRayCast>(Obj("BulletPoint", gun));
		}

		GameObject controls = Obj("MobileControlls");
		GUITexture shoot = Add<GUITexture>(Obj("ShootingBtn", controls, new Vector3(0.85f, 0.25f, 0)));
		shoot.pixelInset = new Rect(-60, -60, 120, 120);
		GUITexture zoom = Add<GUITexture>(Obj("ZommingBtn", controls, new Vector3(0.85f, 0.6f, 0)));
		zoom.pixelInset = new Rect(-50, -50, 100, 100);
		foreach (string sound in new[] { "tankShoot", "rdxBlast", "enemyFire1" }) { Add<AudioSource>(Obj(sound)); }
		Add<gameConfigs>(Obj("gameConfigs"));

		GameObject world = Obj("World");
		area1 = Obj("Area1", world, false);
		explosiveBox = Box("ExplosiveBox", area1, new Vector3(2, 0, 38), "rdxBox");
		Add<Rigidbody>(explosiveBox).useGravity = false;
		Add<MeshRenderer>(explosiveBox);
		Hit_Rdx rdx = Add<Hit_Rdx>(explosiveBox);
		rdx.objectHealth = 1;
		rdx.blastParticle = Obj("RdxBlast", explosiveBox, false);
		soldiers = new[] { Box("Soldier1", area1, new Vector3(-3, 0, 40), "Enemy"), Box("Soldier2", area1, new Vector3(3, 0, 40), "Enemy") };
		foreach (GameObject soldier in soldiers) { Soldier(soldier); }

		tank = Box("Tank", area1, new Vector3(0, 0, 50), "Untagged");
		tank.GetComponent<BoxCollider>().size = new Vector3(3, 2, 5);
		Add<Rigidbody>(tank);
		Add<EnemyTank>(tank);
		Add<MeshRenderer>(Obj("Body", tank));
		Add<EnemyShoot>(Obj("Cannon", tank)).muzzleFlash = Obj("CannonFlash", tank, false);
		Hit_Tank hitTank = Add<Hit_Tank>(tank);
		hitTank.objectHealth = 100;
		hitTank.healthBar = Bar("TankHealth", tank);
		hitTank.blastParticle = Obj("TankBlast", tank, false);
		hitTank.gunMaterial = Obj("TankGun", tank);
		Add<MeshRenderer>(hitTank.gunMaterial);

		area2 = Obj("Area2", world, false);
		roamingSoldier = Box("RoamingSoldier", area2, new Vector3(0, 0, 80), "Enemy");
		EnemyRoaming roaming = Add<EnemyRoaming>(roamingSoldier);
		roaming.target1 = Obj("CoverLeft", area2, new Vector3(-4, 0, 80)).transform;
		roaming.target2 = Obj("CoverRight", area2, new Vector3(4, 0, 80)).transform;
		roaming.speed = 2;
		Add<Animator>(roamingSoldier);
		Add<DamageManager>(roamingSoldier).healthBar = Bar("RoamingHealth", roamingSoldier);
		Add<EnemyShoot>(Obj("Gun", roamingSoldier));

		vehicle = Add<HelicopterManager>(vehicleObj);
		vehicle.area = 1;
		vehicle.wayPointList = new[] { Obj("WayPoint1", world, new Vector3(0, 0, 10)).transform, Obj("WayPoint2", world, new Vector3(0, 0, 30)).transform };
		vehicle.wayPointListArea2 = new[] { Obj("WayPoint3", world, new Vector3(0, 0, 60)).transform };
		vehicle.area2TweenObj = Obj("Area2Stop", world, new Vector3(0, 0, 62));
		vehicle.wayPointListArea3 = vehicle.wayPointListArea4 = vehicle.wayPointListArea5 = new Transform[0];
		vehicle.area1TweenObj = Obj("Area1Stop", world, new Vector3(0, 0, 31));
		vehicle.totalAreas = new[] { area1, area2 };

		GameObject managerObj = Obj("GameManager");
		gameManager = Add<GameManager>(managerObj);
		gameManager.allTargetsList = new[] { 3, 1 };
		gameManager.mainHelicopter = vehicleObj;
		gameManager.mainPlayer = player;
		gameManager.allPlayerGuns = guns;
		gameManager._hud = hudObj;
		gameManager.fadeBg = Obj("FadeBg", managerObj);
		gameManager.victoryAnimation = Obj("Victory", managerObj, false);
		gameManager.levelIntroObjects = Obj("LevelIntro", managerObj);
		gameManager.levelIntroImage = Add<Image>(Obj("IntroImage", gameManager.levelIntroObjects));
		gameManager.levelNameText = TypedText("LevelName", gameManager.levelIntroObjects);
		gameManager.levelIntroText = TypedText("IntroText", gameManager.levelIntroObjects);
		gameManager.ContinueGameBtn = Obj("ContinueButton", gameManager.levelIntroObjects);
		gameManager.levelIntroObjects2 = Obj("LevelIntro2", managerObj, false);
		gameManager.levelIntroImage2 = Add<Image>(Obj("IntroImage2", gameManager.levelIntroObjects2));
		gameManager.levelIntroText2 = TypedText("IntroText2", gameManager.levelIntroObjects2);
		gameManager.ContinueTutorialBtn = Obj("ContinueTutorialButton", gameManager.levelIntroObjects2);
		gameManager.level4Popup = Obj("Level4Popup", managerObj, false);
		gameManager.level4Popup.transform.localPosition = new Vector3(0, -700, 0);
		gameManager.level3HelpObjects = Obj("Level3Help", managerObj, false);
		gameManager.numberOfBulletsObj = Obj("BulletsHelp", managerObj, false);
		gameManager.healthObj = Obj("HealthHelp", managerObj, false);
		gameManager.reloadImage = Add<Image>(Obj("ReloadImage", managerObj));
		gameManager.tutorialLevelCompletePopup1 = Obj("TutorialPopup1", managerObj, false);
		gameManager.tutorialLevelCompletePopup2 = Obj("TutorialPopup2", managerObj, false);
	}

	/// <summary>The level scene under the level's own and the tutorials' names, and the scenes it
	/// goes on to.</summary>
	public static void Register()
	{
		foreach (string name in new[] { "GamePlay", "TutorialHelp1", "TutorialHelp2" }) { Host.RegisterScene(name, Build); }
		Host.RegisterScene("Loading", () => Add<Loading>(Obj("Loading")));
		Host.RegisterScene("LevelCompleted", () =>
		{
			LevelComplete complete = Add<LevelComplete>(Obj("LevelComplete"));
			complete.totalMoneyTxt = Add<Text>(Obj("TotalMoney"));
			complete.freeGiftPopup = Obj("FreeGiftPopup", Obj("Canvas", null, new Vector3(400, 240, 0)), false);
			complete.freeGiftPopup.transform.localPosition = new Vector3(0, 700, 0);
			Add<GiftPage>(complete.freeGiftPopup).giftText = Add<Text>(Obj("GiftText", complete.freeGiftPopup));
		});
	}
}
