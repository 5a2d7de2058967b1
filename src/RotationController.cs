using UnityEngine;

/// <summary>
/// Turns the player's view with a swipe: a finger moving across the screen turns it left, right,
/// up or down.
/// </summary>
public class RotationController : MonoBehaviour {

	public float sensitivity = 0.1f;
	float yaw, pitch;

	void Update () {
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Moved)
			{
				yaw += touch.deltaPosition.x * sensitivity;
				pitch = Mathf.Max (-60, Mathf.Min (60, pitch - touch.deltaPosition.y * sensitivity));
				transform.localRotation = Quaternion.Euler (pitch, yaw, 0);
			}
		}
	}
}
