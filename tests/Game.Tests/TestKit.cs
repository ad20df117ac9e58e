/*
 * Resets the engine, registers every scene, points prefs at a new temporary file and seeds the
 * random generator, then loads scenes or runs click commands, stepping the engine once after each.
 */
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test helpers: a fresh engine and prefs file per test, scene loading and clicks as the start does them.
/// </summary>
public static class TestKit
{
	static string path;

	public static void Fresh(string prefs = null)
	{
		Engine.Reset();
		Scenes.RegisterAll();
		// Removes the previous test's prefs file so only the current one stays on disk.
		if (path != null) File.Delete(path);
		path = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid() + ".prefs");
		if (prefs != null) File.WriteAllText(path, prefs);
		ObscuredPrefs.UseFile(path);
		// A fixed seed makes random draws repeat between runs.
		UnityEngine.Random.InitState(1);
	}

	public static void Load(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Step();
	}

	public static GameObject Find(string name)
	{
		return Engine.SceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public static string Text(string name)
	{
		return Find(name).GetComponent<UILabel>().text;
	}

	public static void Click(string name)
	{
		// Fails the test if the click command returns false.
		Assert.True(Commands.Run("click " + name), "no active button " + name);
		Engine.Step();
	}
}
