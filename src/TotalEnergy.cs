using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The energy bar: fills with the stored energies, "NoOfEnergies", up to the cap of 10.
/// </summary>
public class TotalEnergy : MonoBehaviour {

	void Start () {
		AssignHealth ();
	}

	public void AssignHealth()
	{
		GetComponent<Image> ().fillAmount = Mathf.Min (PlayerPrefs.GetInt ("NoOfEnergies"), 10) / 10f;
	}
}
