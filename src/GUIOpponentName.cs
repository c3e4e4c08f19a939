/*
 * Shows the opponent's name behind a sprite tween. Start files the tweeners by tweenGroup and
 * deactivates the object. Show stores the name and plays group 0, OnShown writes it to the label,
 * Hide clears it and plays group 1, and OnHidden rewinds both and deactivates.
 */
using UnityEngine;

public class GUIOpponentName : MonoBehaviour {

	private UITweener[] tweeners;
	private UILabel label;
	private string opponentName;

	public void Start()
	{
		var spriteTweeners = transform.FindChild("Sprite").GetComponentsInChildren<UITweener>();

		tweeners = new UITweener[2];
		for(int i = 0, cnt = spriteTweeners.Length; i < cnt; i++)
		{
			// tweenGroup is used as the array index, so only groups 0 and 1 fit, and a later
			// tweener in the same group overwrites an earlier one.
			tweeners[spriteTweeners[i].tweenGroup] = spriteTweeners[i];
		}

		label = GetComponentInChildren<UILabel>();
		
		gameObject.SetActive(false);
	}

	public void Show(string opponentName)
	{
		this.opponentName = opponentName;
		gameObject.SetActive(true);
		tweeners[0].PlayForward();
	}

	public void Hide()
	{
		label.text = opponentName = string.Empty;
		tweeners[1].PlayForward();
	}

	public void OnShown()
	{
		label.text = opponentName;
	}

	public void OnHidden()
	{
		tweeners[0].ResetToBeginning();
		tweeners[1].ResetToBeginning();

		gameObject.SetActive(false);
	}
}
