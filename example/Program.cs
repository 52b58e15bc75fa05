using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Game.Boot(args);
		string line;
		while (!Game.Quit && (line = Console.ReadLine()) != null)
			if (!Game.Do(line)) break;
	}
}
