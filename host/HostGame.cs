/*
 * Drives the game through text commands. Start builds the main scene between Engine.BeginScene and
 * EndScene and then steps one frame. Execute splits a line into a command word and the rest, and
 * passes the rest to a handler. Each handler finds objects by name, acts on them and steps the
 * engine, so the effect has run by the time the command returns. An empty string means success;
 * problems a handler can foresee come back as a single line ending in a newline. Show reads the
 * scene back as an indented outline of the open panels and their values.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	/// <summary>Does the engine's part: builds the main scene, registers the match scene, runs the frames and carries out the typed commands.</summary>
	public class HostGame
	{
		public void Start()
		{
			// The match scene is not built here; only its builder is registered, under the name it
			// is loaded by.
			SceneManager.RegisterBuilder("GameScene", GameScene.Build);
			Engine.BeginScene("Main");
			MainScene.Build();
			Engine.EndScene();
			Engine.Step();
		}

		/// <summary>As closing the program and starting it again: everything goes, the saved data stays.</summary>
		public void Restart()
		{
			Engine.Shutdown();
			Start();
		}

		public string Execute(string line)
		{
			// Splits into at most two parts, so "type Name Ann Lee" gives the command "type" and
			// the rest "Name Ann Lee", with the spaces in the rest kept.
			var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			// A blank line does nothing and runs no frame.
			if (words.Length == 0) return "";
			string rest = words.Length > 1 ? words[1] : "";
			try
			{
				switch (words[0])
				{
					case "click": return Click(rest);
					case "type": return Type(rest);
					// Seconds are parsed with the invariant culture, so "0.5" always means half a
					// second.
					case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); return "";
					case "show": return Show(rest);
					case "joystick": return Joystick(rest);
					// The pass control is clicked with a null event, as Shoot does with its
					// pointer calls.
					case "pass": Find("Pass").GetComponent<PassControl>().OnPointerClick(null); Engine.Step(); return "";
					case "shoot": return Shoot(rest);
					case "key": return Key(rest);
					case "web": return Web(rest);
					default: return "unknown command: " + words[0] + "\n";
				}
			}
			catch (HostException e) { return e.Message + "\n"; }
		}

		class HostException : Exception { public HostException(string message) : base(message) { } }

		/// <summary>An active object by name, or by a path of names such as LeaguePanel/Play.</summary>
		public static GameObject Find(string path)
		{
			// Matches on the last name, then walks up the parents. Each ancestor named like the
			// next expected name uses that name up, and any other ancestor is passed over.
			// "LeaguePanel/Play" therefore finds a Play with LeaguePanel anywhere above it, and
			// the first such object in search order wins.
			var names = path.Split('/');
			foreach (var go in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
			{
				if (go.name != names[names.Length - 1]) continue;
				var t = go.transform.parent;
				int i = names.Length - 2;
				for (; i >= 0 && t != null; t = t.parent) if (t.name == names[i]) i--;
				if (i < 0) return go;
			}
			throw new HostException("no such object: " + path);
		}

		string Click(string name)
		{
			var go = Find(name);
			var button = go.GetComponent<Button>();
			var toggle = go.GetComponent<Toggle>();
			if (button != null)
			{
				// A disabled button is reported and no frame is run.
				if (!button.interactable) return name + " is not interactable\n";
				button.onClick.Invoke();
			}
			else if (toggle != null) toggle.isOn = !toggle.isOn;
			else return name + " is not a button or a toggle\n";
			Engine.Step();
			return "";
		}

		string Type(string rest)
		{
			// The first word names the field, and everything after the first space is the text;
			// with no text the field is emptied.
			var parts = rest.Split(new[] { ' ' }, 2);
			var input = Find(parts[0]).GetComponent<InputField>();
			if (input == null) return parts[0] + " is not an input field\n";
			if (!input.interactable) return parts[0] + " is locked\n";
			input.text = parts.Length > 1 ? parts[1] : "";
			// onEndEdit is fired with the new text, as when a person finishes editing.
			input.onEndEdit.Invoke(input.text);
			Engine.Step();
			return "";
		}

		/// <summary>The joystick held at X (right) and Y (up), each -1 to 1, until it is moved again.</summary>
		string Joystick(string rest)
		{
			// Needs two numbers, X then Y: "joystick 1 0" holds the stick fully right.
			var axes = rest.Split(' ');
			var stick = Find("Joystick").GetComponent<VirtualJoystick>();
			stick.Horizontal = float.Parse(axes[0], CultureInfo.InvariantCulture);
			stick.Vertical = float.Parse(axes[1], CultureInfo.InvariantCulture);
			Engine.Step();
			return "";
		}

		/// <summary>The shoot button held for the given seconds (default 0.3), then let go.</summary>
		string Shoot(string rest)
		{
			var shoot = Find("Shoot").GetComponent<ShootControl>();
			shoot.OnPointerDown(null);
			// A bare "shoot" holds the button for 0.3 seconds, and "shoot 1" holds it for one
			// second, before it is released.
			Engine.Run(rest == "" ? 0.3f : float.Parse(rest, CultureInfo.InvariantCulture));
			shoot.OnPointerUp(null);
			Engine.Step();
			return "";
		}

		/// <summary>Holds a key down for one frame, then runs one more frame with it up again.</summary>
		string Key(string name)
		{
			if (!Enum.TryParse(name, out KeyCode key)) return "no such key: " + name + "\n";
			// The key is held for one frame, so the first step sees it down and the second sees it
			// up.
			Input.HoldKey(key, 1);
			Engine.Step();
			Engine.Step();
			return "";
		}

		/// <summary>The open web view's page sends its uniwebview:// message, as a person finishing the page makes it do.</summary>
		string Web(string url)
		{
			// If several web views exist, the last one found receives the message.
			var view = UnityEngine.Object.FindObjectsOfType<UniWebView>().LastOrDefault();
			if (view == null) return "no web view is open\n";
			// A message the view rejects comes back as the reply instead of leaving Execute.
			try { view.ReceiveMessage(url); }
			catch (ArgumentException e) { return e.Message + "\n"; }
			Engine.Step();
			return "";
		}

		/// <summary>
		/// Open means both active in the hierarchy and the animator's "open" bool set.
		/// </summary>
		static bool IsOpen(Animator a) { return a.gameObject.activeInHierarchy && a.GetBool("open"); }

		/// <summary>The open panel and dialogs, then what stands under the object (by default, under each of them).</summary>
		public static string Show(string name)
		{
			var sb = new StringBuilder();
			var open = UnityEngine.Object.FindObjectsOfType<Animator>().Where(IsOpen).Select(a => a.gameObject).ToList();
			sb.Append("open: ").Append(string.Join(", ", open.Select(g => g.name))).Append('\n');
			var ball = UnityEngine.Object.FindObjectOfType<SS_Ball>();
			// The ball line appears only in the general view, and only while a match scene is
			// loaded.
			if (ball != null && name == "")
				sb.Append("ball at (").Append(ball.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture)).Append(", ")
					.Append(ball.transform.position.z.ToString("0.0", CultureInfo.InvariantCulture)).Append(")")
					.Append(ball.owner != null ? ", with " + ball.owner.name : "")
					.Append(ball.inputPlayer != null ? "; you control " + ball.inputPlayer.name : "").Append('\n');
			// The wallet is listed with the open panels when an active object of that name exists.
			if (name == "" && GameObject.Find("Wallet") is GameObject wallet) open.Add(wallet);
			// With a name, only that object is described; Find throws HostException if it is
			// missing.
			foreach (var root in name == "" ? open : new[] { Find(name) }.ToList())
				Describe(root, 0, sb);
			return sb.ToString();
		}

		static void Describe(GameObject go, int depth, StringBuilder sb)
		{
			// Inactive objects and those scaled to zero width are skipped together with all their
			// children.
			if (!go.activeInHierarchy || go.transform.localScale.x == 0f) return;
			var value = Value(go);
			// The root always prints its name; deeper objects print only when they show a value.
			if (depth == 0 || value != null)
				sb.Append(new string(' ', depth * 2)).Append(go.name).Append(value == null ? "" : ": " + value).Append('\n');
			// Controls below the root are not opened up, so a button's Label child is not listed
			// again; Value already shows its caption.
			if (depth > 0 && go.GetComponent<Selectable>() != null) return;
			var children = new StringBuilder();
			string last = null;
			int repeats = 0;
			foreach (Transform child in go.transform)
			{
				// A child with a closed animator, such as a closed dialog, is left out.
				if (child.GetComponent<Animator>() is Animator a && !IsOpen(a)) continue;
				var one = new StringBuilder();
				Describe(child.gameObject, depth + 1, one);
				// Only neighbouring siblings that print the same are merged; the same text further
				// on starts a new run.
				if (one.ToString() == last) { repeats++; continue; }
				Flush(children, last, repeats);
				last = one.ToString();
				repeats = 1;
			}
			Flush(children, last, repeats);
			sb.Append(children);
		}

		/// <summary>Siblings that show the same are shown once, with their count.</summary>
		static void Flush(StringBuilder sb, string shown, int repeats)
		{
			if (string.IsNullOrEmpty(shown)) return;
			// The count is added only when the text is a single line, where the only newline is
			// the last character. Three identical "  Name: \"\"" lines become one line ending "
			// x3". A repeated block of several lines is printed once with no count.
			sb.Append(repeats > 1 && shown.IndexOf('\n') == shown.Length - 1 ? shown.TrimEnd('\n') + " x" + repeats + "\n" : shown);
		}

		static string Value(GameObject go)
		{
			var text = go.GetComponent<Text>();
			var toggle = go.GetComponent<Toggle>();
			var input = go.GetComponent<InputField>();
			var button = go.GetComponent<Button>();
			var image = go.GetComponent<Image>();
			var label = go.GetComponentInChildren<Text>();
			// The caption is the first Text found under the object, and only when it sits on a
			// child, not on the object itself.
			string caption = label != null && label.gameObject != go ? " " + label.text : "";
			// The checks run in a fixed order: toggle, input field, button, text, radar, then a
			// partly filled image. An object with several of these shows only the first match.
			if (toggle != null) return (toggle.isOn ? "[x]" : "[ ]") + caption;
			if (input != null) return "[" + input.text + "]" + (input.interactable ? "" : " (locked)");
			if (button != null) return "(" + (button.interactable ? "" : "not interactable: ") + caption.Trim() + ")";
			if (text != null) return "\"" + text.text + "\"";
			if (go.GetComponent<UnityEngine.UI.Extensions.RadarPolygon>() is UnityEngine.UI.Extensions.RadarPolygon radar)
				return string.Join(" ", radar.value.Select(v => v.ToString("0.##", CultureInfo.InvariantCulture)));
			// Only a fill below 1 is shown: 0.25 prints as "25%".
			if (image != null && image.fillAmount < 1f) return (image.fillAmount * 100f).ToString("0") + "%";
			return null;
		}
	}
}
