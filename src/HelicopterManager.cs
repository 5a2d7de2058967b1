/*
 * Moves this object along per-area waypoint lists and hands over from one area to the next. area,
 * counting from 1, picks which of the five waypoint arrays Update follows, and currentWayPoint
 * indexes into it. walk steps toward the current waypoint. On the last one it activates
 * totalAreas[area-1], hides the entry before it and advances area and GameManager's currentArea.
 * It then disables this component and tweens the object to that area's TweenObj over 5 s.
 */
using UnityEngine;

public class HelicopterManager : MonoBehaviour {
	
	public Transform[] wayPointList;
	
	public GameObject area1TweenObj;

	public Transform[] wayPointListArea2;
	
	public GameObject area2TweenObj;
	

	public Transform[] wayPointListArea3;
	
	public GameObject area3TweenObj;


	public Transform[] wayPointListArea4;
	
	public GameObject area4TweenObj;

	public Transform[] wayPointListArea5;
	
	public GameObject area5TweenObj;

	
	public int area;
	
	public GameObject[] totalAreas;



	/// <summary>
	/// Reset to 0 at each area change.
	/// </summary>
	public int currentWayPoint = 0;
	
	public float speed = 4.0f;
	public float rotationSpeed = 10.0f;
	/// <summary>
	/// Null only until Update picks the first waypoint; after that, walk keeps it pointing at the
	/// next one.
	/// </summary>
	private Transform targetWayPoint;

	public static HelicopterManager _instance;

	/// <summary>
	/// Set true only when the area 1 list is finished.
	/// </summary>
	[HideInInspector]
	public bool reachedInArea;
	private Vector3 targetRotation;
	
	
	void Start () {
		reachedInArea = false;
		_instance = this;
		// Needs an object tagged "driver" with an Animator. It gets "drive" here and "idle" at
		// each area arrival.
		GameObject.FindGameObjectWithTag ("driver").GetComponent<Animator> ().SetTrigger ("drive");
		
		
	}
	
	

	
	void Update () {
		
		// A block runs only when area matches and waypoints remain. Once area reaches 6 after the
		// fifth list, Update does nothing.
		if (currentWayPoint < wayPointList.Length && area ==1) {
						if (targetWayPoint == null) {
								targetWayPoint = wayPointList [currentWayPoint];
						}
						walk();
				}

		
		
		if (currentWayPoint < wayPointListArea2.Length && area ==2) {
						if (targetWayPoint == null) {
								targetWayPoint = wayPointListArea2 [currentWayPoint];
						}
						walk();
				}
		if (currentWayPoint < wayPointListArea3.Length && area ==3) {
						if (targetWayPoint == null) {
								targetWayPoint = wayPointListArea3 [currentWayPoint];
						}
						walk();
				}
		if (currentWayPoint < wayPointListArea4.Length && area ==4) {
						if (targetWayPoint == null) {
								targetWayPoint = wayPointListArea4 [currentWayPoint];
						}
						walk();
				}
		if (currentWayPoint < wayPointListArea5.Length && area ==5) {
						if (targetWayPoint == null) {
								targetWayPoint = wayPointListArea5 [currentWayPoint];
						}
						walk();
				}




		
	}
	
