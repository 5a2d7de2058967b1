using UnityEngine;

/// <summary>
/// One enemy shot: its muzzle flash shows for a tenth of a second and its sound plays.
/// </summary>
public class EnemyShoot : MonoBehaviour {

	public GameObject muzzleFlash;
	public AudioSource shootSound;

	public void Shoot()
	{
		if (muzzleFlash)
		{
			muzzleFlash.SetActive (true);
			Invoke ("HideFlash", 0.1f);
		}
		if (shootSound && PlayerPrefs.GetInt ("soundKey") == 0)
		{
			shootSound.Play ();
		}
	}

	void HideFlash()
	{
		muzzleFlash.SetActive (false);
	}
}
