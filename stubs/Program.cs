// Stand-in for the Unity player (not Unity API): loads "Splash" and runs about 60 frames a second, while
// standard input is read on the side. An empty line is a tap; a word presses the active button of that
// name; "join NAME RATING", "ready", "react MS" and "leave" are what the other player does; "quit" or the
// end of input stops. A line is taken at least a second after the one before it, and the end of input
// stops the game 5 seconds after the last line, so that piped input plays at a person's pace.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
	private const float FRAME_SECONDS = 1 / 60f;

	public static void Main()
	{
		ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				lines.Enqueue(line.Trim());
			}
			lines.Enqueue(null);
		});
		reader.IsBackground = true;
		reader.Start();

		Application.LoadLevel("Splash");
		Stopwatch clock = Stopwatch.StartNew();
		double nextLineAt = 0;
		double stopAt = double.MaxValue;
		double frames = 0;
		while (clock.Elapsed.TotalSeconds < stopAt)
		{
			string line;
			if (clock.Elapsed.TotalSeconds >= nextLineAt && lines.TryDequeue(out line))
			{
				nextLineAt = clock.Elapsed.TotalSeconds + 1;
				if (line == "quit") return;
				if (line == null) stopAt = clock.Elapsed.TotalSeconds + 5;
				else command(line);
			}

			Engine.Frame(FRAME_SECONDS);
			frames++;
			double ahead = frames * FRAME_SECONDS - clock.Elapsed.TotalSeconds;
			if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
		}
	}

	private static void command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int number = 0;
		if (words.Length == 0) Engine.Tap();
		else if (words.Length > 1 && !int.TryParse(words[words.Length - 1], out number)) UnityEngine.Debug.Log("[INPUT] not a number: " + line);
		else if (words[0] == "join" && words.Length == 3) PhotonNetwork.RemoteJoin(words[1], number);
		else if (words[0] == "ready") PhotonNetwork.RemoteRPC("ReceiveClientReady");
		else if (words[0] == "react" && words.Length == 2) PhotonNetwork.RemoteRPC("ReceiveReactionMs", (float)number);
		else if (words[0] == "leave") PhotonNetwork.RemoteLeave();
		else Engine.Press(words[0]);
	}
}
