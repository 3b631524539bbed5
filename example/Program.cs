// Starts the game and reads the player's commands from standard input, one a line:
// tap NAME, wait SECONDS, quit. After each command it prints the screen.
using System;
using System.Globalization;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		Console.WriteLine(Host.Screen());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			line = line.Trim();
			if (line == "") continue;
			Console.WriteLine("> " + line);
			if (line.StartsWith("tap ")) { if (!Host.Tap(line.Substring(4).Trim())) Console.WriteLine("nothing to tap: " + line.Substring(4).Trim()); }
			else if (line.StartsWith("wait ") && double.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds)) Host.Frames(seconds);
			else Console.WriteLine("commands: tap NAME, wait SECONDS, quit");
			Console.WriteLine(Host.Screen());
		}
		Host.Quit();
	}
}
