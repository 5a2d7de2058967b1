using UnityEngine;

/// <summary>
/// Sits under each gun. After the tutorial text, CheckControls lets the player check the controls:
/// the swipe, the shoot and the zoom buttons come on.
/// </summary>
public class BulletPointRayCast : MonoBehaviour {

	public void CheckControls()
	{
		GameManager._instance.mainHelicopter.GetComponentInChildren<RotationController> ().enabled = true;
		HUD._instance.shootButton.enabled = true;
		HUD._instance.zoomBtn.enabled = true;
	}
}
