using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// drives the game as the console does: scenes from Splash, frames, taps and button presses
static class Game
{
	public static StringWriter Out;

	public static void StartArcade(bool tutorialCleared = false)
	{
		// Captures console output so that Printed can search it.
		Console.SetOut(Out = new StringWriter());
		// Clears saved data so that no test sees another's rating or kills.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("TutorialCleared", tutorialCleared ? 1 : 0);
		Application.LoadLevel("Splash");
		Engine.Frame(1 / 60f);
		RunUntil(() => Application.loadedLevelName == "TitleScene");
		Press("StartButton");
		RunUntil(() => Application.loadedLevelName == "ArcadeScene" && GameManager.Instance.IsUpdatable());
		// With no health packs, every round brings an opponent.
		RoundManager.Instance.HEALTH_PACK_PROBABILITY = 0;
	}

	public static void RunUntil(Func<bool> done)
	{
		// 3600 frames of 1/60 s gives the condition a minute of game time.
		for (int i = 0; i < 3600 && !done(); i++) Engine.Frame(1 / 60f);
		Assert.True(done(), "timed out");
	}

	public static void Tap()
	{
		Engine.Tap();
		Engine.Frame(1 / 60f);
	}

	// presses the button once it is on screen
	public static void Press(string button)
	{
		RunUntil(() => GameObject.Find(button));
		Engine.Press(button);
		Engine.Frame(1 / 60f);
	}

	public static bool Printed(string text) { return Out.ToString().Contains(text); }

	// taps as soon as the wall opens, and waits for the kill
	public static void WinRound()
	{
		int kills = PlayerMananger.Instance.TotalKills;
		RunUntil(() => GameManager.Instance.IsUpdatable() && WallManager.Instance.IsOpen());
		Tap();
		RunUntil(() => PlayerMananger.Instance.TotalKills > kills);
	}
}
