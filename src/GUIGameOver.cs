/*
 * Runs the game-over panel. Start looks up the result labels, the retry button and the external
 * links by child name and hides all of them. Show fills in the localized results and restarts
 * every child tween. OnShown then reveals the results and the buttons, so nothing can be pressed
 * until the reveal has happened. The button enable and disable calls are forwarded to both button
 * groups.
 */
using UnityEngine;

public class GUIGameOver : MonoBehaviour {

	private GameObject result;
	private UITweener[] tweeners;
	private UILabel gameOverLabel;
	private UILabel totalKillsLabel;
	private UILabel networkedKillsLabel;
	private UILabel bestKillsLabel;
	private GUIRetryButton retryButton;
	private GUIGameExternalLinks leaderboardLinks;


	public void Start()
	{
		tweeners = GetComponentsInChildren<UITweener>();

		// These child names must match the scene hierarchy. If one is missing, FindChild returns
		// null and the next call throws.
		result = transform.FindChild("Result").gameObject;
		gameOverLabel = result.transform.FindChild("GameOverLabel").GetComponent<UILabel>();
		totalKillsLabel = result.transform.FindChild("TotalKillsLabel").FindChild("Num").GetComponent<UILabel>();
		networkedKillsLabel = result.transform.FindChild("NetworkedKillsLabel").FindChild("Num").GetComponent<UILabel>();
		bestKillsLabel = result.transform.FindChild("BestKillsLabel").FindChild("Num").GetComponent<UILabel>();

		retryButton = transform.FindChild("RetryButton").GetComponent<GUIRetryButton>();
		retryButton.gameObject.SetActive(false);

		leaderboardLinks = transform.FindChild("ExternalLinks").GetComponent<GUIGameExternalLinks>();
		leaderboardLinks.gameObject.SetActive(false);

		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
		// Hidden again on each Show because OnShown left them active after the previous game over.
		retryButton.gameObject.SetActive(false);
		leaderboardLinks.gameObject.SetActive(false);

		gameOverLabel.text = TextLoader.GetText("GAME_OVER");
		totalKillsLabel.text = string.Format(TextLoader.GetText("GAME_OVER_KILLS"), PlayerMananger.Instance.TotalKills);
		networkedKillsLabel.text = string.Format(TextLoader.GetText("GAME_OVER_NETWORKED_KILLS"), PlayerMananger.Instance.NetworkedKills);
		// The best-kills line reads the saved maximum from ShootoutPersistence, not the current
		// run's count.
		bestKillsLabel.text = string.Format(TextLoader.GetText("GAME_OVER_BEST_KILLS"), ShootoutPersistence.Instance.MaxKills);

		// The results stay hidden until OnShown, so only the tweens play during the intro.
		result.SetActive(false);

		for(var i = 0; i < tweeners.Length; i++)
		{
			// Each tween is reset before it plays, so a second game over replays the animation
			// from the start instead of leaving it at its end.
			tweeners[i].ResetToBeginning();
			tweeners[i].PlayForward();
		}
	}

	public void EnableButtons()
	{
		retryButton.EnableButton();
		leaderboardLinks.EnableButtons();
	}

	public void DisableButtons()
	{
		retryButton.DisableButton();
		leaderboardLinks.DisableButtons();
	}

	public void OnShown()
	{
		result.SetActive(true);
		retryButton.gameObject.SetActive(true);
		leaderboardLinks.gameObject.SetActive(true);
	}

	public void OnPressedRetry()
	{
		GameManager.Instance.PlayAgain();
	}
}
