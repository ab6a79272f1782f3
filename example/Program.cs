// Runs the game's scene and reads commands, one a line: screen, click LABEL, call TYPE.METHOD [ARGS],
// frames N, quit. Options: --start-screen NAME, --new-game-every-run. Saves go to the folder that the
// environment variable GAME_DATA_FOLDER names.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int start = Array.IndexOf(args, "--start-screen");
		EScreen startScreen = start >= 0 ? (EScreen)Enum.Parse(typeof(EScreen), args[start + 1]) : EScreen.NONE;
		GameScene scene = new GameScene(null, startScreen, args.Contains("--new-game-every-run"));
		scene.Settle();
		Console.Write(scene.Describe());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			try
			{
				switch (words[0])
				{
					case "quit":
						return 0;
					case "screen":
						break;
					case "click":
						if (!scene.Click(string.Join(" ", words.Skip(1).ToArray())))
						{
							Console.WriteLine("No such button.");
						}
						break;
					case "call":
						object result = scene.Call(words[1], words.Skip(2).ToArray());
						if (result != null)
						{
							Console.WriteLine("=> " + result);
						}
						break;
					case "frames":
						PlayerLoop.RunFrames(int.Parse(words[1]));
						break;
					default:
						Console.WriteLine("Commands: screen, click LABEL, call TYPE.METHOD [ARGS], frames N, quit");
						continue;
				}
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException ? e.InnerException : e;
				Console.WriteLine("Error: " + inner.GetType().Name + ": " + inner.Message);
			}
			scene.Settle();
			Console.Write(scene.Describe());
		}
		return 0;
	}
}
