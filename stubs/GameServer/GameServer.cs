// Plain stand-in for the game's server: a small HTTP server on 127.0.0.1 that answers the game's
// requests with JSON and holds everything in memory (nothing is kept when it stops). Each part of
// the game's server is a file of this partial class that adds its routes: Accounts.cs (sign-in,
// wallet), Tournaments.cs (the online tournaments, their entries, scores and daily rankings),
// Leaderboards.cs (each league's board) and Payments.cs (the Paga link and payments, which never
// take a payment).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public partial class GameServer : IDisposable
{
	public const string DefaultUrl = "http://127.0.0.1:8765/";

	/// <summary>A request as a route sees it; User is the signed-in player its token names, or null.</summary>
	public class Request
	{
		public string Path;
		public NameValueCollection Query;
		public JsonObject Body;
		public User User;
	}

	readonly HttpListener listener = new HttpListener();
	/// <summary>"METHOD path" → the route's answer.</summary>
	readonly Dictionary<string, Func<Request, JsonObject>> routes = new Dictionary<string, Func<Request, JsonObject>>();
	readonly object gate = new object();

	public string Url { get; private set; }

	GameServer(string url)
	{
		Url = url;
		AddAccountRoutes();
		AddTournamentRoutes();
		AddPaymentRoutes();
		AddLeaderboardRoutes();
	}

	/// <summary>Starts listening on 127.0.0.1 at the port given, or at a free one when it is 0.</summary>
	public static GameServer Start(int port = 0)
	{
		if (port == 0)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		var server = new GameServer("http://127.0.0.1:" + port + "/");
		server.listener.Prefixes.Add(server.Url);
		server.listener.Start();
		new Thread(server.Serve) { IsBackground = true }.Start();
		return server;
	}

	public void Stop()
	{
		if (listener.IsListening) listener.Close();
	}

	public void Dispose() { Stop(); }

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			Answer(context);
		}
	}

	void Answer(HttpListenerContext context)
	{
		var http = context.Request;
		JsonObject reply;
		int code = 200;
		try
		{
			string body = new StreamReader(http.InputStream, Encoding.UTF8).ReadToEnd();
			var request = new Request
			{
				Path = http.Url.AbsolutePath.Trim('/'),
				Query = http.QueryString,
				Body = body.Length > 0 ? (JsonObject)JsonNode.Parse(body) : new JsonObject(),
			};
			lock (gate)
			{
				request.User = UserOf(http.Headers["Authorization"]);
				Func<Request, JsonObject> route;
				if (routes.TryGetValue(http.HttpMethod + " " + request.Path, out route)) reply = route(request);
				else { code = 404; reply = Failed("No such request: " + http.HttpMethod + " /" + request.Path); }
			}
		}
		catch (Exception e)
		{
			code = 400;
			reply = Failed("Bad request: " + e.Message);
		}
		byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
		context.Response.StatusCode = code;
		context.Response.ContentType = "application/json";
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	static JsonObject Success() { return new JsonObject { ["status"] = "success" }; }

	static JsonObject Failed(string message) { return new JsonObject { ["status"] = "failed", ["message"] = message }; }

	/// <summary>Listens where GAME_SERVER_URL points (the game's own setting), by default 127.0.0.1:8765, until stopped.</summary>
	public static void Main(string[] args)
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		using (var server = Start(new Uri(string.IsNullOrEmpty(url) ? DefaultUrl : url).Port))
		{
			Console.WriteLine("Game server stand-in listening on " + server.Url + " (Ctrl+C stops it)");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
