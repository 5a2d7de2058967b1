// Stand-in for the FPS kit's character motor: Aim turns the player, Move moves it in the
// direction it faces, Jump lifts it while it is on the ground.
using UnityEngine;

public class FPSController : MonoBehaviour
{
	public float sensitivity = 0.2f;
	public float speed = 3;
	public float jumpSpeed = 5;
	float yaw, pitch, rise;

	public void Aim(Vector2 delta)
	{
		yaw += delta.x * sensitivity;
		pitch = Mathf.Max(-80, Mathf.Min(80, pitch - delta.y * sensitivity));
		transform.localRotation = Quaternion.Euler(pitch, yaw, 0);
	}

	public void Move(Vector3 direction)
	{
		transform.position += transform.rotation * direction * speed * Time.deltaTime;
	}

	public void Jump(bool jump)
	{
		if (jump && rise == 0) { rise = jumpSpeed; }
	}

	void Update()
	{
		if (rise == 0 && transform.localPosition.y <= 0) { return; }
		transform.localPosition += new Vector3(0, rise * Time.deltaTime, 0);
		rise -= 9.81f * Time.deltaTime;
		if (transform.localPosition.y <= 0)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
			rise = 0;
		}
	}
}
