/*
 * Makes an explosive box that blows up after enough hits. It hides its mesh and turns its collider
 * into an enlarged trigger; until the object is destroyed two seconds later, that trigger kills
 * enemies, knocks other boxes loose and sets off blast objects. isAlive lets the blast run once.
 */
using UnityEngine;
using System.Collections;

public class Hit_Rdx : AS_BulletHiter
{

	public GameObject blastParticle;
	public GameObject[] multiBlastParticles;
	public int objectHealth;
	public Material objectBlastMaterial;

	private bool objectBlasted;

	public bool multiBlast;

	public bool isAlive;
	public float radius = 1000.0F;
	public float power = 1000.0F;



	public override void OnHit(RaycastHit hit, AS_Bullet bullet)
	{

		// this is sound when bullet hits an object//
		AddAudio(hit.point);
		// this is getting access to bullethiter object
		base.OnHit(hit, bullet);

		print("hitted");
		if (objectHealth > 0)
		{
			objectHealth--;

		}
		// if object is less then 0, then blast it

		if (objectHealth <= 0)
		{
			BlastObject();
			// Only boxes marked multiBlast have the three delayed particles.
			if (multiBlast)
				StartCoroutine(DoMultiBlast());
		}


	}

	void Start()
	{
		isAlive = true;

	}


	public void BlastObject()
	{
		if (isAlive)
		{
			isAlive = false;

			objectBlasted = true;
			blastParticle.SetActive(true);
			GetComponent<Rigidbody>().mass = 5;
			GetComponent<Rigidbody>().AddExplosionForce(radius, transform.position, power, 3.0F);
			// this is changing the box material to blast material
			gameObject.GetComponent<MeshRenderer>().material = objectBlastMaterial;
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			GetComponent<Rigidbody>().AddForce(Vector3.up * 8);
			gameObject.GetComponent<BoxCollider>().isTrigger = true;
			// Growing each side by 7 units turns the trigger into the blast area that
			// OnTriggerEnter uses; NormaliseObject later sets it back to 1x1x1.
			gameObject.GetComponent<BoxCollider>().size = new Vector3(gameObject.GetComponent<BoxCollider>().size.x + 7, gameObject.GetComponent<BoxCollider>().size.y + 7,
			gameObject.GetComponent<BoxCollider>().size.z + 7);
			print(" heavy blasted");
			Destroy(gameObject, 2f);
			// The rdxBlast sound plays only when soundKey is 0, which is also what GetInt returns
			// if the key is absent.
			if (PlayerPrefs.GetInt("soundKey") == 0)
			{
				GameObject.Find("rdxBlast").GetComponent<AudioSource>().Play();
			}
		}
	}



	/// <summary>
	/// Turns on three extra particles at 0.5, 1.0 and 1.5 seconds after the hit, so the array needs
	/// at least three entries.
	/// </summary>
	IEnumerator DoMultiBlast()
	{
		yield return new WaitForSeconds(0.5f);
		multiBlastParticles[0].SetActive(true);
		yield return new WaitForSeconds(0.5f);
		multiBlastParticles[1].SetActive(true);
		yield return new WaitForSeconds(0.5f);
		multiBlastParticles[2].SetActive(true);
	}

	void NormaliseObject()
	{
		gameObject.GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
	}
	void OnTriggerEnter(Collider other)
	{

		if (other.gameObject.tag == "Enemy" && other.gameObject.GetComponent<DamageManager>())
		{
			other.gameObject.GetComponent<DamageManager>().hp = 0;
			other.gameObject.GetComponent<DamageManager>().healthBar.pixelInset = new Rect(0, 0, 0, 0);
			Invoke("NormaliseObject", 1.5f);

		}


		// Another box is knocked loose only after this one has blasted; it gets gravity, a solid
		// collider and a push, but is not itself blasted.
		if (other.gameObject.tag == "rdxBox" && objectBlasted)
		{
			other.gameObject.GetComponent<Rigidbody>().useGravity = true;
			other.gameObject.GetComponent<BoxCollider>().isTrigger = false;
			other.gameObject.GetComponent<Rigidbody>().mass = 1;
			other.gameObject.GetComponent<Rigidbody>().AddExplosionForce(radius, transform.position, power, 3.0F);
			other.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 100);
			Invoke("NormaliseObject", 1.5f);
		}


		if (other.gameObject.tag == "blastObject")
		{
			other.gameObject.GetComponent<Hit_Object>().BlastObject();
			Invoke("NormaliseObject", 1.5f);

		}


	}
}
