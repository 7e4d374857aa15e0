using System;

namespace Host
{
	/// <summary>Starts the game and reads the typed commands from standard input, one a line.</summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			var game = new HostGame();
			game.Start();
			Console.Write(game.Execute("show"));
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "quit") break;
				Console.Write(game.Execute(line));
			}
		}
	}
}
