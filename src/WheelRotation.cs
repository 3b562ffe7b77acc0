/*
 * Spins a wheel in repeating throttle bursts: a coroutine sets targetSpeed and the smoke on a
 * timed cycle, and Update eases the actual spin toward that target.
 */
using UnityEngine;
using System.Collections;

public class WheelRotation : MonoBehaviour
{
	public Vector3 axis;
	public float speed;
	public bool localy;
	public float startDelay;
	public AudioClip throttleSound;
	public ParticleSystem smoke;

	public float accelerationModifier = 9;

	private Transform _transform;
	private float curSpeed;
	private float targetSpeed;
	protected void Awake()
	{
		_transform = transform;
		initialRotation = transform.localRotation;
	}

	private Quaternion initialRotation;

	/// <summary>
	/// Each enable restarts from the initial rotation, zero speed and cleared smoke.
	/// </summary>
	protected void OnEnable()
	{
		_transform.localRotation = initialRotation;
		curSpeed = 0;
		smoke.Stop();
		smoke.Clear();
		StartCoroutine(handleAcceleration());
	}

	protected void Update()
	{
		// Closes 0.5 * deltaTime of the remaining gap each frame, and curSpeed is applied as
		// degrees per frame.
		curSpeed = Mathf.Lerp(curSpeed, targetSpeed, 0.5f * Time.deltaTime);
		if(localy)
		{
			_transform.Rotate(axis, curSpeed);
		}
		else
		{
			_transform.RotateAround(axis, curSpeed);
		}
	}

	IEnumerator handleAcceleration()
	{
		yield return new WaitForSeconds(startDelay);
		targetSpeed = speed;
		yield return new WaitForSeconds(0.8f);
		while(true)
		{
			// Runs an 8-second cycle: it revs to speed * accelerationModifier (for example, 2 * 9
			// = 18) with smoke, plays the sound after 0.2 s, idles after 2 s, then rests for 6 s.
			targetSpeed = speed * accelerationModifier;
			smoke.Play();
			yield return new WaitForSeconds(0.2f);
			Sfx.PlayClipAtPoint(throttleSound, _transform.position);
			yield return new WaitForSeconds(1.8f);
			smoke.Stop();
			targetSpeed = 0;
			yield return new WaitForSeconds(6);
		}
	}
}
