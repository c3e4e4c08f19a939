/*
 * Reaction-time pop-up: Start caches its tweener and label and hides it, Show fills in the
 * milliseconds and replays the tween from the start, and OnShown hides it again.
 */
using UnityEngine;

public class GUIReactionTime : MonoBehaviour {

	private UITweener tweener;
	private UILabel label;

	public void Start()
	{
		tweener = GetComponentInChildren<UITweener>();
		label = GetComponentInChildren<UILabel>();

		gameObject.SetActive(false);
	}

	public void Show(float ms)
	{
		gameObject.SetActive(true);
		label.text = string.Format(TextLoader.GetText("REACTION_TIME"), ms);

		tweener.ResetToBeginning();
		tweener.PlayForward();
	}

	public void OnShown()
	{
		gameObject.SetActive(false);
	}
}
