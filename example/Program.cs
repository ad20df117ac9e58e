using System;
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
		ObscuredPrefs.UseFile(ObscuredPrefs.DefaultFilePath());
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
}
