/*
 * Shakes the camera this component sits on: Awake saves its start position, and while time remains
 * each Update puts it at a random x/y offset of up to the intensity, counting down real
 * milliseconds unscaled by the game speed. A new ShakeCamera call restarts any running shake and
 * replaces its callback.
 */
using UnityEngine;
using System;

public class ViewManager : MonoBehaviour
{
	/* === PRIVATE PROPERTIES === */
	private Transform cameraTr;
	private Vector3 origPosition;
	private float shakeMsLeft;
	private float shakeIntensity;
	private Action onShakeComplete;
	
	/* === SINGLETON REQUIREMENTS === */
	private static ViewManager instance;
	
	public static ViewManager Instance { get { return instance; } }
	
	/* === MONOBEHAVIOUR METHODS === */
	public void Awake()
	{
		if (!instance)
		{
			instance = this;
		}
		cameraTr = transform;
		origPosition = cameraTr.position;
	}
	
	public void Update()
	{
		if (shakeMsLeft <= 0)
		{
			return;
		}
		
		shakeMsLeft -= SceneManager.RtDtMs;
		// When the countdown passes zero, amount is 0, so the camera lands back on its start; the
		// callback runs on that frame only.
		float amount = shakeMsLeft > 0 ? shakeIntensity : 0;
		cameraTr.position = new Vector3(
			origPosition.x + UnityEngine.Random.Range(-amount, amount),
			origPosition.y + UnityEngine.Random.Range(-amount, amount),
			origPosition.z);
		if (shakeMsLeft <= 0 && onShakeComplete != null)
		{
			onShakeComplete();
		}
	}
	
	/* === PUBLIC METHODS === */
	public void ShakeCamera(float intensity, int ms, Action onComplete = null)
	{
		shakeIntensity = intensity;
		shakeMsLeft = ms;
		onShakeComplete = onComplete;
	}
	
	// note: the blur is an image effect; there is no renderer here, so it is printed
	public void StartBlur()
	{
		ConsoleLogger.Log("[VIEW] blur on");
	}
	
	public void StopBlur()
	{
		ConsoleLogger.Log("[VIEW] blur off");
	}
}
