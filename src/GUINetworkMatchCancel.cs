/*
 * Shows the localized network-match-canceled notice. OnShown resets the tween, hides the notice
 * and hands control back to GameManager to continue.
 */
using UnityEngine;

public class GUINetworkMatchCancel : MonoBehaviour {

	private UITweener tweener;
	private UILabel label;

	public void Start()
	{
		tweener = transform.FindChild("Label").GetComponent<UITweener>();
		label = GetComponentInChildren<UILabel>();

		label.text = TextLoader.GetText("NETWORK_MATCH_CANCELED");

		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
		tweener.PlayForward();
	}

	public void OnShown()
	{
		tweener.ResetToBeginning();
		gameObject.SetActive(false);

		GameManager.Instance.ProgressFromNetworkMatchCancel();
	}
}
