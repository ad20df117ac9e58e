using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The start: does Unity's part. It opens the prefs file, registers the scenes, loads LOGIN and then
/// reads the player's commands from standard input, one a line, stepping the game after each.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		ObscuredPrefs.UseFile(PrefsPath());
		Scenes.RegisterAll();
		Engine.LoadScene("LOGIN");

		string line;
		while (!Engine.QuitRequested && !Commands.QuitAsked && (line = Console.ReadLine()) != null)
		{
			try
			{
				if (Commands.Run(line) && !Commands.QuitAsked && !Engine.QuitRequested)
				{
					// A step lets the command take effect; after a scene load, one more runs the new scene's Start.
					string scene = Engine.ActiveSceneName;
					Engine.Step();
					if (Engine.ActiveSceneName != scene) Engine.Step();
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + line.Trim() + ": " + (e.InnerException ?? e).Message);
			}
		}
		return 0;
	}

	/// <summary>$GAME_PREFS_FILE if set, else StarShooter/prefs.txt in the user's data folder.</summary>
	public static string PrefsPath()
	{
		string path = Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
		if (!string.IsNullOrEmpty(path)) return path;
		string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "StarShooter");
		Directory.CreateDirectory(dir);
		return Path.Combine(dir, "prefs.txt");
	}
}
