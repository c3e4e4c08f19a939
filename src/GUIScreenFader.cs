using UnityEngine;
using System;

/// <summary>
/// Plays a full-screen fade tween. The optional callback runs when the tween finishes.
/// </summary>
public class GUIScreenFader : MonoBehaviour {

	public float FADE_MS;

	private UITweener tweener;
	private Action onFaded;
	private bool fadedIn = false;

	public void Start()
	{
		tweener = GetComponent<UITweener>();
		// FADE_MS is in milliseconds and the tween duration is in seconds, so 500 becomes 0.5.
		tweener.duration = FADE_MS / 1000.0f;
		EventDelegate.Add(tweener.onFinished, OnTweenFinished);
	}

	public void FadeIn(Action onFaded=null)
	{
		fadedIn = true;
		this.onFaded = onFaded;
		tweener.PlayForward();
	}

	public void FadeOut(Action onFaded=null)
	{
		fadedIn = false;
		this.onFaded = onFaded;
		// Activated before the tween plays in reverse, because FadeIn deactivates the object when
		// it finishes.
		gameObject.SetActive(true);
		tweener.PlayReverse();
	}

	public void FadeIn(float ms, Action onFaded=null)
	{
		// The new duration stays in effect for later calls that take no ms argument.
		tweener.duration = ms / 1000.0f;
		FadeIn(onFaded);
	}

	public void FadeOut(float ms, Action onFaded=null)
	{
		tweener.duration = ms / 1000.0f;
		FadeOut(onFaded);
	}

	public void OnTweenFinished()
	{
		// Only the most recent callback runs, because each fade overwrites onFaded.
		if(onFaded != null) onFaded();
		if(fadedIn) gameObject.SetActive(false);
	}
}
