using System;
using System.Globalization;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The start program: does the engine's part for the game in src/. It builds the scene, runs
	/// frames of 1/60 s and reads one command a line from standard input (see README).
	/// Options: --width N (Screen.width), --prefs FILE (the preferences file).
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string prefs = "player_prefs.json";
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--width")
					Screen.width = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
				else if (args[i] == "--prefs")
					prefs = args[i + 1];
			}

			SceneBuilder.Start(prefs);
			Commands.Show(Console.Out);
			string line;
			while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
				if (!Commands.Execute(line, Console.Out))
					break;
			PlayerPrefs.Save();
			return 0;
		}
	}
}
