/*
 * Plays arcade mode through Game's scripted frames, taps and button presses. The tests check a won
 * round, game over followed by retry, the kill milestone and its rating bonus, and the table
 * lookups for CPU reaction times and rating levels.
 */
using UnityEngine;
using Xunit;

public class ArcadeTests
{
	[Fact]
	public void ATapThatBeatsTheCPUKillsItAndBringsANewOne()
	{
		Game.StartArcade();
		// Index 1 is the CPU because RoundManager.Init spawns the player first.
		Character cpu = RoundManager.Instance.Characters[1];

		Game.WinRound();
		Game.RunUntil(GameManager.Instance.IsUpdatable);

		Assert.True(Game.Printed("GUI/KillCounter/Label: KILLS 1"));
		// Unity's bool conversion makes a destroyed object test false, so this checks that the
		// killed CPU is gone.
		Assert.False(cpu);
		Assert.IsType<BasicCPUCharacter>(RoundManager.Instance.Characters[1]);
	}

	[Fact]
	public void ALostRoundWithoutHealthEndsInGameOverAndRetryStartsAgain()
	{
		Game.StartArcade();
		GameManager game = GameManager.Instance;

		// No tap is made, so the CPU wins every round until the player's health runs out.
		Game.RunUntil(game.IsGameOver);
		Game.Press("RetryButton");
		Game.RunUntil(() => GameManager.Instance != game && GameManager.Instance.IsUpdatable());

		Assert.Equal(0, PlayerMananger.Instance.TotalKills);
		Assert.True(Game.Printed("GUI/GameOver/Result/TotalKillsLabel/Num: KILLS: 0"));
	}

	[Fact]
	public void EveryTenthKillShowsTheMilestoneAndAddsAGrowingBonus()
	{
		Game.StartArcade();
		int rating = ShootoutPersistence.Instance.Rating;
		for (int i = 0; i < 9; i++) PlayerMananger.Instance.IncrementKills(false);

		// The asserted ratings show that a win whose last argument is true adds nothing, the next
		// win adds 5, and the win after ten more kills adds 15.
		GameManager.Instance.PostMatch(false, true, true, true);
		Assert.Equal(rating, ShootoutPersistence.Instance.Rating);
		GameManager.Instance.PostMatch(false, true, true, false);
		Assert.Equal(rating + 5, ShootoutPersistence.Instance.Rating);
		for (int i = 0; i < 10; i++) PlayerMananger.Instance.IncrementKills(false);
		GameManager.Instance.PostMatch(false, true, true, false);
		Assert.Equal(rating + 5 + 15, ShootoutPersistence.Instance.Rating);

		Engine.Frame(1 / 60f);
		Assert.True(Game.Printed("GUI/KillMilestone/Label: 20 KILLS!"));
	}

	[Fact]
	public void CPUReactionComesFromThePairOfTheKillCountAndHoldsAtTheLastPair()
	{
		// The table is read as min/max pairs: 0 kills takes the first pair (100 to 100, so exactly
		// 100), and 1 kill or 50 kills both use the last pair.
		CPUReactionLevels.InitLeanplumConstants(new float[] { 100, 100, 200, 300 }, 0, 0);

		Assert.Equal(100, CPUReactionLevels.GetReactionMs(0));
		Assert.InRange(CPUReactionLevels.GetReactionMs(1), 200, 300);
		Assert.InRange(CPUReactionLevels.GetReactionMs(50), 200, 300);
	}

	[Fact]
	public void RatingLevelsAndThresholdsAtTheirEdges()
	{
		RatingLevels.InitLeanplumConstants(new[] { 0, 16, 48 });
		int lower = -1, upper = -1;

		Assert.Equal(0, RatingLevels.GetRatingLevel(15));
		Assert.Equal(1, RatingLevels.GetRatingLevel(16));
		Assert.Equal(2, RatingLevels.GetRatingLevel(1000));
		RatingLevels.GetRatingThresholds(15, ref lower, ref upper);
		Assert.Equal((0, 16), (lower, upper));
		RatingLevels.GetRatingThresholds(16, ref lower, ref upper);
		Assert.Equal((16, 48), (lower, upper));
		// Past the top level, the thresholds stay at the last pair (16, 48) rather than going
		// beyond the table.
		RatingLevels.GetRatingThresholds(1000, ref lower, ref upper);
		Assert.Equal((16, 48), (lower, upper));
	}
}
