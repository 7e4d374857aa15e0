using System;
using System.IO;
using Facebook.Unity;
using Host;
using Soomla.Store;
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
			// A fresh start of the phone: nobody is signed in with Facebook.
			typeof(AccessToken).GetProperty("CurrentAccessToken").SetValue(null, null);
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

		/// <summary>A game server stand-in started in-process; the game and Paga's host point at it.</summary>
		public static GameServer Server()
		{
			var server = GameServer.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
			Environment.SetEnvironmentVariable("PAGA_HOST_URL", server.Url);
			return server;
		}

		/// <summary>Signs in through the sign-in dialog as the Facebook user given (by default a new player).</summary>
		public void SignIn(string facebookId = null, string name = null)
		{
			AsFacebookUser(facebookId, name, "click ESports", "click Login", "wait 1");
		}

		/// <summary>The commands with the Facebook user given as the one a sign-in gets.</summary>
		public void AsFacebookUser(string facebookId, string name, params string[] commands)
		{
			Environment.SetEnvironmentVariable("FB_USER_ID", facebookId);
			Environment.SetEnvironmentVariable("FB_USER_NAME", name);
			Do(commands);
			Environment.SetEnvironmentVariable("FB_USER_ID", null);
			Environment.SetEnvironmentVariable("FB_USER_NAME", null);
		}

		/// <summary>Pro, which only a paid purchase gives: the test's own call.</summary>
		public static void GoPro()
		{
			SoomlaStore.Initialize(new LandaTroAssets());
			StoreInventory.GiveItem("go_pro", 1);
		}

		/// <summary>What the commands print: the phone and the web view on standard output, the game's log on standard error.</summary>
		public string Printed(params string[] commands)
		{
			var printed = new StringWriter();
			TextWriter stdout = Console.Out, stderr = Console.Error;
			Console.SetOut(printed);
			Console.SetError(printed);
			try { Do(commands); }
			finally { Console.SetOut(stdout); Console.SetError(stderr); }
			return printed.ToString();
		}

		/// <summary>The start program itself on the typed commands, then its quit; what it prints is dropped.</summary>
		public void Quit(params string[] commands)
		{
			TextReader stdin = Console.In;
			TextWriter stdout = Console.Out;
			Console.SetIn(new StringReader(string.Join("\n", commands) + "\nquit\n"));
			Console.SetOut(new StringWriter());
			try { Program.Main(new string[0]); }
			finally { Console.SetIn(stdin); Console.SetOut(stdout); }
		}

		public void Dispose()
		{
			Engine.Shutdown();
			if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
		}
	}
}
