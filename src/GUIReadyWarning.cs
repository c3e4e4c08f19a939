/*
 * Ready prompt: Start sets the text and hides it, Show plays the tween, Cancel rewinds, stops and
 * hides it, and OnShown hides it and calls GameManager.Play to begin play.
 */
using UnityEngine;

public class GUIReadyWarning : MonoBehaviour {

	private UITweener tweener;
	private UILabel label;

	public void Start()
	{
		tweener = GetComponentInChildren<UITweener>();
		label = GetComponentInChildren<UILabel>();
		label.text = TextLoader.GetText("READY");

		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
		tweener.PlayForward();
	}

	public void Cancel()
	{
		tweener.ResetToBeginning();
		tweener.enabled = false;
		gameObject.SetActive(false);
	}

	public void OnShown()
	{
		tweener.ResetToBeginning();
		gameObject.SetActive(false);

		GameManager.Instance.Play();
	}
}
