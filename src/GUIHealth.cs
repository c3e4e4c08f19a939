/*
 * Health readout: Init must run first to find the child label, and after StartFlame every Update
 * rewrites it from the player's current and maximum health, e.g. "HEALTH 3/5".
 */
using UnityEngine;

public class GUIHealth : MonoBehaviour {

	private UILabel label;
	private bool flaming = false;

	public void Init()
	{
		label = GetComponentInChildren<UILabel>();
	}

	public void Update()
	{
		if(flaming)
		{
			label.text = string.Format(TextLoader.GetText("HEALTH"), PlayerMananger.Instance.Health, PlayerMananger.Instance.MaxHealth);
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	// shows the player's health from now on
	public void StartFlame()
	{
		flaming = true;
	}
}
