using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The engine's part: starts the engine stand-in on the boot level, then reads commands, one a
/// line, until quit or the end of the input:
///   frames N      run N frames
///   click X Y     a left click at (X, Y), top-left origin
///   key NAME      a key (a KeyCode name) pressed for one frame
///   hold NAME N   a key held for N frames
///   type TEXT     text typed in one frame
///   tilt X Y Z    the device's tilt (Input.acceleration), kept until changed
///   touch X Y     a finger tapping (X, Y)
///   drag X1 Y1 X2 Y2 N   one finger from (X1, Y1) to (X2, Y2), moving over N frames
///   background    the app sent to the background and brought back
///   tap PATH      a touch on the NGUI object at that path (as screen names it), then one frame
///   screen        print what the last OnGUI pass showed, then the NGUI elements shown, one line each
///   quit          stop
/// </summary>
public static class Program
{
	public static void Main()
	{
		EngineHost.Start(GameStart.BuildLevel, GameStart.BootLevel);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
			{
				continue;
			}
			if (line == "quit")
			{
				break;
			}
			try
			{
				Run(line);
			}
			catch (FormatException e)
			{
				Console.WriteLine("? " + e.Message);
			}
			catch (ArgumentException e)
			{
				Console.WriteLine("? " + e.Message);
			}
			if (EngineHost.QuitRequested)
			{
				break;
			}
		}
		// The process ends here, as a player's does, with any thread the game still runs (the
		// replay capture of a tournament server whose round is not over).
		Environment.Exit(0);
	}

	private static void Run(string line)
	{
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
		string[] words = rest.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (command)
		{
			case "frames":
				EngineHost.Frames(Number(words, 0));
				break;
			case "click":
				EngineHost.Click(Number(words, 0), Number(words, 1));
				break;
			case "key":
				EngineHost.Key(Key(words));
				break;
			case "hold":
				EngineHost.Hold(Key(words), Number(words, 1));
				break;
			case "type":
				EngineHost.Type(rest);
				break;
			case "tilt":
				EngineHost.Tilt(Real(words, 0), Real(words, 1), Real(words, 2));
				break;
			case "touch":
				EngineHost.Drag(Number(words, 0), Number(words, 1), Number(words, 0), Number(words, 1), 0);
				break;
			case "drag":
				EngineHost.Drag(Number(words, 0), Number(words, 1), Number(words, 2), Number(words, 3), Number(words, 4));
				break;
			case "background":
				EngineHost.Background();
				break;
			case "tap":
				if (!UICamera.Click(GameObject.Find(rest)))
				{
					throw new ArgumentException("no active NGUI object to tap: " + rest);
				}
				EngineHost.Frames(1);
				break;
			case "screen":
				foreach (string shown in EngineHost.Screen())
				{
					Console.WriteLine(shown);
				}
				foreach (string shown in UICamera.Widgets())
				{
					Console.WriteLine(shown);
				}
				break;
			default:
				throw new FormatException("unknown command: " + command);
		}
	}

	private static int Number(string[] words, int index)
	{
		return int.Parse(NumberWord(words, index), CultureInfo.InvariantCulture);
	}

	private static float Real(string[] words, int index)
	{
		return float.Parse(NumberWord(words, index), CultureInfo.InvariantCulture);
	}

	private static string NumberWord(string[] words, int index)
	{
		if (index >= words.Length)
		{
			throw new FormatException("a number is missing");
		}
		return words[index];
	}

	private static KeyCode Key(string[] words)
	{
		if (words.Length == 0)
		{
			throw new FormatException("a key name is missing");
		}
		return (KeyCode)Enum.Parse(typeof(KeyCode), words[0], true);
	}
}
