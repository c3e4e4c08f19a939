/*
 * Drives duels against a scripted remote challenger and checks the Elo rating rules directly.
 */
using UnityEngine;
using Xunit;

public class NetworkTests
{
	// a challenger joins, our round ends, it gets ready, and we tap as the duel's wall opens
	private static void tapInDuel()
	{
		// With the tutorial cleared the challenger can join; the match starts after our round ends
		// and the challenger's ready arrives.
		Game.StartArcade(tutorialCleared: true);
		PhotonNetwork.RemoteJoin("Rival", 300);
		Game.WinRound();
		Game.RunUntil(() => Game.Printed("GUI/PleaseWait/Label: PLEASE WAIT"));
		PhotonNetwork.RemoteRPC("ReceiveClientReady");
		Game.RunUntil(() => RoundManager.Instance.IsNetworkedMatch() && GameManager.Instance.IsUpdatable() && WallManager.Instance.IsOpen());
		Game.Tap();
	}

	[Fact]
	public void ADuelWonCountsANetworkedKillMovesTheRatingAndBringsBackTheCPUs()
	{
		tapInDuel();
		int rating = ShootoutPersistence.Instance.Rating;
		Assert.True(Game.Printed("-> Rival: ReceiveReactionMs("));
		// The opponent's reaction has not arrived yet, so the shot is held at WAIT_FOR_SHOT_SPEED
		// (0.1).
		Assert.Equal(0.1f, RoundManager.Instance.Player.GetComponent<Animator>().speed);

		// A 5000 ms reaction is far slower than the tap, so the player wins the duel.
		PhotonNetwork.RemoteRPC("ReceiveReactionMs", 5000f);
		Game.RunUntil(() => PlayerMananger.Instance.NetworkedKills == 1);
		Assert.Equal(Elo.CalculateNewRating(rating, 300, true), ShootoutPersistence.Instance.Rating);
		Game.RunUntil(() => GameManager.Instance.IsUpdatable() && !RoundManager.Instance.IsNetworkedMatch());
		Assert.True(Game.Printed("[PHOTON] left the room"));
	}

	[Fact]
	public void AChallengerLeavingDuringTheDuelCancelsItAndTheArcadeGoesOn()
	{
		tapInDuel();

		PhotonNetwork.RemoteLeave();
		// Leaving must release the held shot's slow motion at once.
		Assert.Equal(1, SceneManager.GameSpeed);
		Game.RunUntil(() => GameManager.Instance.IsUpdatable() && !RoundManager.Instance.IsNetworkedMatch());
		Assert.True(Game.Printed("GUI/NetworkMatchCancel/Label: NETWORK MATCH CANCELED"));
	}

	[Fact]
	public void EloGainsMoreAgainstStrongerHasAOnePointFloorDeflatesLowLevelsAndStopsAtZero()
	{
		Elo.InitLeanplumConstants(32, 200);
		RatingLevels.InitLeanplumConstants(new[] { 0, 16, 48, 80, 112, 160, 208, 256, 304, 352, 416 });

		// Winning against a stronger rating gains 29 here, while beating a weaker one gains 3.
		Assert.Equal(129, Elo.CalculateNewRating(100, 300, true));
		Assert.Equal(303, Elo.CalculateNewRating(300, 100, true));
		// Even a near-certain win adds at least 1 point.
		Assert.Equal(1001, Elo.CalculateNewRating(1000, 0, true));
		Assert.Equal(19, Elo.CalculateNewRating(20, 2000, false));
		Assert.Equal(96, Elo.CalculateNewRating(100, 100, false));
		Assert.Equal(292, Elo.CalculateNewRating(300, 300, false));
		Assert.Equal(484, Elo.CalculateNewRating(500, 500, false));
		// A loss from 2 points stops at 0 rather than going negative.
		Assert.Equal(0, Elo.CalculateNewRating(2, 100, false));
	}
}
