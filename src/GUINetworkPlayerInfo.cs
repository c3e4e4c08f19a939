/*
 * Shows the opponent's name, rating and rating title while the HUD is off. OnShown restores the
 * HUD, clears the labels and hides the panel.
 */
using UnityEngine;

public class GUINetworkPlayerInfo : MonoBehaviour {

	/// <summary>
	/// When set, OnShown also calls GameManager.ReadyWarning, so only a panel with this flag moves
	/// the flow on.
	/// </summary>
	public bool IS_TRIGGER;

	private UITweener tweener;
	private UILabel nameLabel;
	private UILabel ratingLabel;
	private UILabel titleLabel;

	public void Start()
	{
		var background = transform.FindChild("Background");
		tweener = background.GetComponent<UITweener>();
		nameLabel = background.FindChild("Name").GetComponent<UILabel>();
		ratingLabel = background.FindChild("RatingNum").GetComponent<UILabel>();
		titleLabel = background.FindChild("Title").GetComponent<UILabel>();

		gameObject.SetActive(false);
	}

	public void Show(string name, int rating)
	{
		AudioManager.Instance.PlaySfx("NetworkMatchStart");

		GUIGame.Instance.DisableHUD();

		gameObject.SetActive(true);

		nameLabel.text = name;
		ratingLabel.text = rating.ToString();
		// The title key is "LEVEL_" plus the level number, so a level of 3 looks up "LEVEL_3".
		titleLabel.text = TextLoader.GetText("LEVEL_" + RatingLevels.GetRatingLevel(rating));

		tweener.PlayForward();
	}

	/// <summary>
	/// Unlike OnShown, Cancel leaves the HUD off, skips ReadyWarning and disables the tweener.
	/// </summary>
	public void Cancel()
	{
		tweener.ResetToBeginning();
		tweener.enabled = false;
		gameObject.SetActive(false);

		nameLabel.text = string.Empty;
		ratingLabel.text = string.Empty;
		titleLabel.text = string.Empty;
	}

	public void OnShown()
	{
		if(IS_TRIGGER)
		{
			GameManager.Instance.ReadyWarning();
		}
		GUIGame.Instance.EnableHUD();

		tweener.ResetToBeginning();
		gameObject.SetActive(false);

		nameLabel.text = string.Empty;
		ratingLabel.text = string.Empty;
		titleLabel.text = string.Empty;
	}
}
