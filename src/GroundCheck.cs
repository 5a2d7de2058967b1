// This script is just to put outside the ground probe so that player will not get stuck on dynamic objects moving along with the player
using UnityEngine;

public class GroundCheck : MonoBehaviour {

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	/// <summary>
	/// Detaching leaves the probe in world space, so it no longer moves with the object it was
	/// parented to.
	/// </summary>
	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.tag == "GroundCollider")
		{
			transform.parent = null;
		}
	}

}
