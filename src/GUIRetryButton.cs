/*
 * Turns the UIButton on this object on or off; Start must run first.
 */
using UnityEngine;

public class GUIRetryButton : MonoBehaviour {

	private UIButton button;

	public void Start()
	{
		button = GetComponent<UIButton>();
	}

	public void EnableButton()
	{
		button.isEnabled = true;
	}

	public void DisableButton()
	{
		button.isEnabled = false;
	}
}
