/*
 * Creates particle effects under a given transform and plays them, with an optional callback once
 * playback ends. The first Awake to run claims the shared instance; AttachParticleSystem takes
 * each effect's length from DURATIONS, and PlayParticleSystem hands the callback to a coroutine on
 * this manager that checks isPlaying once per frame.
 */
using UnityEngine;
using System;
using System.Collections;

public class AttachedParticleManager : MonoBehaviour
{
	/* === CONSTANTS === */
	// seconds, by AttachedParticleType
	private static readonly float[] DURATIONS = { 0.2f, 0.5f, 0.5f };
	
	/* === SINGLETON REQUIREMENTS === */
	private static AttachedParticleManager instance;
	
	public static AttachedParticleManager Instance { get { return instance; } }
	
	/* === MONOBEHAVIOUR METHODS === */
	public void Awake()
	{
		if (!instance)
		{
			instance = this;
		}
	}
	
	/* === PUBLIC METHODS === */
	public ParticleSystem AttachParticleSystem(AttachedParticleType type, Transform point)
	{
		GameObject effect = new GameObject(type.ToString());
		effect.transform.parent = point;
		effect.transform.position = point.position;
		
		ParticleSystem particles = effect.AddComponent<ParticleSystem>();
		// Indexed by enum value, so CharacterHit (value 1) lasts 0.5 s.
		particles.duration = DURATIONS[(int)type];
		return particles;
	}
	
	public void PlayParticleSystem(ParticleSystem particles, Action onComplete = null)
	{
		particles.Play();
		if (onComplete != null)
		{
			StartCoroutine(waitForEnd(particles, onComplete));
		}
	}
	
	/* === PRIVATE METHODS === */
	private IEnumerator waitForEnd(ParticleSystem particles, Action onComplete)
	{
		while (particles.isPlaying)
		{
			yield return null;
		}
		onComplete();
	}
}
