/*
 * Checks that game over writes the rating, best kills and tutorial flag where a fresh
 * ShootoutPersistence reads them back, and that a leaderboard button signs in and shows the posted
 * best.
 */
using UnityEngine;
using Xunit;

public class GameOverTests
{
	[Fact]
	public void GameOverSavesWhatTheNextRunReads()
	{
		Game.StartArcade();
		Game.WinRound();
		ShootoutPersistence.Instance.Rating = 42;

		Game.RunUntil(GameManager.Instance.IsGameOver);
		ShootoutPersistence saved = new ShootoutPersistence();

		Assert.Equal(42, saved.Rating);
		Assert.Equal(ShootoutPersistence.Instance.MaxKills, saved.MaxKills);
		Assert.True(saved.TutorialCleared());
		Assert.True(Game.Printed("[LEANPLUM] PlayResult ratingInitial="));
	}

	[Fact]
	public void ALeaderboardButtonSignsInPostsTheBestKillsAndShowsTheBoard()
	{
		Game.StartArcade();
		Game.RunUntil(GameManager.Instance.IsGameOver);

		Game.Press("KillsLeaderboard");

		Assert.True(SocialServiceManager.Instance.IsLoggedIn());
		Assert.True(Game.Printed("[SOCIAL] Kills leaderboard: best " + ShootoutPersistence.Instance.MaxKills));
		// The Retry button must still be enabled after the leaderboard is shown.
		Assert.True(GameObject.Find("RetryButton").GetComponent<UIButton>().isEnabled);
	}
}
