/*
 * Runs a repeating blast cycle: after blastStartTime seconds it plays the blast sound, and six
 * seconds later it spawns the blast effect at this object's position and rotation and shakes the
 * main camera. Each cycle then waits six more seconds plus timeToStartAgain before it starts
 * again.
 */
using UnityEngine;
using System.Collections;

public class PlayAreaBlasts : MonoBehaviour {

	public GameObject blastEffect;
	public float blastStartTime;
	public AudioSource blastSound;
	public int timeToStartAgain;
	
	void Start () {
	StartCoroutine("blastingSounds");
	}

	void BlastMissile () {
		if(blastSound)
		{blastSound.Play();}
	Invoke("InstantiateBlastingStuff",6);
	}
	
	void InstantiateBlastingStuff() {
		Instantiate(blastEffect, this.gameObject.transform.position,this.gameObject.transform.rotation);
		Camera.main.GetComponent<CameraShakeNew>().shakeDuration=1;
		Camera.main.GetComponent<CameraShakeNew>().shakeAmount=0.05f;
	}
	
	IEnumerator blastingSounds () {
		yield return new WaitForSeconds(blastStartTime);
		// BlastMissile invokes the cycle's one blast 6 s on.
		BlastMissile();
		// This wait matches the six-second Invoke delay, so the effect spawns as the
		// timeToStartAgain wait begins.
		yield return new WaitForSeconds(6);
			
		yield return new WaitForSeconds(timeToStartAgain);

		// A new coroutine repeats the whole cycle, including the blastStartTime wait.
		StartCoroutine("blastingSounds");
	}
}
