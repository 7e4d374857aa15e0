// Stand-in for the Unity engine's WWW (not the engine itself): the request is made over HTTP when
// the object is made, and a coroutine that yields it goes on once it is done, in the next frame at
// the soonest, as a download never ends in the frame it starts. Paga's host is reached where
// PAGA_HOST_URL says it is served (by default the game's server stand-in, GAME_SERVER_URL).
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		readonly int madeAt = Engine.frameCount;
		public override bool keepWaiting { get { return Engine.frameCount == madeAt; } }

		/// <summary>Paga's host as the game names it.</summary>
		const string pagaHost = "https://www.mypaga.com/";

		public WWW(string url) : this(url, null, null) { }

		/// <summary>A URL on Paga's host goes where PAGA_HOST_URL (else GAME_SERVER_URL, else the stand-in's default) serves it, path and query kept.</summary>
		static string Reach(string url)
		{
			if (!url.StartsWith(pagaHost, StringComparison.OrdinalIgnoreCase)) return url;
			string served = Environment.GetEnvironmentVariable("PAGA_HOST_URL");
			if (string.IsNullOrEmpty(served)) served = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(served)) served = "http://127.0.0.1:8765/";
			return served.TrimEnd('/') + "/" + url.Substring(pagaHost.Length);
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, Reach(url));
			if (postData != null) request.Content = new ByteArrayContent(postData);
			if (headers != null)
				foreach (var h in headers)
					if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
						request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			try
			{
				var response = client.Send(request);
				text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				text = "";
				error = e.InnerException?.Message ?? e.Message;
			}
		}
	}
}
