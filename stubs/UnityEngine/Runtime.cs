// Stand-in for the Unity engine's runtime services (not the engine itself): time, logging, the
// application, saved preferences, resources, input, yield instructions and the plain components
// that hold what is set on them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		static void Write(string level, object message) { Console.Error.WriteLine(level + message); }
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("warning: ", message); }
		public static void LogError(object message) { Write("error: ", message); }
		public static void LogException(Exception e) { Write("exception: ", e); }
	}

	public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

	/// <summary>The stand-in plays the part of an Android phone. Saved data lives in the folder that GAME_DATA_DIR names (./data by default).</summary>
	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// This is always "1.0.0" in this stub, where Unity gives the version set for the build.
		/// </summary>
		public static string version { get { return "1.0.0"; } }
		public static string persistentDataPath
		{
			get
			{
				var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				return Path.GetFullPath(string.IsNullOrEmpty(dir) ? "data" : dir);
			}
		}
		public static void OpenURL(string url) { Console.WriteLine("[browser opens] " + url); }
		/// <summary>
		/// This does nothing in this stub, where Unity would close the player.
		/// </summary>
		public static void Quit() { }
	}

	/// <summary>Kept in prefs.json in Application.persistentDataPath, written at every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				return values;
			}
		}

		internal static void Reload() { values = null; }

		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			Write();
		}

		static void Write()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void Save() { }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class Texture : Object
	{
		public Texture() { }
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { RGBA4444, RGBA32 }

	public class Texture2D : Texture
	{
		/// <summary>
		/// The format and mipChain arguments are ignored, and no pixel data is held as a Unity
		/// texture holds it.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		/// <summary>
		/// The rect and pivot are dropped in this stub, and only the texture is kept.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	/// <summary>Loads what ships in the Resources folder beside the program: text (.xml, .txt, .json) as TextAsset, and what the host registers by path. A missing asset is null.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

		public static void Register(string path, Object asset) { registered[path] = asset; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		static Object Load(string path, Type type)
		{
			if (registered.TryGetValue(path, out var asset)) return type.IsInstanceOfType(asset) ? asset : null;
			if (!typeof(TextAsset).IsAssignableFrom(type) && type != typeof(Object)) return null;
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (var ext in new[] { ".xml", ".txt", ".json" })
			{
				var file = Path.Combine(dir, path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}

		/// <summary>
		/// This finishes at once and nothing is unloaded, where Unity's unloads assets over time.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public enum KeyCode { None, Escape, Home, Space, X, Z }

	/// <summary>No key is down unless the host holds one, as a person's finger would.</summary>
	public static class Input
	{
		internal static readonly Dictionary<KeyCode, int> heldKeys = new Dictionary<KeyCode, int>();

		/// <summary>Holds a key down from the next frame for the given number of frames.</summary>
		public static void HoldKey(KeyCode key, int frames) { heldKeys[key] = Engine.frameCount + 1 + frames; }
		static bool Held(KeyCode key) { return heldKeys.TryGetValue(key, out var until) && Engine.frameCount < until; }
		public static bool GetKey(KeyCode key) { return Held(key); }
		public static bool GetKeyDown(KeyCode key) { return Held(key) && heldKeys[key] - 1 == Engine.frameCount; }
	}

	public static class Screen
	{
		/// <summary>
		/// This is fixed at 720 in this stub, where Unity reports the real screen height.
		/// </summary>
		public static int height { get { return 720; } }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : System.Collections.IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The point comes back unchanged in this stub, with none of the projection that Unity's
		/// camera makes.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Plays nothing: it keeps what it was told.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader in this stub, unlike Unity, which returns null for a shader
		/// it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	/// <summary>Holds the colours, textures and numbers set on it.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;
		public void SetColor(string property, Color color) { properties[property] = color; }
		public Color GetColor(string property) { return properties.TryGetValue(property, out var c) ? (Color)c : Color.white; }
		public void SetTexture(string property, Texture texture) { properties[property] = texture; }
		public void SetFloat(string property, float value) { properties[property] = value; }
	}

	public class Renderer : Component
	{
		Material[] mats;
		public Material[] materials { get { return mats ?? (mats = new[] { new Material(), new Material() }); } set { mats = value; } }
	}

	public class SkinnedMeshRenderer : Renderer { }
}
