// Plain stand-in for the UniWebView embedded web view: it prints what it loads and shows; the host delivers a page's uniwebview:// messages.
using System;
using System.Collections.Generic;
using System.Net;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;

	public bool loadOnStart, backButtonEnable = true, autoShowWhenLoadComplete;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
	public string url;
	public string currentUrl { get; private set; }

	string loading;
	int loadFrame;
	bool shown;

	void Start() { if (loadOnStart) Load(); }

	void Update()
	{
		if (loading == null || Engine.frameCount <= loadFrame) return;
		currentUrl = loading;
		loading = null;
		if (autoShowWhenLoadComplete) Show(false);
		OnLoadComplete?.Invoke(this, true, null);
	}

	/// <summary>Loads url: currentUrl becomes it and OnLoadComplete is raised on the next frame.</summary>
	public void Load()
	{
		Console.WriteLine("[web view] loading " + url);
		loading = url;
		loadFrame = Engine.frameCount;
	}

	public void Stop() { loading = null; }

	public void Show(bool fade)
	{
		if (!shown) Console.WriteLine("[web view] shows " + currentUrl);
		shown = true;
	}

	public void AddJavaScript(string javaScript) { }

	public void EvaluatingJavaScript(string javaScript) { Console.WriteLine("[web view] runs " + javaScript); }

	/// <summary>For the host: the page went to rawUrl (uniwebview://path?k=v&amp;k2=v2), as it does when a person finishes it;
	/// raises OnReceivedMessage with the path and the URL-decoded arguments.</summary>
	public void ReceiveMessage(string rawUrl)
	{
		const string scheme = "uniwebview://";
		if (rawUrl == null || !rawUrl.StartsWith(scheme, StringComparison.OrdinalIgnoreCase)) throw new ArgumentException("not a uniwebview:// URL: " + rawUrl);
		string rest = rawUrl.Substring(scheme.Length);
		int q = rest.IndexOf('?');
		var args = new Dictionary<string, string>();
		if (q >= 0)
			foreach (var pair in rest.Substring(q + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				args[WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
		string path = WebUtility.UrlDecode((q < 0 ? rest : rest.Substring(0, q)).TrimEnd('/'));
		OnReceivedMessage?.Invoke(this, new UniWebViewMessage(path, args));
	}
}

public class UniWebViewMessage
{
	public UniWebViewMessage(string path, Dictionary<string, string> args)
	{
		this.path = path;
		this.args = args;
	}

	public string path { get; private set; }
	public Dictionary<string, string> args { get; private set; }
}

public class UniWebViewEdgeInsets
{
	public int top, left, bottom, right;
	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}
}
