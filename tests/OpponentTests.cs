/*
 * Tests drive the arcade game through its shared managers: each starts arcade, wins one round,
 * sets round parameters, waits for the next round to open, taps to shoot, then checks printed
 * state transitions and player counters.
 */
using Xunit;

public class OpponentTests
{
	private static void nextRoundOpen()
	{
		// Blocks until the game accepts updates and the wall is open, so a tap lands on the new
		// round.
		Game.RunUntil(() => GameManager.Instance.IsUpdatable() && WallManager.Instance.IsOpen());
	}

	[Fact]
	public void AShotAtTheRaisedShieldIsDeflectedAndTheDuelGoesOnWhenItIsLowered()
	{
		Game.StartArcade();
		RoundManager.Instance.InitLeanplumConstants(0, 100, 1, 0);
		Game.WinRound();
		nextRoundOpen();
		Assert.IsType<ShieldCPUCharacter>(RoundManager.Instance.Characters[1]);

		Game.Tap();
		// Either transition back to Idle ends the exchange.
		Game.RunUntil(() => Game.Printed("ShieldCPU: Base.Block -> Base.Idle") || Game.Printed("ShieldCPU: Base.Deflect -> Base.Idle"));
		Assert.True(Game.Printed("ShieldCPU: Base.Block -> Base.Deflect"));
		// One kill in total means the deflected shot added none.
		Assert.Equal(1, PlayerMananger.Instance.TotalKills);
		Game.WinRound();
	}

	[Fact]
	public void AResurrectingCPUStandsUpAgainAndCountsOnlyWhenShotForGood()
	{
		Game.StartArcade();
		RoundManager.Instance.InitLeanplumConstants(100, 0, 0, 1);
		Game.WinRound();
		nextRoundOpen();

		Game.Tap();
		Game.RunUntil(() => Game.Printed("CPU: Base.Dead -> Base.Idle"));
		Assert.Equal(1, PlayerMananger.Instance.TotalKills);
		Game.WinRound();
	}

	[Fact]
	public void AHealthPackComesInsteadOfAnOpponentAndShootingItRaisesHealth()
	{
		Game.StartArcade();
		Game.WinRound();
		RoundManager.Instance.HEALTH_PACK_PROBABILITY = 1;
		nextRoundOpen();
		Assert.Single(RoundManager.Instance.Characters);

		Game.Tap();
		// A second character marks that the pack was shot.
		Game.RunUntil(() => RoundManager.Instance.Characters.Count == 2);
		Assert.Equal(2, PlayerMananger.Instance.Health);
	}
}
