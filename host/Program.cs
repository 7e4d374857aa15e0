using System;

namespace Host
{
	/// <summary>Starts the game and reads the typed commands from standard input, one a line, and closes it at `quit` or the input's end.</summary>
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
			// Quitting closes the game as the engine does: its objects are disabled and destroyed.
			UnityEngine.Engine.Shutdown();
		}
	}
}
