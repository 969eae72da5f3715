using System;
using System.IO;

namespace Host
{
	/// <summary>
	/// The start: builds the Splash scene and reads a player's commands from standard input until
	/// its end or until the game quits. "--data DIR" sets where saved data is kept.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			string data = args.Length == 2 && args[0] == "--data" ? args[1] : Path.Combine(Environment.CurrentDirectory, "save");
			Session session = new Session(data, Console.Out);
			string line;
			while (!session.Ended && (line = Console.ReadLine()) != null)
				session.Execute(line);
		}
	}
}
