/*
 * Walks an enemy back and forth between two marker transforms and, once the shared alert flag is
 * raised, switches it to an endless shooting loop. Update moves the enemy and picks its state from
 * three flags. The idle coroutines pause at each end and then set the flag for the opposite leg,
 * so walking and pausing alternate. The alert branch clears both walk flags and stops the idle
 * coroutines so nothing restarts walking, then starts StartShooting, which restarts itself after
 * each volley. All animation goes through triggers on the Animator found on Myself.
 */
using UnityEngine;
using System.Collections;

public class EnemyPatrol : MonoBehaviour {

	/// <summary>
	/// Transform whose Animator receives every trigger; Start falls back to this object when it is
	/// unset.
	/// </summary>
	public Transform Myself;

	public Transform target1;
	public Transform target2;
	public int speed;
	public int rotationSpeed;
	/// <summary>
	/// Local y angle the enemy eases toward whenever neither walk flag is set.
	/// </summary>
	public float yRot;

	/// <summary>
	/// Last measured distance to whichever marker is being walked to; the arrival checks read it.
	/// </summary>
	private float distance;

	private bool isAlert;
	private bool isWalkingLeft;
	private bool isWalkingRight;

	/// <summary>
	/// Delay before the first shot of each volley, set to 2 s in Start and in HurtAndShootAgain.
	/// </summary>
	private float shootStartTime;

	void Start () {
		if(Myself == null)
		{
			Myself = gameObject.transform;
		}

		isWalkingLeft = false;
		// The first leg heads for target2.
		isWalkingRight = true;
		isAlert = false;

		shootStartTime = 2.0f;
	}

	void Update ()
	{
		if(isWalkingLeft)
		{
			distance = (Vector3.Distance(transform.position, target1.position));
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, target1.position, step);
			
			// Lerp with t = deltaTime * rotationSpeed eases toward the marker's rotation; at 60
			// fps with rotationSpeed 6, t is 0.1, so each frame closes a tenth of the remaining
			// angle.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(target1.eulerAngles.x, target1.eulerAngles.y, target1.eulerAngles.z), Time.deltaTime * rotationSpeed);
		}
		// Coming within one unit ends the leg; the coroutine sets the other walk flag only after
		// its pause, so the two legs never run at once.
		if(distance <= 1 && isWalkingLeft == true)
		{
			isWalkingLeft = false;
			StartCoroutine("idleAnimationsLeft");
		}

		if(isWalkingRight)
		{
			distance = (Vector3.Distance(transform.position, target2.position));
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, target2.position, step);
			
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(target2.eulerAngles.x, target2.eulerAngles.y, target2.eulerAngles.z), Time.deltaTime * rotationSpeed);
		}
		if(distance <= 1 && isWalkingRight == true)
		{
			StartCoroutine("idleAnimationsRight");
			isWalkingRight = false;
		}

		// Between legs and after an alert, the enemy keeps easing toward yRot.
		if(isWalkingLeft == false &&  isWalkingRight == false)
		{
			transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(transform.localEulerAngles.x, yRot, transform.localEulerAngles.z), Time.deltaTime * rotationSpeed);
		}

		if(GameManager.sendAlert && isAlert == false)
		{
			isAlert = true;

			isWalkingLeft = false;
			isWalkingRight = false;
			
			// This runs only on the frame the alert is taken, so it turns the enemy just one Lerp
			// step; the yRot easing above carries on from there.
			transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(transform.localEulerAngles.x, yRot, transform.localEulerAngles.z), Time.deltaTime * speed);
			
			Myself.GetComponent<Animator>().SetTrigger("shootIdle");

			// Stopping the idle coroutines keeps them from setting a walk flag five seconds later
			// and sending the alerted enemy back on patrol.
			StopCoroutine("idleAnimationsLeft");
			StopCoroutine("idleAnimationsRight");

			// Stopping first keeps only one volley loop running.
			StopCoroutine("StartShooting");
			StartCoroutine("StartShooting");

		}
	}



	IEnumerator idleAnimationsLeft()
	{
		// A zero wait defers the idle trigger to a later frame.
		yield return new WaitForSeconds(0);
		Myself.GetComponent<Animator>().SetTrigger("idle");

		yield return new WaitForSeconds(5.0f);
		isWalkingRight = true;
		Myself.GetComponent<Animator>().SetTrigger("walk");
		
	}

	IEnumerator idleAnimationsRight()
	{
		yield return new WaitForSeconds(0);
		Myself.GetComponent<Animator>().SetTrigger("idle");
		
		yield return new WaitForSeconds(5.0f);
		isWalkingLeft = true;
		Myself.GetComponent<Animator>().SetTrigger("walk");
		
	}

	IEnumerator StartShooting()
	{
		// A volley is twelve shots 0.2 s apart after shootStartTime: 2 + 11 × 0.2 = 4.2 s to the
		// last shot, then 0.2 s to reload, so a new volley starts every 4.4 s and the player is
		// hurt twice per volley, on the sixth and twelfth shots.
		yield return new WaitForSeconds(shootStartTime);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds(0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds(0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds(0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();

		yield return new WaitForSeconds(0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();

		yield return new WaitForSeconds(0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		HUD._instance.HurtPlayer(GameManager.PlayerHurtValueForEnemies);

		yield return new WaitForSeconds(0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds(0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds(0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds(0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds(0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds(0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		HUD._instance.HurtPlayer(GameManager.PlayerHurtValueForEnemies);
		
		yield return new WaitForSeconds(0.2f);
		Myself.GetComponent<Animator>().SetTrigger("reload");

		// Restarting by name makes the volley repeat for as long as the object runs it.
		StopCoroutine("StartShooting");
		StartCoroutine("StartShooting");
	}

	/// <summary>
	/// Plays the hurt animation and restarts the volley from its start, so the next shot comes a
	/// full shootStartTime later.
	/// </summary>
	public void HurtAndShootAgain()
	{
		shootStartTime = 2.0f;
		Myself.GetComponent<Animator>().SetTrigger("hurt");
		
		StopCoroutine("StartShooting");
		StartCoroutine("StartShooting");
	}

}
