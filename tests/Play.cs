using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Starts the game as the example does and drives it with typed commands.
public static class Play
{
	public static void Start(params string[] args)
	{
		// Both the prefs file and the in-memory prefs are cleared, so no save carries over from an
		// earlier test.
		File.Delete("PlayerPrefs.txt");
		PlayerPrefs.DeleteAll();
		Restart(args);
	}

	// Starts again on the save left by an earlier run.
	public static void Restart(params string[] args)
	{
		global::Game.Echo = false;
		global::Game.Boot(args);
	}

	// The title screen, with a save of the given turns and money when turns >= 0.
	public static void Title(int turns = -1, int money = 0, params string[] args)
	{
		File.Delete("PlayerPrefs.txt");
		PlayerPrefs.DeleteAll();
		if (turns >= 0)
		{
			PlayerPrefs.SetInt("money", money);
			PlayerPrefs.SetInt("turnNum", turns);
		}
		Restart(args);
		Do("wait 3");
	}

	// The game scene at the given turn, through the title's Continue.
	public static void Game(int turn = 1, int money = 0, System.Action save = null)
	{
		// turnNum is saved one below the turn asked for, since Continue plays the next one.
		// Game(1) saves 0, which still counts as a save and shows Continue.
		Title(turn - 1, money);
		// This runs after the title boot and before Continue, so the game scene reads these prefs
		// when it loads.
		if (save != null) save();
		Do("tap Continue", "wait 2");
		Assert.Equal("GameWorldBackUp", Application.loadedLevelName);
	}

	// A turn with every tutorial read and no helpers, launched at a middle ratio.
	public static void Flight(int turn = 3, int money = 0, System.Action save = null)
	{
		// The tutorials are marked first, so the caller's save can override any of them.
		Game(turn, money, () => { SeenTutorials(); if (save != null) save(); });
		NoHelpers();
		Launch();
	}

	// Runs the test with the system language set to lang.
	public static void InLanguage(string lang, System.Action test)
	{
		string old = System.Environment.GetEnvironmentVariable("LANG");
		System.Environment.SetEnvironmentVariable("LANG", lang);
		// LANG is restored even when the test throws.
		try { test(); }
		finally { System.Environment.SetEnvironmentVariable("LANG", old); }
	}

	// A device whose locale writes decimals with a comma (until the next Boot sets the invariant one).
	public static void German() { System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE"); }

	// Reads the first tutorial, then punts at the needle's first pass of the ratio.
	public static void Launch(float ratio = 0.5f)
	{
		Do("wait 2", "fire", "tap PowerCharger");
		PowerCharger charger = Get<PowerCharger>("PowerCharger");
		while (charger.currentRatio < ratio) Do("wait 0.01");
		Do("tap PowerCharger", "wait 0.5");
	}

	// Runs frames until the condition holds, at most the given seconds.
	public static bool Until(System.Func<bool> condition, float seconds = 20)
	{
		// Each try counts 1/targetFrameRate toward seconds, so 20 s at 60 fps allows 1200 tries.
		// The condition is checked again after the loop.
		for (float t = 0; t < seconds && !condition(); t += 1f / Application.targetFrameRate) Do("wait 0.01");
		return condition();
	}

	// Marks every achievement but the given ones as earned, so that they are the missions left.
	public static void OnlyMission(params string[] ids)
	{
		System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
		xml.Load(Path.Combine(System.AppContext.BaseDirectory, "Resources/Data/achievements.xml"));
		foreach (System.Xml.XmlNode node in xml.SelectNodes("achievements/achievement"))
			if (!ids.Contains(node.Attributes["id"].Value)) PlayerPrefs.SetString(node.Attributes["id"].Value, "true");
	}

	// Marks every tutorial as read, so that none pauses the game.
	public static void SeenTutorials()
	{
		foreach (string id in new[] { "punt", "mission", "kick", "bounce", "penguin", "ice", "rainicorn", "birds", "comet", "summary", "upgrades" })
		{
			PlayerPrefs.SetString("tutorial_" + id, "true");
			// Both the read flag and its _ready flag are needed.
			PlayerPrefs.SetInt("tutorial_" + id + "_ready", 1);
		}
	}

	// Keeps the helpers away, for a flight that only the player steers.
	public static GameObject Helpers;
	public static void NoHelpers()
	{
		Helpers = Find("HelpersSpawner");
		// The spawner is kept so that tests can switch it back on.
		Helpers.SetActive(false);
	}

	public static FinnScript Finn { get { return Get<FinnScript>("Finn"); } }

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) global::Game.Do(c);
		// Any exception line printed so far fails the test.
		Assert.DoesNotContain(global::Game.Lines, l => l.StartsWith("Exception"));
	}

	public static string Screen(string path = null) { return global::Game.Show(path); }
	public static bool Printed(string line) { return global::Game.Lines.Contains(line); }
	public static GameObject Find(string path) { return global::Game.Find(path); }
	public static T Get<T>(string path) where T : class { return Find(path).GetComponent<T>(); }
	public static string Level { get { return Application.loadedLevelName; } }
}
