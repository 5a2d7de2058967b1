using UnityEngine;

/// <summary>
/// Moves straight toward target at a fixed speed in units per second, stopping exactly on it.
/// </summary>
public class JeepMovement : MonoBehaviour {
	public Transform target;   

	public float speed;
	
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The step size is equal to speed times frame time.
		float step = speed * Time.deltaTime;
		
		transform.position = Vector3.MoveTowards(transform.position, target.position, step);
		
		
		
	}
	
}
