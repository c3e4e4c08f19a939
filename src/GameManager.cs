/*
 * Runs one game scene as a singleton state machine. Start pushes remote-configured constants into
 * the other managers, initializes them, and waits two frames. It then fades in and shows the ready
 * warning one second later. After that, the GUI and network code drive transitions through the
 * public methods, and changeState logs each one. Network callbacks use the current state to decide
 * how to cancel a pending or running match. PostMatch and GameOver write the persisted rating and
 * report results.
 */
using UnityEngine;
using System;
using System.Collections;

public class GameManager : MonoBehaviour
{
	/* === CONSTANTS === */
	public enum Mode
	{
		ARCADE,
		VERSUS
	}
	
	public enum State
	{
		STARTED,
		READY_WARNING,
		NETWORK_MATCH_INFO,
		PLAYING,
		POST_MATCH,
		PREPARING_NETWORK_MATCH,
		CANCELING_NETWORK_MATCH,
		GAME_OVER
	}
	
	/* === PUBLIC PROPERTIES === */
	public Mode GAME_MODE;
	
	/* === PRIVATE PROPERTIES === */
	private State state;
	/// <summary>
	/// Set only in arcade mode, by NotifyRoomFilled, to whether the room currently holds a
	/// challenger.
	/// </summary>
	private bool pendingArcadeChallenger = false;
	private bool inNetworkMatch = false;
	/// <summary>
	/// Ensures a non-master client sends ClientReady at most once per PrepareNetworkMatch.
	/// </summary>
	private bool clientSentReady = false;
	private bool tutorialCleared;
	
	/* === PUBLIC ACCESSORS === */
	public bool IsArcadeMode { get { return GAME_MODE == Mode.ARCADE; } }
	public bool IsVersusMode { get { return GAME_MODE == Mode.VERSUS; } }
	
	public bool PendingArcadeChallenger { get { return pendingArcadeChallenger; } }
	public bool InNetworkMatch { get { return inNetworkMatch; } }
	
	public bool TutorialCleared
	{
		get
		{
			return tutorialCleared;
		}
		set
		{
			tutorialCleared = value;
		}
	}

	public Texture[] STAGE_TEXTURES;

	/// <summary>
	/// Index into STAGE_TEXTURES that also selects the ambience track; it stays 0 until the
	/// tutorial is cleared.
	/// </summary>
	private int timeOfDay;
	
    /* === SINGLETON REQUIREMENTS === */
    private static GameManager instance = null;
    
    public static GameManager Instance { get { return instance; } }
	
	/* === MONOBEHAVIOUR METHODS === */
	public void Awake()
	{
		// The first instance to wake becomes Instance; later copies stay alive but are never
		// returned by it.
		if (!instance)
		{
			instance = this;
		}
	}
	
	public void Start()
	{
		// Runs before any Init call, and Elo's K and D stay zero until this runs.
		initLeanplumConstants();
		
		KPIValues.Reset();
		KPIValues.RatingInitial = ShootoutPersistence.Instance.Rating;
		
		tutorialCleared = ShootoutPersistence.Instance.TutorialCleared();

		PlayerMananger.Instance.Init();
		WallManager.Instance.Init();
		RoundManager.Instance.Init();
		GUIGame.Instance.Init();
		
		AdManager.Instance.ShowIconStrip();

		if (tutorialCleared)
		{
			randomizeTimeOfDay();
		}

		StartCoroutine(waitForFrame(2));
		
		// The returned rating is discarded.
		Elo.CalculateNewRating(43, 1, false);
	}

	private void initLeanplumConstants()
	{
		PlayerMananger.Instance.InitLeanplumConstants(
			LeanplumVariableManager.Instance.MaxHealth.Value,
			LeanplumVariableManager.Instance.InitialHealth.Value);
			
		WallManager.Instance.InitLeanplumConstants(
			LeanplumVariableManager.Instance.WallOpenMin.Value,
			LeanplumVariableManager.Instance.WallOpenMax.Value);
		
		CPUReactionLevels.InitLeanplumConstants(
			LeanplumVariableManager.Instance.CpuReactionTimes.Value,
			LeanplumVariableManager.Instance.ShieldBlockMin.Value,
			LeanplumVariableManager.Instance.ShieldBlockMax.Value);
		
		RoundManager.Instance.InitLeanplumConstants(
			LeanplumVariableManager.Instance.IntroduceShieldKillCount.Value,
			LeanplumVariableManager.Instance.IntroduceResurrectKillCount.Value,
			LeanplumVariableManager.Instance.ShieldProbability.Value,
			LeanplumVariableManager.Instance.ResurrectProbability.Value);
		
		RatingLevels.InitLeanplumConstants(LeanplumVariableManager.Instance.EloRatingLevels.Value);
		
		Elo.InitLeanplumConstants(
			LeanplumVariableManager.Instance.EloK.Value,
			LeanplumVariableManager.Instance.EloD.Value);
	}
	
