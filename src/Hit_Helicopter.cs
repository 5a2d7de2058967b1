using UnityEngine;

/// <summary>
/// Bullet target for an enemy helicopter: each hit lowers objectHealth and shrinks the health bar,
/// and at zero health the helicopter blasts, falls and counts as a kill.
/// </summary>
public class Hit_Helicopter : AS_BulletHiter
{


	public GUITexture healthBar;
	public GameObject blastParticle;
	public int objectHealth;
	public Material objectBlastMaterial;

	private int healthDecreaseFactor;
	private float healthBarDecreaseValue;

	public float radius = 1000.0F;
	public float power = 1000.0F;


	private float healthBarDecreaseValueWidth;


	public override void OnHit(RaycastHit hit, AS_Bullet bullet)
	{

		// this is sound when bullet hits an object//
		AddAudio(hit.point);
		// this is getting access to bullethiter object
		base.OnHit(hit, bullet);

		// this is decreasing health of enemy objects
		objectHealth -= healthDecreaseFactor;
		// this is decreasing width of its healthbar
		healthBar.pixelInset = new Rect(healthBar.pixelInset.x, healthBar.pixelInset.y, (healthBar.pixelInset.width - (healthBarDecreaseValue)), healthBar.pixelInset.height);

		// if width value is less then zero, then assign zero
		if (healthBar.pixelInset.width <= 0)
		{
			healthBar.pixelInset = new Rect(0, 0, 0, 0);

		}
		// if object health is greater then zero, then decrease health bu 1
		if (objectHealth > 0)
		{
			// This extra point comes on top of healthDecreaseFactor, so gun 0 really removes 2
			// health per hit.
			objectHealth--;

		}
		// if object is less then 0, then blast it

		if (objectHealth <= 0 && GetComponent<HelicopterAi>().isActive)
		{
			BlastObject();
		}

	}

	public void DamageHeli(int value)
	{
		objectHealth -= healthDecreaseFactor * value;
		// Here the bar shrinks by only half the step per unit of value, while health drops by the
		// full factor times value, so the bar and health can drift apart.
		healthBar.pixelInset = new Rect(healthBar.pixelInset.x, healthBar.pixelInset.y, (healthBar.pixelInset.width - (healthBarDecreaseValue * value / 2)), healthBar.pixelInset.height);
		print("health value of heli " + healthBarDecreaseValue * value);


		if (healthBar.pixelInset.width <= 0)
		{
			healthBar.pixelInset = new Rect(0, 0, 0, 0);

		}
		if (objectHealth > 0)
		{
			objectHealth--;

		}
		if (objectHealth <= 0 && GetComponent<HelicopterAi>().isActive)
		{
			BlastObject();
		}
		print("+++++++++++++ health only for helicopter is " + objectHealth);
	}



	void Start()
	{
		// The order of these delays matters, because the gun values must be set before the bar
		// step is computed from them.
		Invoke("AssignHealthBarValue", 0.5f);
		Invoke("CheckCurrentGunPower", 0.1f);

	}

	void AssignHealthBarValue()
	{
		// Per-hit bar shrink is the bar's starting width split into healthBarDecreaseValueWidth
		// steps; for example a 200 pixel bar with gun 0 (500) loses 0.4 pixels per hit. This runs
		// at 0.5s so the gun values set at 0.1s are already in place.
		healthBarDecreaseValue = healthBar.pixelInset.width / healthBarDecreaseValueWidth;

	}



	public void BlastObject()
	{
		GetComponent<HelicopterAi>().isActive = false;
		GetComponent<HelicopterAi>().enabled = false;
		GetComponent<HelicopterAi>().StopCoroutine("HelicopterBehaviour");
		GetComponent<HelicopterAi>().CancelInvoke();
		blastParticle.SetActive(true);
		// this is losing control of hte heli object
		GetComponent<Rigidbody>().mass = 10;
		// this is changing hte material
		gameObject.GetComponent<MeshRenderer>().material = objectBlastMaterial;
		// this is applying physics to the hte heli
		GetComponent<Rigidbody>().useGravity = true;
		GetComponent<Animator>().enabled = false;
		gameObject.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
		GetComponent<Rigidbody>().AddForce(-Vector3.up * 5000);

		// this is for zero health
		healthBar.pixelInset = new Rect(0, 0, 0, 0);
		// this is changing rotation of the blast heli according to hte situation like it will fall down
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + 20), Time.deltaTime * 10);


		if (GetComponent<iTween>() != null)
		{
			DestroyImmediate(GetComponent<iTween>());
		}
		if (GetComponent<iTween>() != null)
		{
			DestroyImmediate(GetComponent<iTween>());
		}
		if (GetComponent<iTween>() != null)
		{
			DestroyImmediate(GetComponent<iTween>());
		}
		// this is for reward screen
		GameManager.EnemyCount++;
		GameManager.enemiesKilled++;
		GameManager.levelReward += 500;
		GameManager._instance.CheckTargets();
	}


	void CheckCurrentGunPower()
	{

		// The gun is read only once at start, so the damage values stay as they were even if the
		// player changes gun later. A selectedGun outside 0 to 8 leaves both values at zero.
		switch (GameManager._instance.allPlayerGuns.GetComponent<CurrentGunHandling>().selectedGun)
		{

			case 0:
				healthDecreaseFactor = 1;
				healthBarDecreaseValueWidth = 500;
				break;
			case 1:
				healthDecreaseFactor = 2;
				healthBarDecreaseValueWidth = 350;
				break;

			case 2:
				healthDecreaseFactor = 4;
				healthBarDecreaseValueWidth = 250;
				break;

			case 3:
				healthDecreaseFactor = 4;
				healthBarDecreaseValueWidth = 250;
				break;
			case 4:
				healthDecreaseFactor = 4;
				healthBarDecreaseValueWidth = 250;
				break;

			case 5:
				healthDecreaseFactor = 25;
				healthBarDecreaseValueWidth = 20;
				break;


			case 6:
				healthDecreaseFactor = 4;
				healthBarDecreaseValueWidth = 250;
				break;


			case 7:
				healthDecreaseFactor = 4;
				healthBarDecreaseValueWidth = 250;
				break;
			case 8:
				healthDecreaseFactor = 4;
				healthBarDecreaseValueWidth = 250;
				break;
		}
	}


}
