/*
 * Once the game-wide alert flag is raised, the tank runs a coroutine that fires three shots, each
 * followed half a second later by a camera shake and 8 damage to the player, with random pauses
 * between them, then restarts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EnemyTank : MonoBehaviour
{
/// <summary>
/// Latches the alert so Update starts the firing loop only once.
/// </summary>
private bool isAlert;
/// <summary>
/// Checked only as each cycle begins, so clearing it stops firing after the current three shots.
/// </summary>
public bool isActive;
private int randomShootTime;

void Start ()
{
isAlert = false;

isActive = true;

// Integer Random.Range excludes the upper bound, so pauses are 4 to 7 whole seconds.
randomShootTime = Random.Range(4,8);
}

    // Update is called once per frame
    void Update()
{
if(GameManager.sendAlert == true && isAlert == false)
{
   isAlert = true;
   StartCoroutine("CheckAnimations");
}
}

IEnumerator CheckAnimations()
{

if (isActive == true)
    {

        yield return new WaitForSeconds(1);//Wait a second, let the player think he's safe.
		
		
        GetComponentInChildren<EnemyShoot>().Shoot();
		
		// An unset soundKey also reads as 0, so sound plays.
		if (PlayerPrefs.GetInt("soundKey") == 0)
    {
	
	GameObject.Find("tankShoot").GetComponent<AudioSource>().Play ();
    }
		
		
        Invoke ("ShakeScreen", 0.5f);
randomShootTime = Random.Range(4,8);
		
yield return new WaitForSeconds(randomShootTime);//let player relax again

        GetComponentInChildren<EnemyShoot>().Shoot();
		
		if (PlayerPrefs.GetInt("soundKey") == 0)
    {
	GameObject.Find("tankShoot").GetComponent<AudioSource>().Play ();
    }
		
        Invoke ("ShakeScreen", 0.5f);
		randomShootTime = Random.Range(4,8);

yield return new WaitForSeconds(randomShootTime);

GetComponentInChildren<EnemyShoot>().Shoot();
		
		if (PlayerPrefs.GetInt("soundKey") == 0)
    {
	GameObject.Find("tankShoot").GetComponent<AudioSource>().Play ();
    }
		
        Invoke ("ShakeScreen", 0.5f);
		randomShootTime = Random.Range(4,8);


yield return new WaitForSeconds(randomShootTime);//let player relax again

StopCoroutine("CheckAnimations");
// Repeats the cycle while isActive stays true.
StartCoroutine("CheckAnimations");//starts all over again

    }


}

void ShakeScreen()
{
Camera.main.GetComponent<CameraShakeNew>().shakeDuration = 1f;
Camera.main.GetComponent<CameraShakeNew>().shakeAmount = 0.05f;
Camera.main.GetComponent<CameraShakeNew>().decreaseFactor = 2f;
HUD._instance.HurtPlayer(8);
}

}
