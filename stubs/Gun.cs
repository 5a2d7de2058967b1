// Stand-in for the FPS kit's gun: a shot is a ray from the main camera along its view, and the
// AS_BulletHiter on the first box it hits gets OnHit. A disabled gun does not fire.
using UnityEngine;

public class Gun : MonoBehaviour
{
	public float range = 500;
	public int shots;

	public void Shoot()
	{
		if (!enabled) { return; }
		shots++;
		Transform view = Camera.main.transform;
		RaycastHit hit;
		if (Physics.Raycast(new Ray(view.position, view.forward), out hit, range))
		{
			AS_BulletHiter target = hit.collider.GetComponent<AS_BulletHiter>();
			if (target) { target.OnHit(hit, null); }
		}
	}
}
