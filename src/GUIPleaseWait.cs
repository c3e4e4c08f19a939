/*
 * Shows the please-wait label and animates it. Stop resets the tween and hides the label.
 */
using UnityEngine;

public class GUIPleaseWait : MonoBehaviour {

	private UITweener tweener;

	public void Start()
	{
		tweener = transform.FindChild("Label").GetComponent<UITweener>();

		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
		tweener.PlayForward();
	}

	public void Stop()
	{
		tweener.ResetToBeginning();
		gameObject.SetActive(false);
	}
}
