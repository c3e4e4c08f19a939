/*
 * Runs the game-over link buttons. The kills and rating leaderboard buttons log the player in when
 * needed, post the matching score and then open the board. The other buttons open the store review
 * page or share a kills message. EnableButtons and DisableButtons toggle all buttons together and
 * tint their icons to match.
 */
using UnityEngine;

public class GUIGameExternalLinks : MonoBehaviour {

	private UIButton[] buttons;
	private UISprite[] icons;

	public void Start()
	{
		buttons = GetComponentsInChildren<UIButton>();

		var length = buttons.Length;
		icons = new UISprite[length];
		for(var i = 0; i < length; i++)
		{
			// icons[i] belongs to buttons[i], so the enable and disable loops can use a single
			// index for both arrays.
			icons[i] = buttons[i].transform.FindChild("Icon").GetComponent<UISprite>();
		}
	}

	public void OnPressedKillsLeaderboard()
	{
		showLeaderboardOrPostScore(LeaderboardType.Kills, ShootoutPersistence.Instance.MaxKills);
	}

	public void OnPressedRatingLeaderboard()
	{
		showLeaderboardOrPostScore(LeaderboardType.Rating, ShootoutPersistence.Instance.Rating);
	}

	/// <summary>
	/// When not logged in: show a wait overlay, log in, post the score, then open the board whether
	/// the post succeeds or fails. If login fails, the overlay is only removed. When already logged
	/// in, the board opens without posting the score.
	/// </summary>
	private void showLeaderboardOrPostScore(LeaderboardType type, int score)
	{
		if(!SocialServiceManager.Instance.IsLoggedIn())
		{
			GUIGame.Instance.ShowGameOverPleaseWait ();
			SocialServiceManager.Instance.Login(() =>
			{
				SocialServiceManager.Instance.PostToLeaderboard (type, score, () =>
				{
					GUIGame.Instance.StopGameOverPleaseWait ();
					SocialServiceManager.Instance.ShowLeaderboard (type);
				}, () =>
				{
					GUIGame.Instance.StopGameOverPleaseWait ();
					SocialServiceManager.Instance.ShowLeaderboard (type);
				});
			}, () =>
			{
				GUIGame.Instance.StopGameOverPleaseWait ();
			});
		}
		else
		{
			SocialServiceManager.Instance.ShowLeaderboard (type);
		}
	}

	public void OnPressedReview()
	{
		Application.OpenURL("market://details?id=com.example.shootoutgame");
	}

	public void OnPressedLinePost()
	{
		// The template receives total kills as {0} and networked kills as {1}. The Twitter handler
		// below builds its text the same way.
		var text = string.Format(TextLoader.GetText("LINE_POST_TEXT"), PlayerMananger.Instance.TotalKills,
			PlayerMananger.Instance.NetworkedKills);
		SocialShareManager.Instance.PostOnLine(text);
	}

	public void OnPressedTwitterPost()
	{
		var text = string.Format(TextLoader.GetText("TWITTER_POST_TEXT"), PlayerMananger.Instance.TotalKills,
			PlayerMananger.Instance.NetworkedKills);
		SocialShareManager.Instance.PostOnTwitter(text);
	}

	public void EnableButtons()
	{
		for(var i = 0; i < buttons.Length; i++)
		{
			buttons[i].isEnabled = true;
			// White marks an enabled button and gray a disabled one; this relies on icons having
			// the same length as buttons, which Start guarantees.
			icons[i].color = Color.white;
		}
	}

	public void DisableButtons()
	{
		for(var i = 0; i < buttons.Length; i++)
		{
			buttons[i].isEnabled = false;
			icons[i].color = Color.gray;
		}
	}
}
