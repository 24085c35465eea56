/*
 * Jitters a transform around the local position captured on enable while a countdown runs, then
 * snaps it back; ShakeScreen starts a shake that Update consumes frame by frame.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public Transform camTransform;
	

	float shakeDuration = 0f;
	float shakeAmount = 0.7f;
	float decreaseFactor = 1.0f;
	
	Vector3 originalPos;

	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}

	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}

	void Update()
	{
		// The countdown drops by deltaTime times decreaseFactor, so a duration of 1 with factor 2
		// shakes for about half a second.
		if (shakeDuration > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

			shakeDuration -= Time.deltaTime * decreaseFactor;
        }
		else
		{
			shakeDuration = 0f;
			camTransform.localPosition = originalPos;
		}
	}

	public void ShakeScreen(float _shakeDuration, float _shakeAmount, float _decreaseFactor)
    {
		shakeDuration = _shakeDuration; 

		shakeAmount = _shakeAmount;
		decreaseFactor = _decreaseFactor;
	}
}
