using UnityEngine;

/// <summary>
/// The player's guns: the one saved as "currentGunSelected" by the gun shop is shown. StopShoot
/// keeps any further shot from leaving the player's gun.
/// </summary>
public class CurrentGunHandling : MonoBehaviour {

	public GameObject[] guns;
	public int selectedGun;

	void Start () {
		selectedGun = PlayerPrefs.GetInt ("currentGunSelected");
		for (int i = 0; i < guns.Length; i++)
		{
			guns[i].SetActive (i == selectedGun);
		}
	}

	public void StopShoot()
	{
		for (int i = 0; i < guns.Length; i++)
		{
			guns[i].GetComponent<Gun> ().enabled = false;
		}
	}
}
