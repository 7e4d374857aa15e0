using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>A fresh start of the game with its own saved-data folder; every test drives it through the host's commands.</summary>
	public class Play : IDisposable
	{
		public readonly HostGame game = new HostGame();
		readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

		public Play()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
			Engine.Shutdown();
			game.Start();
		}

		public string Do(params string[] commands)
		{
			string output = "";
			foreach (var c in commands) output += game.Execute(c);
			return output;
		}

		public static T Find<T>(string name) { return HostGame.Find(name).GetComponent<T>(); }

		public void Dispose()
		{
			Engine.Shutdown();
			if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
		}
	}
}