	private void randomizeTimeOfDay()
	{
		GameObject terrain = GameObject.Find("Terrain");

		// Range with integer bounds excludes the upper bound, so the index is always within
		// STAGE_TEXTURES.
		timeOfDay = UnityEngine.Random.Range(0, STAGE_TEXTURES.Length);
		terrain.transform.FindChild("Backdrop").renderer.sharedMaterial.mainTexture = STAGE_TEXTURES[timeOfDay];
	}
	
	private IEnumerator waitForFrame(int num)
	{
		int i = 0;
		while (i < num)
		{
			yield return null;
			i += 1;
		}
      	// After the fade, this plays the ambience matching timeOfDay, enables networking only once
      	// the tutorial is cleared, and schedules ReadyWarning one second later through startIn.
      	GUIGame.Instance.FadeIn(
			() =>
			{
				AudioManager.Instance.PlayBgm("Ambience" + timeOfDay, true, 0.15f, 0);
				
				if (tutorialCleared)
				{
					PhotonManager.Instance.Init();
				}
						
				GUIGame.Instance.StartHealth();
				StartCoroutine(startIn());
			});
	}
	
	private IEnumerator startIn()
	{
		yield return new WaitForSeconds(1);
		ReadyWarning();
	}
	
	public void Update()
	{
		// Accumulates real-time milliseconds every frame, whatever the state.
		KPIValues.PlayTimeMs += SceneManager.RtDtMs;
	}
	
	// note: x1 for normal gameplay
	public void SetGameSpeed(float speed)
	{
		SceneManager.Instance.SetSpeed(speed);
		RoundManager.Instance.UpdateSpeed();
	}
	
	private void changeState(State state)
	{
		ConsoleLogger.Log("[GAME] Game State: " + this.state + " -> " + state);	
		this.state = state;
	}
	
	public void NotifyRoomFilled(bool filled)
	{
		// The whole method does nothing in versus mode.
		if (IsArcadeMode)
		{
			if (!filled)
			{
				// A challenger left before the match began, so the pending warning and wait screen
				// are torn down before cancelling.
				if (state == State.PREPARING_NETWORK_MATCH)
				{
					GUIGame.Instance.CancelChallengerWarning();
					GUIGame.Instance.StopPleaseWait();
					GUIGame.Instance.EnableHUD();
					CancelNetworkMatch();
				}
				else if (state == State.PLAYING || state == State.READY_WARNING || state == State.NETWORK_MATCH_INFO)
				{
					// In these states, the match is cancelled only if the current round is
					// networked, and any overlay for the current state is closed first.
					if (RoundManager.Instance.IsNetworkedMatch())
					{
						GUIGame.Instance.StopPleaseWait(); // e.g. transition
						GUIGame.Instance.EnableHUD();
						
						if (state == State.NETWORK_MATCH_INFO)
						{
							GUIGame.Instance.CancelNetworkPlayerInfo();
						}
						else if (state == State.READY_WARNING)
						{
							GUIGame.Instance.CancelReadyWarning();
						}
						
						CancelNetworkMatch();
					}
				}
			}
			
			pendingArcadeChallenger = filled;
		}
	}
	
	public void SetInNetworkMatch(bool isIn)
	{
		inNetworkMatch = isIn;
	}
	
	public void ReadyWarning()
	{
		changeState(State.READY_WARNING);
		GUIGame.Instance.ShowReadyWarning();
	}
	
	public void NetworkMatchInfo()
	{
		changeState(State.NETWORK_MATCH_INFO);
		GUIGame.Instance.ShowNetworkPlayerInfo(ShootoutPersistence.Instance.Nickname, ShootoutPersistence.Instance.Rating, PhotonManager.Instance.CurrentOpponent.Name, PhotonManager.Instance.CurrentOpponent.Rating);
	}
	
	public void Play()
	{
		changeState(State.PLAYING);
		WallManager.Instance.Go();
	}
	
	public void PostMatch(bool networked, bool won, bool killCountDelay, bool resurrect)
	{
		changeState(State.POST_MATCH);
		
		int bonusPts = 0;
		if (won && !resurrect)
		{
			// killCountDelay adds one to the stored kill count. A bonus is paid only on multiples
			// of ten: 20 kills gives a multiplier of 2 and a bonus of 5·(2+1) = 15.
			int totalKills = killCountDelay ? PlayerMananger.Instance.TotalKills + 1 : PlayerMananger.Instance.TotalKills;
			if (totalKills % 10 == 0)
			{
				int multiplier = totalKills / 10;
				bonusPts = summation(multiplier, 0);
				GUIGame.Instance.ShowKillMilestone(totalKills);
			}
		}
		
		if (networked)
		{
			// Networked matches replace the rating with the Elo result plus any bonus; offline
			// matches only add the bonus.
			int eloRating = Elo.CalculateNewRating(ShootoutPersistence.Instance.Rating, PhotonManager.Instance.CurrentOpponent.Rating, won);
			if (bonusPts > 0)
			{
				eloRating += bonusPts;
			}
			
			ShootoutPersistence.Instance.Rating = eloRating;
		}
		else if (bonusPts > 0)
		{
			ShootoutPersistence.Instance.Rating += bonusPts;
		}
	}

