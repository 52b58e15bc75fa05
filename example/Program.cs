/*
 * Boots with the command-line arguments, then runs each standard-input line as a command until
 * quit or end of input, reporting format and argument errors instead of stopping.
 */
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Game.Boot(args);
		string line;
		while (!Game.Quit && (line = Console.ReadLine()) != null)
			try { if (!Game.Do(line)) break; }
			catch (Exception e) when (e is FormatException || e is ArgumentException) { UnityEngine.Engine.Output("bad command: " + line.Trim()); }
	}
}
