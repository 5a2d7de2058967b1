/*
 * Makes an enemy shoot from one spot and then run to the other of two markers, over and over, once
 * the shared alert flag is raised. StartShooting fires a short volley and ends in ChangePlace,
 * which picks the next marker and sets isChanging. Update then moves the enemy there and, on
 * arrival, starts StartShooting again. While standing it keeps facing the object tagged
 * MainCamera.
 */
using UnityEngine;
using System.Collections;

public class EnemyRoaming : MonoBehaviour {

	public Transform Myself;
	private bool isAlert;

	public Transform target1;
	public Transform target2;
	public int speed;
	
	private float distance;

	private bool canLookAt;

	/// <summary>
	/// Stays 0 until HurtAndShootAgain sets it to 2 s, so until then the second shot of a volley
	/// follows the first after a zero wait.
	/// </summary>
	private float shootStartTime;

	private bool isChanging;

	/// <summary>
	/// After the first ChangePlace exactly one of these is true; the first call picks left, which
	/// is target1.
	/// </summary>
	private bool isLeft,isRight;
	
	void Start () {
		if(Myself == null)
		{
			Myself = gameObject.transform;
		}

		isAlert = false;
		canLookAt = true;
	}

	void Update ()
	{
		if(GameManager.sendAlert && isAlert == false)
		{
			isAlert = true;

			Myself.GetComponent<Animator>().SetTrigger("Alert");

			StartCoroutine("StartShooting");
		}

		if(isChanging && isLeft)
		{
			distance = (Vector3.Distance(transform.position, target1.position));
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, target1.position, step);
			
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(target1.eulerAngles.x, target1.eulerAngles.y, target1.eulerAngles.z), Time.deltaTime * speed);
		}
		// Both markers share distance, but each check also needs isChanging and the matching side
		// flag, so a value left from the other leg cannot end a run.
		if(distance <= 1 && isLeft == true && isChanging == true)
		{
			isChanging = false;
			canLookAt = true;

			Myself.GetComponent<Animator>().SetTrigger("shoot");

			StartCoroutine("StartShooting");
		}

		if(isChanging && isRight)
		{
			distance = (Vector3.Distance(transform.position, target2.position));
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, target2.position, step);
			
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(target2.eulerAngles.x, target2.eulerAngles.y, target2.eulerAngles.z), Time.deltaTime * speed);
		}
		if(distance <= 1 && isRight == true && isChanging == true)
		{
			isChanging = false;
			canLookAt = true;

			Myself.GetComponent<Animator>().SetTrigger("shoot");
			StartCoroutine("StartShooting");
		}

		if(canLookAt)
		{
			transform.LookAt(GameObject.FindGameObjectWithTag("MainCamera").transform);
		}
		
	}

	void FireSound()
	{

		// PlayerPrefs.GetInt gives 0 for a missing key, so the sound plays unless soundKey is
		// stored as nonzero.
		if(PlayerPrefs.GetInt("soundKey") == 0)
		{
			GameObject.Find("enemyFire1").GetComponent<AudioSource>().Play();
		}

	}

	public void HurtAndShootAgain()
	{

		// Hits while running are ignored; a hit while standing plays the hurt animation and
		// restarts the volley.
		if(!isChanging)
		{
			shootStartTime = 2.0f;
			gameObject.GetComponent<Animator>().SetTrigger("hurt");
			
			StopCoroutine("StartShooting");
			// Unity will not start a coroutine on an inactive object, hence the check.
			if(this.gameObject.activeInHierarchy)
			StartCoroutine("StartShooting");
		}
	}

	
	IEnumerator StartShooting()
	{
		// Timeline: after 2 s a shot with sound only; after shootStartTime, three real shots 1 s
		// apart, the third hurting the player; 1 s later reload; 3 s later the move.
		yield return new WaitForSeconds(2.0f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		FireSound();

		yield return new WaitForSeconds(shootStartTime);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		FireSound();

		yield return new WaitForSeconds(1.0f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		FireSound();

		yield return new WaitForSeconds(1.0f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		HUD._instance.HurtPlayer(GameManager.PlayerHurtValueForEnemies);
		FireSound();
		yield return new WaitForSeconds(1.0f);
		Myself.GetComponent<Animator>().SetTrigger("reload");


		yield return new WaitForSeconds(3.0f);
		ChangePlace();
	}

	void ChangePlace()
	{
		canLookAt = false;
		isChanging = true;
		Myself.GetComponent<Animator>().SetTrigger("run");

		if(!isLeft)
		{
			isLeft = true;
			isRight = false;
			print ("now left");
		}
		else
		{
			isLeft = false;
			isRight = true;
			print ("now right");
		}
	}

}
