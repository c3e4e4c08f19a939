/*
 * Acts as one access point to the in-game HUD and overlay widgets. Awake stores the first instance
 * in a static field. Init finds each widget by its child name and caches its component, and every
 * other public method forwards to one or two of those cached widgets. Init has to run before any
 * of those methods, because the fields stay null until it does.
 */
using UnityEngine;
using System;

public class GUIGame : MonoBehaviour {
	
	private GUIReadyWarning readyWarning;
	private GUIChallengerWarning challengerWarning;
	private GUIPleaseWait pleaseWait;
	private GUINetworkMatchCancel networkMatchCancel;
	private GUIGameOver gameOver;
	private GUIReactionTime opponentReactionTime;
	private GUIReactionTime playerReactionTime;
	private GUINetworkPlayerInfo opponentPlayerInfo;
	private GUINetworkPlayerInfo playerPlayerInfo;
	private GUIKillMilestone killMilestone;
	private GUIRating rating;
	private GUIHealth health;
	private GUIKillCounter killCounter;
	private GUIScreenFader screenFader;

	private static GUIGame instance;

	public static GUIGame Instance
	{
		get { return instance; }
	}

	public void Awake()
	{
		// Unity's bool conversion treats a destroyed object as false, so a later GUIGame replaces
		// the stored instance only after the earlier one is gone; otherwise the first one is kept.
		if(!instance) instance = this;
	}

	public void Init()
	{
		// Each lookup uses the exact child name; if a child is missing, FindChild yields null, and
		// the chained GetComponent call throws and stops the rest of Init.
		readyWarning = transform.FindChild("ReadyWarning").GetComponent<GUIReadyWarning>();
		challengerWarning = transform.FindChild("ChallengerWarning").GetComponent<GUIChallengerWarning>();
		pleaseWait = transform.FindChild("PleaseWait").GetComponent<GUIPleaseWait>();
		gameOver = transform.FindChild("GameOver").GetComponent<GUIGameOver>();
		networkMatchCancel = transform.FindChild("NetworkMatchCancel").GetComponent<GUINetworkMatchCancel>();
		opponentReactionTime = transform.FindChild("ReactionTimeOpponent").GetComponent<GUIReactionTime>();
		playerReactionTime = transform.FindChild("ReactionTimePlayer").GetComponent<GUIReactionTime>();
		opponentPlayerInfo = transform.FindChild("NetworkPlayerInfoOpponent").GetComponent<GUINetworkPlayerInfo>();
		playerPlayerInfo = transform.FindChild("NetworkPlayerInfoPlayer").GetComponent<GUINetworkPlayerInfo>();
		killMilestone = transform.FindChild("KillMilestone").GetComponent<GUIKillMilestone>();
		health = transform.FindChild("Health").GetComponent<GUIHealth>();
		// Of all the widgets, only health, kill counter and rating get an Init call here; the rest
		// must set themselves up.
		health.Init();
		killCounter = transform.FindChild("KillCounter").GetComponent<GUIKillCounter>();
		killCounter.Init();
		rating = transform.FindChild("Rating").GetComponent<GUIRating>();
		rating.Init();
		screenFader = transform.FindChild("ScreenFader").GetComponent<GUIScreenFader>();
	}

	public void FadeIn(Action onComplete = null)
	{
		screenFader.FadeIn(onComplete);
	}

	public void FadeOut(Action onComplete = null)
	{
		screenFader.FadeOut(onComplete);
	}

	public void DisableHUD()
	{
		// Health is hidden through its own method, while rating and kill counter are hidden by
		// deactivating their game objects; the activeSelf checks skip calls that would not change
		// the state.
		health.Hide();

		if(rating.gameObject.activeSelf)
		{
			rating.gameObject.SetActive(false);
		}
		if(killCounter.gameObject.activeSelf)
		{
			killCounter.gameObject.SetActive(false);
		}
	}

	public void EnableHUD()
	{
		health.Show();

		if(!rating.gameObject.activeSelf)
		{
			rating.gameObject.SetActive(true);
		}
		if(!killCounter.gameObject.activeSelf)
		{
			killCounter.gameObject.SetActive(true);
		}
	}

	public void ShowReadyWarning()
	{
		readyWarning.Show();
	}

	public void FakeKillCounter()
	{
		killCounter.FakeOut();
	}

	public void ShowChallengerWarning()
	{
		challengerWarning.Show();
	}

	public void SetChallengerWarningReady(bool ready)
	{
		challengerWarning.SetReady(ready);
	}

	public void CancelChallengerWarning()
	{
		challengerWarning.Cancel();
	}

	public void CancelNetworkPlayerInfo()
	{
		playerPlayerInfo.Cancel();
		opponentPlayerInfo.Cancel();
	}

	public void CancelReadyWarning()
	{
		readyWarning.Cancel();
	}

	public void ShowNetworkedMatchCancel()
	{
		networkMatchCancel.Show();
	}

	public void ShowPleaseWait()
	{
		pleaseWait.Show();
	}

	public void StopPleaseWait()
	{
		pleaseWait.Stop();
	}

	public void ShowGameOver()
	{
		gameOver.Show();
	}

	public void ShowGameOverPleaseWait()
	{
		// The game-over wait state is shown only by disabling the game-over buttons, and
		// StopGameOverPleaseWait re-enables them.
		gameOver.DisableButtons();
	}

	public void StopGameOverPleaseWait()
	{
		gameOver.EnableButtons();
	}

	public void ShowNetworkPlayerInfo(string playerName, int playerRating, string opponentName, int opponentRating)
	{
		playerPlayerInfo.Show(playerName, playerRating);
		opponentPlayerInfo.Show(opponentName, opponentRating);
	}

	public void ShowReactionTime(float ms, bool isPlayer)
	{
		// Both reaction-time widgets share one type and differ only by the child they were found
		// under, so isPlayer picks which one shows the time.
		if(isPlayer)
		{
			playerReactionTime.Show(ms);	
		}
		else
		{
			opponentReactionTime.Show(ms);
		}
	}

	public void ShowKillMilestone(int kills)
	{
		killMilestone.Show(kills);
	}

	public void StartHealth()
	{
		health.StartFlame();
	}
}
