using UnityEngine;

/// <summary>
/// Shakes the camera by shakeAmount while shakeDuration lasts; decreaseFactor is how fast it runs
/// out.
/// </summary>
public class CameraShakeNew : MonoBehaviour {

	public float shakeDuration;
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	Vector3 originalPos;

	void OnEnable () {
		originalPos = transform.localPosition;
	}

	void Update () {
		if (shakeDuration > 0)
		{
			transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shakeDuration = 0f;
			transform.localPosition = originalPos;
		}
	}
}
