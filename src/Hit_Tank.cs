using UnityEngine;

/// <summary>
/// Bullet target for an enemy tank, with its health bar, blast and reward. It works like
/// Hit_Helicopter but has its own gun damage values.
/// </summary>
public class Hit_Tank : AS_BulletHiter
{

	public GUITexture healthBar;
	public GameObject blastParticle;
	public int objectHealth;
	public Material objectBlastMaterial;
	public Material objectBlastMaterialGun;
	public GameObject gunMaterial;

	private int healthDecreaseFactor;
	private float healthBarDecreaseValue;
	public float radius = 1000.0F;
	public float power = 1000.0F;
	private float healthBarDecreaseValueWidth;



	public override void OnHit(RaycastHit hit, AS_Bullet bullet)
	{
		print("hitted to tank");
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
			// This extra point comes on top of healthDecreaseFactor, so gun 0 removes 16 health
			// per hit.
			objectHealth--;

		}
		// if object is less then 0, then blast it

		if (objectHealth <= 0 && GetComponent<EnemyTank>().isActive)
		{
			BlastObject();

		}

	}

	public void DamageTank(int value)
	{
		objectHealth -= healthDecreaseFactor * value;
		// Unlike DamageHeli, the bar here shrinks by the full step times value.
		healthBar.pixelInset = new Rect(healthBar.pixelInset.x, healthBar.pixelInset.y, healthBar.pixelInset.width - (healthBarDecreaseValue * value), healthBar.pixelInset.height);

		// if width value is less then zero, then assign zero
		if (healthBar.pixelInset.width <= 0)
		{
			healthBar.pixelInset = new Rect(0, 0, 0, 0);

		}
		// if object health is greater then zero, then decrease health bu 1
		if (objectHealth > 0)
		{
			objectHealth--;

		}
		// if object is less then 0, then blast it

		if (objectHealth <= 0 && GetComponent<EnemyTank>().isActive)
		{
			BlastObject();

		}

	}



	public void BlastObject()
	{
		// this is for zero health
		healthBar.pixelInset = new Rect(0, 0, 0, 0);
		GetComponent<EnemyTank>().isActive = false;
		// StopCoroutine with a string only stops coroutines that were started by that same name on
		// EnemyTank.
		GetComponent<EnemyTank>().StopCoroutine("CheckAnimations");
		GetComponent<EnemyTank>().CancelInvoke();
		GetComponentInChildren<EnemyShoot>().enabled = false;
		GetComponent<EnemyTank>().enabled = false;
		blastParticle.SetActive(true);
		// this is losing control of the tank object
		GetComponent<Rigidbody>().mass = 10;
		// this is changing the material of egength and gun part of the tank 
		gameObject.GetComponentInChildren<MeshRenderer>().material = objectBlastMaterial;
		gunMaterial.GetComponent<MeshRenderer>().material = objectBlastMaterialGun;
		// ths is making the blast tank to vanish i.e gravity pull
		GetComponent<Rigidbody>().useGravity = true;
		gameObject.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
		GetComponent<Rigidbody>().AddForce(Vector3.up * power);
		print("tank blasted");
		// this foridcating reward screen
		GameManager.EnemyCount++;
		GameManager.enemiesKilled++;
		// Tank kills are worth 200, compared with 500 for a helicopter.
		GameManager.levelReward += 200;
		GameManager._instance.CheckTargets();
		// The tank is removed 5 seconds after the blast, which leaves time for the effects to
		// show.
		Destroy(gameObject, 5f);

	}

	void Start()
	{
		CheckGunPower();

		Invoke("AssignHealthBarValue", 0.5f);
	}

	void CheckGunPower()
	{
		Invoke("CheckCurrentGunPower", 0.1f);
	}


	void AssignHealthBarValue()
	{
		// For example, a 200 pixel bar with gun 0 (33.33) loses about 6 pixels per hit. This runs
		// at 0.5s, after the gun values are set at 0.1s.
		healthBarDecreaseValue = healthBar.pixelInset.width / healthBarDecreaseValueWidth;

	}


	void CheckCurrentGunPower()
	{

		// As with the helicopter, the values are fixed at start, and a gun outside 0 to 8 leaves
		// both at zero.
		switch (GameManager._instance.allPlayerGuns.GetComponent<CurrentGunHandling>().selectedGun)
		{
			#region new calulation

			// grande gun power
			case 0:
				healthDecreaseFactor = 15;
				healthBarDecreaseValueWidth = 33.33f;
				break;
			// blue boy gun power
			case 1:
				healthDecreaseFactor = 20;
				healthBarDecreaseValueWidth = 25;
				break;

			case 2:
				healthDecreaseFactor = 20;
				healthBarDecreaseValueWidth = 25;
				break;

			// gattling gun power
			case 3:
				healthDecreaseFactor = 20;
				healthBarDecreaseValueWidth = 25;
				break;
			// pistol mernian gun power
			case 4:
				healthDecreaseFactor = 20;
				healthBarDecreaseValueWidth = 25;
				break;

			// rapid bmonster gun power
			case 5:
				healthDecreaseFactor = 25;
				healthBarDecreaseValueWidth = 20;
				break;

			// cartel uzi gun power
			case 6:
				healthDecreaseFactor = 25;
				healthBarDecreaseValueWidth = 20;
				break;

			// street defender gun power
			case 7:
				healthDecreaseFactor = 25;
				healthBarDecreaseValueWidth = 20;
				break;
			// shotgun power
			case 8:
				healthDecreaseFactor = 25;
				healthBarDecreaseValueWidth = 20;
				break;

				#endregion
		}
	}

}
