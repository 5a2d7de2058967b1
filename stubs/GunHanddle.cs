// Stand-in for the FPS kit's gun handler: Shoot fires the active Gun under it, Zoom toggles the
// main camera between its field of view and zoomFov.
using UnityEngine;

public class GunHanddle : MonoBehaviour
{
	public float zoomFov = 30;
	float normalFov;

	public void Shoot()
	{
		Gun gun = GetComponentInChildren<Gun>();
		if (gun) { gun.Shoot(); }
	}

	public void Zoom()
	{
		Camera view = Camera.main;
		if (view.fieldOfView != zoomFov)
		{
			normalFov = view.fieldOfView;
			view.fieldOfView = zoomFov;
		}
		else
		{
			view.fieldOfView = normalFov;
		}
	}
}
