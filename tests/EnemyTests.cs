/*
 * Drives the enemy scripts frame by frame: each test loads level 3 or a scene it builds, keeps
 * only the enemies it is about, advances the clock with Host.Run, Host.Step or RunUntil, and reads
 * triggers, audio plays, hit points, bar widths and the player's Health. ShootAt turns the camera
 * to the target before tapping fire, so hits follow the aim.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static LevelScene;

/// <summary>Soldiers, the tank, the helicopter, crates and explosive boxes.</summary>
public class EnemyTests : Play
{
	/// <summary>Level 3 (3 damage a hurt) with only the named enemies left in area 1.</summary>
	static void LevelWith(params string[] keep)
	{
		Level(3);
		// Only the tank, the explosive box and the soldiers list can be removed, matched by name;
		// with no names given, all of them go, at once rather than at the end of the frame.
		foreach (GameObject enemy in new[] { LevelScene.tank, LevelScene.explosiveBox }.Concat(LevelScene.soldiers).Where(e => !keep.Contains(e.name)))
		{
			Object.DestroyImmediate(enemy);
		}
	}

	static Animator Anim(GameObject go) { return go.GetComponent<Animator>(); }

	[Fact]
	public void APatrolWalksPausesAndTurnsBack()
	{
		LevelWith("Soldier1");
		// Opening area 1 by hand, with the vehicle stopped, skips the ride that sends the alert,
		// so the soldier patrols.
		LevelScene.vehicle.enabled = false;
		LevelScene.area1.SetActive(true);
		GameObject soldier = LevelScene.soldiers[0];
		Host.Run(1.2f);
		// By 1.2 s it has stopped at x -2 with an idle trigger, stays there 4 s, and 1.5 s later
		// walks on past -2.5.
		Assert.Equal(-2, soldier.transform.position.x, 1);
		Assert.Equal("idle", Anim(soldier).triggers.Last());
		Host.Run(4);
		Assert.Equal(-2, soldier.transform.position.x, 1);
		Host.Run(1.5f);
		Assert.Equal("walk", Anim(soldier).triggers.Last());
		Assert.True(soldier.transform.position.x < -2.5f);
	}

	[Fact]
	public void AnAlertedPatrolFiresBurstsThatHurtOnShotsSixAndTwelve()
	{
		LevelWith("Soldier1");
		RunUntil(() => GameManager.sendAlert);
		GameObject soldier = LevelScene.soldiers[0];
		Host.Step();
		Assert.Contains("shootIdle", Anim(soldier).triggers);
		Host.Run(2.9f);
		// Five shots in 2.9 s do no harm; the sixth, in the next 0.5 s, takes level 3's 3 points
		// (100 → 97), and the twelfth takes 3 more before the soldier reloads.
		Assert.Equal(100, Health);
		Assert.Equal(5, Anim(soldier).triggers.Count(t => t == "shoot"));
		Host.Run(0.5f);
		Assert.Equal(97, Health);
		Host.Run(1.3f);
		Assert.Equal(94, Health);
		Assert.Equal(12, Anim(soldier).triggers.Count(t => t == "shoot"));
		Assert.Equal("reload", Anim(soldier).triggers.Last());
	}

	[Fact]
	public void ARoamingSoldierFiresFromCoverThenRunsToTheOther()
	{
		Level(3);
		LevelScene.vehicle.enabled = false;
		LevelScene.area2.SetActive(true);
		// Setting the alert by hand while area 2 opens makes the roaming soldier fire at once,
		// twice in 2.1 s.
		GameManager.sendAlert = true;
		GameObject soldier = LevelScene.roamingSoldier;
		Host.Run(2.1f);
		Assert.Equal(new[] { "Alert", "shoot", "shoot" }, Anim(soldier).triggers);
		Assert.Equal(2, GameObject.Find("enemyFire1").GetComponent<AudioSource>().plays);
		Host.Run(2);
		Assert.Equal(97, Health);
		Host.Run(4);
		Assert.Equal("run", Anim(soldier).triggers.Last());
		Host.Run(1.5f);
		Assert.InRange(soldier.transform.position.x, -4, -3);
		Assert.Equal("shoot", Anim(soldier).triggers.Last());
	}

	[Fact]
	public void ShotSoldiersAreHurtThenDieOnceAndCount()
	{
		LevelWith("Soldier1");
		RunUntil(() => GameManager.sendAlert);
		Host.Step();
		GameObject soldier = LevelScene.soldiers[0];
		DamageManager damage = soldier.GetComponent<DamageManager>();
		ShootAt(soldier);
		// Each hit takes 1 of 3 hp and the bar keeps that share: 2/3 of 200 is about 133.3.
		Assert.Equal(2, damage.hp);
		Assert.Equal(133.3f, damage.healthBar.pixelInset.width, 1);
		Assert.Equal("hurt", Anim(soldier).triggers.Last());
		ShootAt(soldier);
		ShootAt(soldier);
		Host.Step();
		Assert.Equal("die", Anim(soldier).triggers.Last());
		Assert.Equal(1, GameManager.enemiesKilled);
		Assert.Equal(1, GameManager.EnemyCount);
		ShootAt(soldier);
		// More damage on the dead soldier must not count a second death: after 5 s the kills and
		// die triggers are still 1, and it has not hurt the player.
		damage.hp = 0;
		Host.Run(5);
		Assert.Equal(1, GameManager.enemiesKilled);
		Assert.Equal(1, Anim(soldier).triggers.Count(t => t == "die"));
		Assert.Equal(100, Health);
	}

	[Fact]
	public void TheTankFiresAfterTheAlertAndEachShotHurtsOnceWithTheShake()
	{
		LevelWith("Tank");
		RunUntil(() => GameManager.sendAlert);
		// The tank fires about 1.1 s after the alert; its hurt of 8 lands in the next 0.5 s with
		// the camera shake, and the next one within 7.5 s more.
		Host.Run(1.1f);
		Assert.NotNull(GameObject.Find("CannonFlash"));
		Assert.Equal(1, GameObject.Find("tankShoot").GetComponent<AudioSource>().plays);
		Assert.Equal(100, Health);
		Host.Run(0.5f);
		Assert.Equal(92, Health);
		Assert.True(LevelScene.camera.GetComponent<CameraShakeNew>().shakeDuration > 0);
		Host.Run(7.5f);
		Assert.Equal(84, Health);
		Assert.Equal(2, GameObject.Find("tankShoot").GetComponent<AudioSource>().plays);
	}

	[Fact]
	public void TheTankTakesTheSelectedGunsDamageThenBlastsOnceForItsReward()
	{
		PlayerPrefs.SetInt("currentGunSelected", 5);
		LevelWith("Tank");
		RunUntil(() => GameManager.sendAlert);
		// Shot down between its first shot and the hurt that follows it.
		RunUntil(() => GameObject.Find("tankShoot").GetComponent<AudioSource>().plays == 1);
		Hit_Tank tank = LevelScene.tank.GetComponent<Hit_Tank>();
		ShootAt(LevelScene.tank);
		// Gun 5, saved before the load, takes 26 of 100 and leaves the bar at 190; DamageTank(2)
		// takes 51 more (→ 23) and brings the bar to 170.
		Assert.Equal(74, tank.objectHealth);
		Assert.Equal(190, tank.healthBar.pixelInset.width, 1);
		tank.DamageTank(2);
		Assert.Equal(23, tank.objectHealth);
		Assert.Equal(170, tank.healthBar.pixelInset.width, 1);
		ShootAt(LevelScene.tank);
		Assert.False(LevelScene.tank.GetComponent<EnemyTank>().isActive);
		Assert.True(tank.blastParticle.activeSelf);
		Assert.Equal(0, tank.healthBar.pixelInset.width);
		// Damage after the blast must not pay again: the reward stays 200 and the kills 1.
		tank.DamageTank(1);
		Assert.Equal(200, GameManager.levelReward);
		Assert.Equal(1, GameManager.enemiesKilled);
		float health = Health;
		Host.Run(5.1f);
		// By 5.1 s the tank object is destroyed, which Unity reads as false, and the shot it fired
		// before the kill never hurts.
		Assert.False(LevelScene.tank);
		Assert.Equal(health, Health);
	}

	[Fact]
	public void GunZeroTakesSixteenFromTheTank()
	{
		LevelWith("Tank");
		RunUntil(() => GameManager.sendAlert);
		// Gun 0, what GetInt gives with no gun saved, takes 16 of 100 before the tank's first
		// hurt.
		Host.Run(0.6f);
		ShootAt(LevelScene.tank);
		Assert.Equal(84, LevelScene.tank.GetComponent<Hit_Tank>().objectHealth);
	}

	/// <summary>An enemy helicopter in area 1 that flies in from far off.</summary>
	static GameObject Helicopter()
	{
		LevelScene.Build();
		GameObject heli = Obj("Helicopter", LevelScene.area1);
		// It starts at z 100, heads for z 60, settles at the stop point z 55 and later moves 10
		// aside; gravity stays off until it is shot down.
		heli.transform.position = new Vector3(0, 10, 100);
		heli.AddComponent<BoxCollider>().size = new Vector3(4, 2, 4);
		heli.AddComponent<Rigidbody>().useGravity = false;
		heli.AddComponent<MeshRenderer>();
		heli.AddComponent<Animator>();
		HelicopterAi ai = heli.AddComponent<HelicopterAi>();
		ai.target = Obj("HeliTarget", LevelScene.area1).transform;
		ai.target.position = new Vector3(0, 10, 60);
		ai.reachedTarget = Obj("HeliStop", LevelScene.area1).transform;
		ai.reachedTarget.position = new Vector3(0, 8, 55);
		ai.changeTarget = Obj("HeliSide", LevelScene.area1).transform;
		ai.changeTarget.position = new Vector3(10, 8, 55);
		ai.speed = 10;
		ai.smoothPosition = 5;
		ai.smoothRotation = 2;
		ai.guns = new[] { Obj("HeliGun", heli) };
		ai.guns[0].AddComponent<EnemyShoot>();
		Hit_Helicopter hit = heli.AddComponent<Hit_Helicopter>();
		hit.objectHealth = 4;
		hit.healthBar = Obj("HeliHealth", heli).AddComponent<GUITexture>();
		hit.healthBar.pixelInset = new Rect(0, 0, 200, 10);
		hit.blastParticle = Obj("HeliBlast", heli, false);
		return heli;
	}

	[Fact]
	public void TheHelicopterSettlesThenFiresThreeShotsAtEachSide()
	{
		Scene("HeliLevel", () => Helicopter());
		LevelScene.vehicle.enabled = false;
		LevelScene.area1.SetActive(true);
		RunUntil(() => Health < 100);
		Host.Run(1.1f);
		// Each pass is three shots of 4: 1.1 s after the first hurt, health is 88 with the
		// helicopter at z 55; after 3 quiet seconds it is 76, fired from x 10.
		Assert.Equal(88, Health);
		Assert.Equal(55, GameObject.Find("Helicopter").transform.position.z, 0);
		Host.Run(3);
		Assert.Equal(88, Health);
		Host.Run(3);
		Assert.Equal(76, Health);
		Assert.Equal(10, GameObject.Find("Helicopter").transform.position.x, 0);
	}

	[Fact]
	public void TheHelicopterFallsOnceShotDownForItsReward()
	{
		Scene("HeliLevel", () => Helicopter());
		LevelScene.vehicle.enabled = false;
		LevelScene.area1.SetActive(true);
		Game.currentArea = 1;
		GameObject heli = GameObject.Find("Helicopter");
		// Shot down in the middle of a pass, after its first three shots, before the third hurts.
		RunUntil(() => Health < 100);
		Host.Run(0.55f);
		Hit_Helicopter hit = heli.GetComponent<Hit_Helicopter>();
		// 0.55 s after the first hurt, a shot takes 2 of its 4 hp, while the bar moves only from
		// 200 to 199.6.
		ShootAt(heli);
		Assert.Equal(2, hit.objectHealth);
		Assert.Equal(199.6f, hit.healthBar.pixelInset.width, 2);
		hit.DamageHeli(2);
		Assert.False(heli.GetComponent<HelicopterAi>().isActive);
		Assert.True(heli.GetComponent<Rigidbody>().useGravity);
		Assert.True(hit.blastParticle.activeSelf);
		ShootAt(heli);
		Assert.Equal(500, GameManager.levelReward);
		Assert.Equal(1, GameManager.EnemyCount);
		// Its guns play tankShoot: three plays, none in the next 10 s, and of those three shots
		// only two hurt (100 → 92).
		AudioSource shots = GameObject.Find("tankShoot").GetComponent<AudioSource>();
		Assert.Equal(3, shots.plays);
		Host.Run(10);
		Assert.Equal(3, shots.plays);
		Assert.Equal(92, Health);
	}

	[Fact]
	public void ACrateBlastsWhenItsHealthRunsOut()
	{
		LevelWith();
		RunUntil(() => GameManager.sendAlert);
		GameObject crate = Obj("Crate", LevelScene.area1);
		crate.transform.position = new Vector3(0, 0, 45);
		crate.AddComponent<BoxCollider>();
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<MeshRenderer>();
		Hit_Object hit = crate.AddComponent<Hit_Object>();
		hit.objectHealth = 2;
		hit.blastParticle = Obj("CrateBlast", crate, false);
		hit.objectBlastMaterial = new Material();
		// Two shots: the first leaves the blast hidden, the second shows it, puts on the blast
		// material and pushes the crate up.
		ShootAt(crate);
		Assert.False(hit.blastParticle.activeSelf);
		ShootAt(crate);
		Assert.True(hit.blastParticle.activeSelf);
		Assert.Same(hit.objectBlastMaterial, crate.GetComponent<MeshRenderer>().material);
		Assert.True(crate.GetComponent<Rigidbody>().force.y > 0);
	}

	[Fact]
	public void AnExplosiveBoxBlastsOnceAndSetsOffWhatIsInside()
	{
		LevelWith("ExplosiveBox", "Soldier1", "Soldier2");
		RunUntil(() => GameManager.sendAlert);
		GameObject box = LevelScene.explosiveBox;
		Hit_Rdx rdx = box.GetComponent<Hit_Rdx>();
		rdx.multiBlast = true;
		rdx.multiBlastParticles = new[] { Obj("P0", box, false), Obj("P1", box, false), Obj("P2", box, false) };
		GameObject other = Obj("OtherBox", LevelScene.area1);
		other.transform.position = new Vector3(4, 0, 36);
		other.tag = "rdxBox";
		other.AddComponent<BoxCollider>().isTrigger = true;
		other.AddComponent<Rigidbody>().useGravity = false;
		GameObject crate = Obj("Crate", LevelScene.area1);
		crate.transform.position = new Vector3(0, 0, 38);
		crate.tag = "blastObject";
		crate.AddComponent<BoxCollider>();
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<MeshRenderer>();
		crate.AddComponent<Hit_Object>().blastParticle = Obj("CrateBlast", crate, false);
		// The second soldier already touches the box when it blasts.
		LevelScene.soldiers[1].transform.position = new Vector3(2, 0, 39);
		Host.Step();

		ShootAt(box);
		// The shot blasts the box at once: it is no longer alive, its collider becomes a trigger 8
		// wide, and rdxBlast plays once.
		Assert.False(rdx.isAlive);
		Assert.True(box.GetComponent<BoxCollider>().isTrigger);
		Assert.Equal(8, box.GetComponent<BoxCollider>().size.x);
		Assert.Equal(1, GameObject.Find("rdxBlast").GetComponent<AudioSource>().plays);
		// On the next frame the blast catches Soldier2 (0 hp) but not Soldier1 (3 hp), drops the
		// other box as a solid body and sets off the crate.
		Host.Step();
		Assert.Equal(0, LevelScene.soldiers[1].GetComponent<DamageManager>().hp);
		Assert.Equal(3, LevelScene.soldiers[0].GetComponent<DamageManager>().hp);
		Assert.True(other.GetComponent<Rigidbody>().useGravity);
		Assert.False(other.GetComponent<BoxCollider>().isTrigger);
		Assert.NotNull(GameObject.Find("CrateBlast"));
		Host.Step();
		Assert.Equal(1, GameManager.enemiesKilled);
		Assert.False(rdx.multiBlastParticles[0].activeSelf);
		// Particle 0 shows by 0.5 s and particle 2 by 1.5 s, with no second blast sound; the box
		// is gone by 2.1 s.
		Host.Run(0.5f);
		Assert.True(rdx.multiBlastParticles[0].activeSelf);
		Assert.False(rdx.multiBlastParticles[2].activeSelf);
		Host.Run(1);
		Assert.True(rdx.multiBlastParticles[2].activeSelf);
		Assert.Equal(1, GameObject.Find("rdxBlast").GetComponent<AudioSource>().plays);
		Host.Run(0.6f);
		Assert.False(box);
	}
}
