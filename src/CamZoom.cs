using UnityEngine;

/// <summary>
/// The camera's zoom: ZoomOut goes back to the unzoomed view.
/// </summary>
public class CamZoom : MonoBehaviour {

	float normalView;

	void Awake () {
		normalView = GetComponent<Camera> ().fieldOfView;
	}

	public void ZoomOut()
	{
		GetComponent<Camera> ().fieldOfView = normalView;
	}
}
