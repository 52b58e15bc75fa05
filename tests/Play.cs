using System.IO;
using System.Linq;
using UnityEngine;

// Starts the game as the example does and drives it with typed commands.
public static class Play
{
	public static void Start(params string[] args)
	{
		File.Delete("PlayerPrefs.txt");
		Game.Echo = false;
		Game.Boot(args);
	}

	// Starts again on the save left by an earlier run.
	public static void Restart(params string[] args)
	{
		Game.Echo = false;
		Game.Boot(args);
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Game.Do(c);
	}

	public static string Screen(string path = null) { return Game.Show(path); }
	public static bool Printed(string line) { return Game.Lines.Contains(line); }
	public static T Get<T>(string path) where T : class { return Game.Find(path).GetComponent<T>(); }
}
