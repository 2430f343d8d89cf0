// The start of Bike Blast: builds the scene, runs 30 frames a second and reads one command a line from standard input:
// tap NAME · key KEY · wait SECONDS · answer YES|NO|OK · focus true|false · hit ANIMATIONTYPE · show · quit
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

static class Program
{
	static bool s_Quit;

	static int Main(string[] args)
	{
		string scores = "http://127.0.0.1:5080", player = "player1", prefs = null;
		string[] friends = new string[0];
		// Options come in flag/value pairs. An unknown flag, or one without a value, prints the
		// usage and exits with 2.
		for (int i = 0; i < args.Length; i += 2)
		{
			switch (i + 1 < args.Length ? args[i] : "")
			{
				case "--scores": scores = args[i + 1]; break;
				case "--player": player = args[i + 1]; break;
				case "--friends": friends = args[i + 1].Split(',', StringSplitOptions.RemoveEmptyEntries); break;
				case "--prefs": prefs = args[i + 1]; break;
				default: Console.Error.WriteLine("usage: [--scores URL] [--player ID] [--friends ID,ID] [--prefs FILE]"); return 2;
			}
		}
		BikeBlastScene.Build(scores, player, friends, prefs);

		var lines = new BlockingCollection<string>();
		// The reader thread is a background thread, so it can't keep the process alive.
		// CompleteAdding at the end of input lets the loop end.
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();

		Stopwatch clock = Stopwatch.StartNew();
		long frame = 0;
		// Starts at 3, so the first screen prints on the third frame; no command is taken while it
		// counts down.
		int settle = 3;
		while (!StandIn.QuitRequested && !s_Quit)
		{
			// Frame n is due at n × 1000 / 30 ms, so frame 30 is due at 1000 ms; the loop sleeps
			// only when it is ahead.
			long due = frame * 1000 / 30 - clock.ElapsedMilliseconds;
			if (due > 0)
				Thread.Sleep((int)due);
			StandIn.Frame(1f / 30f);
			frame++;
			if (settle > 0)
			{
				if (--settle == 0)
					Print();
				continue;
			}
			string line;
			// IsCompleted becomes true only once input has ended and every line has been taken.
			if (lines.IsCompleted)
				break;
			if (lines.TryTake(out line))
				settle = Run(line.Trim());
		}
		if (StandIn.QuitRequested)
			Console.WriteLine("== the game quit");
		PlayerPrefs.Save();
		return 0;
	}

	// Runs one command; returns the frames to run before the screen is printed.
	static int Run(string line)
	{
		Console.WriteLine("> " + line);
		// Splits into the command and the rest, so the argument may contain spaces.
		string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = w.Length > 1 ? w[1].Trim() : "";
		try
		{
			switch (w.Length == 0 ? "" : w[0])
			{
				case "tap": BikeBlastScene.Tap(arg); break;
				case "key": StandIn.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg)); break;
				// The frame count is truncated and at least one: wait 2.5 gives 75 frames.
				case "wait": return Math.Max(1, (int)(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) * 30));
				case "answer": AVMsgBox.Answer((AVMsgBoxResponse)Enum.Parse(typeof(AVMsgBoxResponse), arg)); break;
				case "focus": StandIn.SendFocus(bool.Parse(arg)); break;
				case "hit": BikeBlastScene.Hit(arg); break;
				case "show": return 1;
				case "quit": s_Quit = true; return 0;
				// A 0 leaves settle at zero, so no screen is printed for this command.
				case "": return 0;
				default: Console.WriteLine("unknown command (tap NAME, key KEY, wait S, answer YES|NO|OK, focus true|false, hit TYPE, show, quit)"); return 0;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("! " + e.Message);
			return 0;
		}
		// Other commands run 15 frames, half a second, before the screen prints.
		return 15;
	}

	static void Print()
	{
		Console.Write(BikeBlastScene.Describe());
		foreach (string h in StandIn.TakeHappened())
			Console.WriteLine("  * " + h);
	}
}
