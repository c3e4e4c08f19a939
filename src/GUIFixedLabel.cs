/*
 * Sets the label's text once at Start from the TEXT_KEY lookup.
 */
using UnityEngine;

public class GUIFixedLabel : MonoBehaviour {

	private UILabel label;

	public string TEXT_KEY;

	public void Start()
	{
		label = GetComponent<UILabel>();
		label.text = TextLoader.GetText(TEXT_KEY);
	}
}
