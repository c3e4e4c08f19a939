/*
 * Keeps the on-screen kill count in sync with PlayerMananger. It redraws the count and replays a
 * pulse tween whenever the total changes. Init must run before the first Update, because the label
 * and tweener are null until then.
 */
using UnityEngine;

public class GUIKillCounter : MonoBehaviour {

	private UILabel label;
	private UITweener tweener;
	private int prevKillCount;
	private bool fake = false;

	public void Init()
	{
		label = GetComponentInChildren<UILabel>();
		tweener = GetComponentInChildren<UITweener>();

		prevKillCount = PlayerMananger.Instance.TotalKills;
		label.text = string.Format(TextLoader.GetText("KILLS"), prevKillCount);
	}

	public void FakeOut()
	{
		fake = true;
	}

	public void Update()
	{
		var currentKillCount = PlayerMananger.Instance.TotalKills;
		// FakeOut forces one refresh and animation even if the count has not changed; the flag is
		// cleared right after.
		if(prevKillCount != currentKillCount || fake)
		{
			label.text = string.Format(TextLoader.GetText("KILLS"), currentKillCount);
			prevKillCount = currentKillCount;
			fake = false;

			tweener.ResetToBeginning();
			tweener.PlayForward();
		}
	}
}
