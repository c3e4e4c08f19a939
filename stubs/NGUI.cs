// Stand-in for NGUI (the UI library): a label "draws" itself by printing its path and text when it
// comes on screen or its text changes; a tweener runs over its duration while active, then runs onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	private readonly Action callback;

	public EventDelegate(Action callback) { this.callback = callback; }

	public static void Add(List<EventDelegate> list, Action callback) { list.Add(new EventDelegate(callback)); }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

public class UILabel : MonoBehaviour
{
	public string text = "";
	private string shown;
	private int shownFrame = -1;

	public void Update()
	{
		if (text != shown || shownFrame != Time.frameCount - 1)
		{
			shown = text;
			string path = name;
			for (Transform tr = transform.parent; tr != null; tr = tr.parent) path = tr.gameObject.name + "/" + path;
			if (text != "") Debug.Log("[GUI] " + path + ": " + text);
		}
		shownFrame = Time.frameCount;
	}
}

public class UITweener : MonoBehaviour
{
	public float duration = 0.5f;
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	private float factor;
	private int direction = 1;

	public void PlayForward() { play(1); }
	public void PlayReverse() { play(-1); }
	public void ResetToBeginning() { factor = direction > 0 ? 0 : 1; }

	private void play(int direction)
	{
		this.direction = direction;
		enabled = true;
	}

	public void Update()
	{
		factor += direction * Time.deltaTime / duration;
		if (factor >= 1 || factor <= 0)
		{
			factor = factor >= 1 ? 1 : 0;
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}