	void walk()
	{
		// Rotate towards the target
		transform.forward = Vector3.RotateTowards(transform.forward, targetWayPoint.position - transform.position, rotationSpeed*Time.deltaTime, Time.deltaTime);
	    // Move towards the target
		transform.position = Vector3.MoveTowards (transform.position, targetWayPoint.position, speed * Time.deltaTime);
		
		
		// MoveTowards lands exactly on the target once it is within one step, and Vector3 equality
		// tolerates tiny float differences, so this catches arrival.
		if ((transform.position == targetWayPoint.position))
		{
			currentWayPoint ++;
			
			
			// These checks run in order after the increment. Finishing area 1 sets area to 2 and
			// currentWayPoint to 0, so the area 2 check below picks wayPointListArea2[0] in the
			// same call.
			if (currentWayPoint < wayPointList.Length && area ==1) {
				targetWayPoint = wayPointList [currentWayPoint];
			}
			if (currentWayPoint == wayPointList.Length && area ==1)
			{
				
				
				// Objects activated by SetActive run OnEnable during that call, so they see
				// sendAlert as false; it is true once the call returns.
				GameManager.sendAlert = false;
				totalAreas[area-1].SetActive(true);
				GameManager.sendAlert = true;

				area ++;
				GameManager._instance.currentArea++;
				currentWayPoint = 0;
				// Disabling stops Update and with it walk, so the object stays where the iTween
				// move leaves it.
				gameObject.GetComponent<HelicopterManager>().enabled = false;
				GameObject.FindGameObjectWithTag ("driver").GetComponent<Animator> ().SetTrigger ("idle");
				print("++++++++reached succefully in area 1");
				reachedInArea = true;

				// With "islocal" true, iTween applies these x, y, z to localPosition rather than
				// to world position.
				iTween.MoveTo(gameObject, iTween.Hash("x", area1TweenObj.transform.position.x, "y", area1TweenObj.transform.position.y, "z", area1TweenObj.transform.position.z, "time", 5, "delay", 0, "easetype", "easeOutExpo","islocal",true));
				iTween.RotateTo(gameObject, iTween.Hash("x", area1TweenObj.transform.eulerAngles.x, "y", area1TweenObj.transform.eulerAngles.y, "z", area1TweenObj.transform.eulerAngles.z, "time", 5,"delay", 0, "easetype", "easeOutExpo"));

				
				
			}

			
			if (currentWayPoint < wayPointListArea2.Length && area ==2) {
				targetWayPoint = wayPointListArea2 [currentWayPoint];
			}
			if (currentWayPoint == wayPointListArea2.Length && area ==2)
			{
				
				GameManager.sendAlert = true;
				print("current area"+ area);
				totalAreas[area-1].SetActive(true);
				// From area 2 on, the previous area's entry is hidden as this one is shown.
				totalAreas[area-2].SetActive(false);
				area ++;
				GameManager._instance.currentArea++;
				currentWayPoint = 0;
				gameObject.GetComponent<HelicopterManager>().enabled = false;
				GameObject.FindGameObjectWithTag ("driver").GetComponent<Animator> ().SetTrigger ("idle");
				print("reached succefully in area 2");

				
				iTween.MoveTo(gameObject, iTween.Hash("x", area2TweenObj.transform.position.x, "y", area2TweenObj.transform.position.y, "z", area2TweenObj.transform.position.z, "time", 5, "delay", 0, "easetype", "easeOutExpo","islocal",true));
				iTween.RotateTo(gameObject, iTween.Hash("x", area2TweenObj.transform.eulerAngles.x, "y", area2TweenObj.transform.eulerAngles.y, "z", area2TweenObj.transform.eulerAngles.z, "time", 5,"delay", 0, "easetype", "easeOutExpo"));
				
				
				
			}

			if (currentWayPoint < wayPointListArea3.Length && area ==3) {
				targetWayPoint = wayPointListArea3 [currentWayPoint];
				print("in area 3 now");
			}
			// The totalAreas.Length check keeps area-1 in range. When it fails, this block is
			// skipped and currentWayPoint already equals the list length. Update then stops
			// calling walk, leaving the object on the last waypoint.
			if (currentWayPoint == wayPointListArea3.Length && area ==3 && totalAreas.Length>2)
			{
				
				GameManager.sendAlert = true;
				totalAreas[area-1].SetActive(true);
				totalAreas[area-2].SetActive(false);
				area ++;
				GameManager._instance.currentArea++;
				currentWayPoint = 0;
				gameObject.GetComponent<HelicopterManager>().enabled = false;
				GameObject.FindGameObjectWithTag ("driver").GetComponent<Animator> ().SetTrigger ("idle");
				
				
				iTween.MoveTo(gameObject, iTween.Hash("x", area3TweenObj.transform.position.x, "y", area3TweenObj.transform.position.y, "z", area3TweenObj.transform.position.z, "time", 5, "delay", 0, "easetype", "easeOutExpo","islocal",true));
				iTween.RotateTo(gameObject, iTween.Hash("x", area3TweenObj.transform.eulerAngles.x, "y", area3TweenObj.transform.eulerAngles.y, "z", area3TweenObj.transform.eulerAngles.z, "time", 5,"delay", 0, "easetype", "easeOutExpo"));
				
				
				
			}

			if (currentWayPoint < wayPointListArea4.Length && area ==4) {
				targetWayPoint = wayPointListArea4 [currentWayPoint];
				print("in area 4 now");
			}
			if (currentWayPoint == wayPointListArea4.Length && area ==4 && totalAreas.Length>3)
			{
				
				GameManager.sendAlert = true;
				totalAreas[area-1].SetActive(true);
				totalAreas[area-2].SetActive(false);
				area ++;
				GameManager._instance.currentArea++;
				currentWayPoint = 0;
				gameObject.GetComponent<HelicopterManager>().enabled = false;
				GameObject.FindGameObjectWithTag ("driver").GetComponent<Animator> ().SetTrigger ("idle");
				
				
				iTween.MoveTo(gameObject, iTween.Hash("x", area4TweenObj.transform.position.x, "y", area4TweenObj.transform.position.y, "z", area4TweenObj.transform.position.z, "time", 5, "delay", 0, "easetype", "easeOutExpo","islocal",true));
				iTween.RotateTo(gameObject, iTween.Hash("x", area4TweenObj.transform.eulerAngles.x, "y", area4TweenObj.transform.eulerAngles.y, "z", area4TweenObj.transform.eulerAngles.z, "time", 5,"delay", 0, "easetype", "easeOutExpo"));

				
				
			}

			if (currentWayPoint < wayPointListArea5.Length && area ==5) {
				targetWayPoint = wayPointListArea5 [currentWayPoint];
				print("in area 5 now");
			}
			if (currentWayPoint == wayPointListArea5.Length && area ==5 && totalAreas.Length>4)
			{
				
				GameManager.sendAlert = true;
				totalAreas[area-1].SetActive(true);
				totalAreas[area-2].SetActive(false);
				area ++;
				GameManager._instance.currentArea++;
				currentWayPoint = 0;
				gameObject.GetComponent<HelicopterManager>().enabled = false;
				GameObject.FindGameObjectWithTag ("driver").GetComponent<Animator> ().SetTrigger ("idle");
				
				
				iTween.MoveTo(gameObject, iTween.Hash("x", area5TweenObj.transform.position.x, "y", area5TweenObj.transform.position.y, "z", area5TweenObj.transform.position.z, "time", 5, "delay", 0, "easetype", "easeOutExpo","islocal",true));
				iTween.RotateTo(gameObject, iTween.Hash("x", area5TweenObj.transform.eulerAngles.x, "y", area5TweenObj.transform.eulerAngles.y, "z", area5TweenObj.transform.eulerAngles.z, "time", 5,"delay", 0, "easetype", "easeOutExpo"));
				
				
				
			}


			
			
		}
		
	}
}
