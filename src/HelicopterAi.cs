/*
 * Flies a helicopter enemy to an approach point and then loops an attack pattern. Update steers
 * toward target until within 3 units, then tweens onto reachedTarget and starts
 * HelicopterBehaviour. That coroutine fires three volleys, sways over to changeTarget, fires three
 * more, sways back and restarts itself while isActive stays true. Each volley is followed half a
 * second later by a camera shake that costs the player 4 health through HUD.
 */
using UnityEngine;
using System.Collections;

public class HelicopterAi : MonoBehaviour {
	public Transform target;
	public Transform reachedTarget;
	public Transform changeTarget;
	public GameObject player;

	bool isRunning;
	bool isReached;
	float distance;
	public float smoothPosition;
	public float smoothRotation; 
	public float speed;
	public GameObject[] guns;
	public bool isActive;
	void Start () {

		isActive = true;
		isRunning = true;
		isReached = false;

	}
	 void Shoot()
	{
		// The sound plays only when soundKey is 0 and needs a scene object named "tankShoot" with
		// an AudioSource. Every entry in guns needs an EnemyShoot component.
		if(PlayerPrefs.GetInt("soundKey") == 0)
		{
			GameObject.Find("tankShoot").GetComponent<AudioSource>().Play();
		}
		for(int i = 0; i< guns.Length;i++)
		{
			guns[i].GetComponent<EnemyShoot>().Shoot();
		}
		
	}
	void ShakeScreen()
	{
		Camera.main.GetComponent<CameraShakeNew>().shakeDuration = 1f;
		Camera.main.GetComponent<CameraShakeNew>().shakeAmount = 0.05f; 
		Camera.main.GetComponent<CameraShakeNew>().decreaseFactor = 2f;
		HUD._instance.HurtPlayer (4);

	}
	IEnumerator HelicopterBehaviour()
	{
		// The first wait is tied to the arrival tween's length. With smoothPosition 6, volleys
		// start 2 s after that tween began, which is 4 s before it ends.
		yield return new WaitForSeconds (smoothPosition - 4);
		if (isActive) {
			// isReached is never cleared, so Update's MoveTowards steering stops for good and only
			// iTween moves the helicopter from here.
			isReached = true;		
			Shoot (); Invoke ("ShakeScreen", 0.5f);
			yield return new WaitForSeconds (0.5f);
			Shoot (); Invoke ("ShakeScreen", 0.5f);
			yield return new WaitForSeconds (0.5f);
			Shoot (); Invoke ("ShakeScreen", 0.5f);
			// After the first wait, one pass takes 0.5 + 0.5 + 2 + 3 + 0.5 + 0.5 + 2 = 9 s of
			// waits before restarting.
			yield return new WaitForSeconds (2f);
			iTween.MoveTo (gameObject, iTween.Hash ("x", changeTarget.transform.position.x, "y", changeTarget.transform.position.y, "z", changeTarget.transform.position.z, "time", smoothPosition, "delay", 0, "easetype", "easeOutExpo"));
			// The undelayed RotateTo tilts the roll 20 degrees during the move. The one delayed by
			// 2 s brings the roll back to the waypoint's own angle.
			iTween.RotateTo (gameObject, iTween.Hash ("x", changeTarget.transform.eulerAngles.x, "y", changeTarget.transform.eulerAngles.y, "z", changeTarget.transform.eulerAngles.z + 20, "time", smoothRotation, "delay", 0, "easetype", "easeOutExpo"));
			iTween.RotateTo (gameObject, iTween.Hash ("x", changeTarget.transform.eulerAngles.x, "y", changeTarget.transform.eulerAngles.y, "z", changeTarget.transform.eulerAngles.z, "time", smoothRotation, "delay", 2, "easetype", "easeOutExpo"));
			yield return new WaitForSeconds (3f);
			Shoot (); Invoke ("ShakeScreen", 0.5f);
			yield return new WaitForSeconds (0.5f);
			Shoot (); Invoke ("ShakeScreen", 0.5f);
			yield return new WaitForSeconds (0.5f);
			Shoot (); Invoke ("ShakeScreen", 0.5f);
			yield return new WaitForSeconds (2f);
			iTween.MoveTo (gameObject, iTween.Hash ("x", reachedTarget.transform.position.x, "y", reachedTarget.transform.position.y, "z", reachedTarget.transform.position.z, "time", smoothPosition, "delay", 0, "easetype", "easeOutExpo"));
			iTween.RotateTo (gameObject, iTween.Hash ("x", reachedTarget.transform.eulerAngles.x, "y", reachedTarget.transform.eulerAngles.y, "z", reachedTarget.transform.eulerAngles.z - 20, "time", smoothRotation, "delay", 0, "easetype", "easeOutExpo"));
			iTween.RotateTo (gameObject, iTween.Hash ("x", reachedTarget.transform.eulerAngles.x, "y", reachedTarget.transform.eulerAngles.y, "z", reachedTarget.transform.eulerAngles.z, "time", smoothRotation, "delay", 2, "easetype", "easeOutExpo"));
			// Restarts itself for an endless loop, until Hit_Helicopter's blast stops the running
			// pass.
			StartCoroutine ("HelicopterBehaviour");
				}
	}

	// Update is called once per frame
	void Update () {
		if (isRunning && !isReached) {
						float step = speed * Time.deltaTime;
						transform.position = Vector3.MoveTowards (transform.position, target.position, step);
						transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (target.eulerAngles.x, target.eulerAngles.y, target.eulerAngles.z), Time.deltaTime * speed);
				}
		distance = Vector3.Distance (transform.position, target.position);
		
		 // isRunning is cleared here, so this arrival branch and its coroutine start run at most
		 // once, even though distance is recomputed every frame.
		 if (distance <= 3 && isRunning)
				{
					isRunning = false;
					iTween.MoveTo(gameObject, iTween.Hash("x", reachedTarget.transform.position.x, "y", reachedTarget.transform.position.y, "z", reachedTarget.transform.position.z, "time", smoothPosition, "delay", 0, "easetype", "easeOutExpo"));
					iTween.RotateTo (gameObject, iTween.Hash ("x", reachedTarget.transform.eulerAngles.x, "y", reachedTarget.transform.eulerAngles.y, "z", reachedTarget.transform.eulerAngles.z, "time", smoothRotation, "delay", 0, "easetype", "easeOutExpo"));
			StartCoroutine("HelicopterBehaviour");
		
				}
	}
}
