/*
 * Runs one typed line against the live scene: Run splits it into words, picks a handler by the
 * first word, and returns false after printing an "error:" line to standard output. Click and Set
 * look up controls with Find, which takes only active objects whose transform chain passes
 * Visible, so a button on a popup still scaled to zero cannot be pressed. Wait and Key advance the
 * game through Engine.Step, while Show prints a snapshot of the scene without changing it.
 * QuitAsked is the only state kept here and is read by the input loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// The player's input commands: click, set, wait, key, touch, release, show and quit, one a line.
/// Run reports an unknown command or name on standard output and returns false.
/// </summary>
public static class Commands
{
	/// <summary>Set by the quit command; the start stops reading.</summary>
	public static bool QuitAsked;

	public static bool Run(string line)
	{
		// A null line counts as empty, and a null separator array splits on any whitespace, so "
		// set  Name  a b " gives the words set, Name, a and b.
		string[] words = (line ?? "").Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # succeed without doing anything, so they never
		// print an error.
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		// The rest of the line after the command word keeps its inner spacing, which Set needs for
		// values that contain spaces.
		string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
		switch (words[0].ToLowerInvariant())
		{
			case "click": return words.Length == 2 ? Click(words[1]) : Fail("usage: click NAME");
			// Because the value is cut from the rest of the line, "set Name hello world" passes
			// "hello world" as one value. The cut works because the trimmed rest always starts
			// with the name.
			case "set": return words.Length >= 3 ? Set(words[1], rest.Substring(words[1].Length).Trim()) : Fail("usage: set NAME VALUE");
			// The short-circuit && means TryFloat only runs when there are exactly two words.
			case "wait": return words.Length == 2 && TryFloat(words[1], out float s) ? Wait(s) : Fail("usage: wait SECONDS");
			case "key": return words.Length == 2 ? Key(words[1]) : Fail("usage: key NAME");
			case "touch":
				if (words.Length != 3 || !TryFloat(words[1], out float x) || !TryFloat(words[2], out float y)) return Fail("usage: touch X Y");
				Engine.SetPointer(x, y);
				return true;
			case "release": Engine.ReleasePointer(); return true;
			case "show": Show(); return true;
			case "quit": QuitAsked = true; return true;
			// Any other first word is rejected, and the message lists the accepted commands.
			default: return Fail("unknown command '" + words[0] + "' (click, set, wait, key, touch, release, show, quit)");
		}
	}

	static bool Fail(string message)
	{
		Console.WriteLine("error: " + message);
		return false;
	}

	static bool TryFloat(string s, out float value)
	{
		// The invariant culture makes "0.5" parse the same on every locale. NumberStyles.Float
		// allows a sign, a decimal point and an exponent, but not thousands separators.
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>The first object named name carrying T that the player sees: active and not scaled to zero.</summary>
	static T Find<T>(string name) where T : Component
	{
		// Objects are tested in the order of Engine.SceneObjects and the first match that has T
		// wins. Later objects with the same name are never reached.
		return Engine.SceneObjects
			.Where(o => o.name == name && o.activeInHierarchy && Visible(o.transform))
			.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	/// <summary>
	/// False when the object or a parent is scaled to zero and not popping in: NGUI popups stay active,
	/// hidden at scale 0 by UIScaleAnimation until they pop in.
	/// </summary>
	public static bool Visible(Transform t)
	{
		// Walks from the object up to the root, so a zero scale on any ancestor hides the whole
		// subtree.
		for (; t != null; t = t.parent)
		{
			// Only x and y are checked, and a scale counts as zero only when both are zero. Z is
			// ignored.
			if (t.localScale.x != 0f || t.localScale.y != 0f) continue;
			TweenScale tween = t.GetComponent<TweenScale>();
			// A zero-scale transform still counts as visible while an enabled TweenScale is
			// growing it toward a non-zero size. For example, a popup at scale 0 with an enabled
			// tween to (1,1,1) passes, but the same popup with the tween disabled fails.
			if (tween == null || !tween.enabled || tween.to == Vector3.zero) return false;
		}
		return true;
	}

	static bool Click(string name)
	{
		UIButton button = Find<UIButton>(name);
		if (button == null) return Fail("no button '" + name + "' on screen");
		// Runs the button's onClick delegates in order directly, with no pointer event involved.
		EventDelegate.Execute(button.onClick);
		return true;
	}

	static bool Set(string name, string value)
	{
		// When a slider and an input share a name, the slider wins.
		UISlider slider = Find<UISlider>(name);
		if (slider != null)
		{
			if (!TryFloat(value, out float v)) return Fail("slider value must be a number: " + value);
			slider.value = v;
			return true;
		}
		UIInput input = Find<UIInput>(name);
		if (input == null) return Fail("no slider or input '" + name + "' on screen");
		input.value = value;
		return true;
	}

	/// <summary>Runs the game for that many seconds of real time, one step per 20 ms.</summary>
	static bool Wait(float seconds)
	{
		// With 20 ms steps, one second rounds to 50 steps. Zero or negative seconds give no steps
		// at all.
		int steps = (int)Math.Round(seconds / Engine.StepSeconds);
		Stopwatch clock = Stopwatch.StartNew();
		for (int i = 1; i <= steps && !Engine.QuitRequested; i++)
		{
			Engine.Step();
			// Step i should end at i × step length in milliseconds. At step 3 with 45 ms elapsed,
			// 60 − 45 leaves 15 ms to sleep. When the game runs behind, it does not sleep and does
			// not skip steps.
			int ahead = (int)(i * Engine.StepSeconds * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0) Thread.Sleep(ahead);
		}
		return true;
	}

	static bool Key(string name)
	{
		// Enum.TryParse also accepts a plain number as a KeyCode value, so numeric names are
		// rejected here.
		if (!Enum.TryParse(name, true, out KeyCode key) || int.TryParse(name, out _)) return Fail("unknown key '" + name + "'");
		Engine.HoldKey(key);
		Engine.Step();
		return true;
	}

	/// <summary>Prints the scene, the active labels, popups and panels, and on the stage the player and what is on screen.</summary>
	static void Show()
	{
		// One list of active objects feeds every section, so all lines describe the same moment.
		List<GameObject> active = Engine.SceneObjects.Where(o => o.activeInHierarchy).ToList();
		Console.WriteLine("scene: " + Engine.ActiveSceneName);
		// A name seen twice among the active objects goes into repeated, and only those names get
		// a parent prefix below.
		HashSet<string> seen = new HashSet<string>(), repeated = new HashSet<string>();
		foreach (GameObject o in active)
			if (!seen.Add(o.name)) repeated.Add(o.name);
		List<GameObject> shown = active.Where(o => Visible(o.transform)).ToList();
		foreach (GameObject o in shown)
		{
			// A name many objects share (Label_OwnCount, Checkbox, ...) is shown with its parent's.
			string name = repeated.Contains(o.name) && o.transform.parent != null ? o.transform.parent.name + "/" + o.name : o.name;
			UILabel label = o.GetComponent<UILabel>();
			if (label != null) Console.WriteLine("  " + name + ": " + OneLine(label.text));
			UISprite sprite = o.GetComponent<UISprite>();
			// Sprites with an empty sprite name are left out.
			if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) Console.WriteLine("  " + name + ": [" + sprite.spriteName + "]");
			UIInput input = o.GetComponent<UIInput>();
			if (input != null) Console.WriteLine("  " + name + ": input '" + input.value + "'");
			UISlider slider = o.GetComponent<UISlider>();
			if (slider != null) Console.WriteLine("  " + name + ": slider " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
			UIToggle toggle = o.GetComponent<UIToggle>();
			if (toggle != null && toggle.value) Console.WriteLine("  " + name + ": checked");
		}
		// An object counts as a popup or panel when it has a UIPanel or its name contains "Popup"
		// or "Panel" in any case. Labels and buttons are excluded even when their names match.
		List<string> popups = shown.Where(o => o.GetComponent<UILabel>() == null && o.GetComponent<UIButton>() == null && (IsNamed(o, "Popup") || IsNamed(o, "Panel") || o.GetComponent<UIPanel>() != null))
			.Select(o => o.name).ToList();
		Console.WriteLine("popups/panels: " + (popups.Count == 0 ? "-" : string.Join(", ", popups)));
		// Distinct prints a shared button name once; clicking that name reaches the first match
		// that Find returns.
		List<string> buttons = shown.Where(o => o.GetComponent<UIButton>() != null).Select(o => o.name).Distinct().ToList();
		Console.WriteLine("buttons: " + (buttons.Count == 0 ? "-" : string.Join(" ", buttons)));
		// This uses all active objects, not only visible ones. GetComponentsInChildren also checks
		// the object's own UbhShotCtrl.
		List<string> firing = active.Where(o => o.GetComponent<PlayerUbhShotController>() != null
			&& o.GetComponentsInChildren<UbhShotCtrl>().Any(c => c.shooting)).Select(o => o.name).ToList();
		if (firing.Count > 0) Console.WriteLine("firing: " + string.Join(", ", firing));

		foreach (GameObject o in active.Where(o => o.GetComponent<MenuScrollViewCtrl>() != null || o.GetComponent<MoveCamera>() != null))
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.##}, {2:0.##}, {3:0.##})",
				o.name, o.transform.localPosition.x, o.transform.localPosition.y, o.transform.localPosition.z));
		// The bus volumes are printed only when at least one of them is non-zero.
		if (MasterAudio.GetBusVolume("BGM") != 0f || MasterAudio.GetBusVolume("FX") != 0f)
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "audio buses: BGM {0:0.##}  FX {1:0.##}",
				MasterAudio.GetBusVolume("BGM"), MasterAudio.GetBusVolume("FX")));

		GameObject player = active.FirstOrDefault(o => o.tag == "PlayerBase");
		// Without an object tagged PlayerBase, such as on menus, the stage section is skipped.
		if (player == null) return;
		Vector3 p = player.transform.position;
		int enemies = active.Count(o => o.layer == Header.TARGET_LAYER);
		int bullets = active.Count(o => o.GetComponent<UbhBullet>() != null
			|| o.tag == "EnemyBolt" || o.tag == "Bolt" || o.tag == "piercingBolt" || o.tag == "ExplodeBolt");
		int items = active.Count(o => o.GetComponent<ItemController>() != null);
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "player: ({0:0.##}, {1:0.##})  enemies: {2}  bullets: {3}  items: {4}",
			p.x, p.y, enemies, bullets, items));
		if (Time.timeScale != 1f) Console.WriteLine("time scale: " + Time.timeScale.ToString("0.##", CultureInfo.InvariantCulture));
		// Super-weapon effects on screen: moon shots, falling stars, lightning, fire.
		List<string> effects = active.Where(o => o.tag == "laserBeam" || o.tag == "ubhPlayerBulletPiercing" || o.tag == "piercingBolt")
			.GroupBy(o => o.name.Replace("(Clone)", "")).Select(g => g.Key + " x" + g.Count()).ToList();
		// Clones of one prefab are grouped under the name without "(Clone)", so three moon shots
		// print as one name followed by x3.
		if (effects.Count > 0) Console.WriteLine("special weapon: " + string.Join(", ", effects));
	}

	static bool IsNamed(GameObject o, string part)
	{
		return o.name.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
	}

	static string OneLine(string text)
	{
		// CRLF must be replaced before LF. Otherwise "A\r\nB" would come out as "A\r | B" instead
		// of "A | B".
		return (text ?? "").Replace("\r\n", " | ").Replace("\n", " | ");
	}
}
