/*
 * Handles bullet hits on a destructible prop. Each hit takes one point of health, and at zero the
 * prop shows its blast particle, is pushed by physics and gets the blast material.
 */
using UnityEngine;

public class Hit_Object : AS_BulletHiter
{

	public GameObject blastParticle;
	public int objectHealth;
	public Material objectBlastMaterial;

	public float radius = 1000.0F;
	public float power = 1000.0F;


	#region implemented abstract members of AS_BulletHiter

	public override void OnHit(RaycastHit hit, AS_Bullet bullet)
	{

		AddAudio(hit.point);
		base.OnHit(hit, bullet);
		print("hitted");
		if (objectHealth > 0)
		{
			objectHealth--;

		}
		// Health stays at zero, so every later hit calls BlastObject again.
		if (objectHealth <= 0)
		{
			BlastObject();
		}
	}

	#endregion



	void Update()
	{
	}
	public void BlastObject()
	{
		if (blastParticle)
		{
			blastParticle.SetActive(true);
		}

		GetComponent<Rigidbody>().mass = 100;
		GetComponent<Rigidbody>().AddExplosionForce(radius, transform.position, power, 3.0F);
		gameObject.GetComponent<MeshRenderer>().material = objectBlastMaterial;
		GetComponent<Rigidbody>().AddForce(Vector3.up * 1000);
	}
}
