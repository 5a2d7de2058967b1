// Stand-in for the FPS kit's bullet target: the gun's ray calls OnHit on the one it hits first.
using UnityEngine;

public class AS_BulletHiter : MonoBehaviour
{
	public AudioSource hitSound;
	public int hits;

	public virtual void OnHit(RaycastHit hit, AS_Bullet bullet)
	{
		hits++;
	}

	/// <summary>The sound of a bullet hitting at that point.</summary>
	public void AddAudio(Vector3 point)
	{
		if (hitSound) { hitSound.Play(); }
	}
}