	private int summation(int n, int sum)
	{
	    // Adds 5·n for each n down to 1, giving 5·n(n+1)/2; n = 0 returns 0.
	    sum += n * 5;
	    n--;
	    
		if(n <= 0)
	        return sum;
	    
		return summation(n, sum);
	}
	
	public void PrepareNetworkMatch()
	{
		changeState(State.PREPARING_NETWORK_MATCH);
		GUIGame.Instance.ShowChallengerWarning();
		
		// The master creates the RPC relay; a client instead resets its ready flag so that
		// SendClientReady can fire again.
		if (PhotonNetwork.isMasterClient)
		{
			PhotonManager.Instance.GenerateRPCRelayManager();
		}
		else
		{
			clientSentReady = false;
		}
	}
	
	public void CancelNetworkMatch()
	{
		// A speed other than 1 means slow motion is active, so blur, shot waiting and speed are
		// restored before the cancel screen shows.
		if (SceneManager.GameSpeed != 1)
		{
			ViewManager.Instance.StopBlur();
			RoundManager.Instance.WaitForShot(false);
			GameManager.Instance.SetGameSpeed(1);
		}
		
		GUIGame.Instance.ShowNetworkedMatchCancel();
		
		if (WallManager.Instance.IsOpen())
		{
			WallManager.Instance.DramaticClose(false, null);
		}
		
		// The state is set to CANCELING_NETWORK_MATCH before PhotonManager is told, so that the
		// check in IsCancelingNetworkMatch already holds.
		changeState(State.CANCELING_NETWORK_MATCH);
		PhotonManager.Instance.CancelNetworkMatch();
	}
	
	public void ProgressFromNetworkMatchCancel()
	{
		RoundManager.Instance.NextRound();
	}
	
	public bool SendClientReady()
	{
		// The master never needs to signal ready. A client returns true only on the call that
		// actually sends. A false result means it was not sent: the state is wrong, it was already
		// sent, or the relay does not exist yet.
		if (PhotonNetwork.isMasterClient)
		{
			return true;
		}
		else if (state == State.PREPARING_NETWORK_MATCH && !PhotonNetwork.isMasterClient && !clientSentReady && PhotonManager.Instance.RpcRelay != null)
		{
			PhotonManager.Instance.RpcRelay.ClientReady();
			clientSentReady = true;
			return true;
		}

		return false;
	}
	
	public void GameOver()
	{
		changeState(State.GAME_OVER);
		
		// Saves before reading the rating, so the KPI and leaderboard see the value that PostMatch
		// wrote.
		ShootoutPersistence.Instance.Save();
		KPIValues.RatingFinal = ShootoutPersistence.Instance.Rating;
		KPIValues.SendPlayResultValues();

		if (SocialServiceManager.Instance.IsLoggedIn())
		{
			// Kills are posted only when this run matches or beats the stored MaxKills; the rating
			// is always posted while logged in.
			if (PlayerMananger.Instance.TotalKills >= ShootoutPersistence.Instance.MaxKills)
			{
				SocialServiceManager.Instance.PostToLeaderboard(LeaderboardType.Kills, PlayerMananger.Instance.TotalKills);
			}
			
			SocialServiceManager.Instance.PostToLeaderboard(LeaderboardType.Rating, ShootoutPersistence.Instance.Rating);
		}

		GUIGame.Instance.ShowGameOver();
	}
	
	public void BackToTitle()
	{
		// Network cleanup happens before the fade begins; the scene loads only in the fade's
		// completion callback.
		PhotonManager.Instance.Cleanup();
		GUIGame.Instance.FadeOut(
			() =>
			{
				SceneManager.Instance.LoadScene("TitleScene");
    		});
	}
	
	public void PlayAgain()
	{
		AdManager.Instance.HideIconStrip();
		PhotonManager.Instance.Cleanup();
		GUIGame.Instance.FadeOut(
			() =>
			{
				SceneManager.Instance.LoadScene("ArcadeScene");
    		});
	}

	public bool IsUpdatable()
	{
		return state == State.PLAYING;
	}
	
	public bool IsPostMatch()
	{
		return state == State.POST_MATCH;
	}
	
	public bool IsPreparingNetworkMatch()
	{
		return state == State.PREPARING_NETWORK_MATCH;
	}
	
	public bool IsCancelingNetworkMatch()
	{
		return state == State.CANCELING_NETWORK_MATCH;
	}
	
	public bool IsGameOver()
	{
		return state == State.GAME_OVER;
	}
	
	public bool IsNetworkPenalizable()
	{
		// True while a network match is pending or running, from preparation through play.
		return state == State.READY_WARNING || state == State.NETWORK_MATCH_INFO || state == State.PLAYING || state == State.PREPARING_NETWORK_MATCH;
	}
}
