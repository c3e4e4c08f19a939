/*
 * Pops up a kill-milestone message. Show fills in the count and replays every tween, and OnShown
 * hides the object again.
 */
using UnityEngine;

public class GUIKillMilestone : MonoBehaviour {

	private UITweener[] tweeners;
	private UILabel label;

	public void Start()
	{
		tweeners = GetComponentsInChildren<UITweener>();
		label = GetComponentInChildren<UILabel>();

		gameObject.SetActive(false);
	}

	public void Show(int kills)
	{
		gameObject.SetActive(true);
		// For example, Show(10) puts 10 into the KILL_MILESTONE template.
		label.text = string.Format(TextLoader.GetText("KILL_MILESTONE"), kills);

		for(var i = 0; i < tweeners.Length; i++)
		{
			tweeners[i].ResetToBeginning();
			tweeners[i].PlayForward();
		}
	}

	public void OnShown()
	{
		gameObject.SetActive(false);
	}
}
