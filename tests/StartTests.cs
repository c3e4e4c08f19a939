/*
 * Starting arcade mode must print the start label, the ready warning and the switch to PLAYING.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashLeadsThroughTheTitleToAnArcadeRound()
	{
		Game.StartArcade();

		Assert.True(Game.Printed("GUI/StartButton/Label: TAP TO START"));
		Assert.True(Game.Printed("GUI/ReadyWarning/Label: READY..."));
		Assert.True(Game.Printed("Game State: READY_WARNING -> PLAYING"));
	}
}
