// Stand-in for the Unity engine's player loop: the lifecycle messages, the frame loop with its
// fixed step, Invoke and coroutines on scaled time, and the end-of-frame destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The length of one frame in seconds of game time.</summary>
		public static float frameTime = 1f / 30f;
		public static int frameCount { get; private set; }

		static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<GameObject> loaded = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Action> beforeFrame = new List<Action>();
		internal static Action<float> physicsStep;
		internal static string loadingScene;
		internal static int deferLifecycle;

		internal static void Register(GameObject go)
		{
			all.Add(go);
			if (deferLifecycle > 0) loaded.Add(go);
		}

		internal static GameObject[] Objects() { return all.ToArray(); }

		/// <summary>Objects made between BeginScene and EndScene belong to that scene and wake together, as a loaded scene does.</summary>
		public static void BeginScene(string sceneName)
		{
			loadingScene = sceneName;
			deferLifecycle++;
		}

		public static void EndScene()
		{
			deferLifecycle--;
			loadingScene = null;
			var made = loaded.ToArray();
			loaded.Clear();
			foreach (var go in made) if (go.transform.parent == null) Wake(go);
		}

		internal static void ComponentAdded(Component c)
		{
			if (deferLifecycle > 0 || !(c is Behaviour b) || !c.go.activeInHierarchy) return;
			b.awoken = true;
			Messages.Call(b, "Awake", null);
			if (b.enabled && c.go.activeInHierarchy) Messages.Call(b, "OnEnable", null);
		}

		internal static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray())
				if (c is Behaviour b && !b.destroyed && go.activeInHierarchy)
				{
					if (!b.awoken) { b.awoken = true; Messages.Call(b, "Awake", null); }
					if (b.enabled && go.activeInHierarchy) Messages.Call(b, "OnEnable", null);
				}
			foreach (var child in go.transform.children.ToArray()) Wake(child.gameObject);
		}

		static void Sleep(GameObject go)
		{
			foreach (var c in go.components.ToArray())
				if (c is Behaviour b && b.awoken && b.enabled && !b.destroyed)
				{
					if (b is MonoBehaviour mb) StopCoroutines(mb, null);
					Messages.Call(b, "OnDisable", null);
				}
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Sleep(child.gameObject);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (deferLifecycle > 0 && loaded.Contains(go)) return;
			if (nowActive) Wake(go); else Sleep(go);
		}

		internal static void QueueDestroy(Object obj) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Sleep(go);
				MarkDestroyed(go);
				go.transform.SetParent(null, false);
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.awoken && b.enabled && c.go.activeInHierarchy)
				{
					if (b is MonoBehaviour mb) StopCoroutines(mb, null);
					Messages.Call(b, "OnDisable", null);
				}
				if (c is Behaviour bd) Messages.Call(bd, "OnDestroy", null);
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (var child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
			foreach (var c in go.components)
			{
				if (c is Behaviour b) Messages.Call(b, "OnDestroy", null);
				c.destroyed = true;
			}
			go.destroyed = true;
			all.Remove(go);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add((owner, method, Time.time + delay));
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && i.method == method);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, root = routine };
			if (routine == null) { co.done = true; return co; }
			co.stack.Push(routine);
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var co in coroutines)
				if (co.owner == (object)owner && (routine == null || co.root == routine || co.stack.Contains(routine)))
					co.done = true;
		}

		internal static void StopNamedCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (var co in coroutines)
				if (co.owner == (object)owner && co.methodName == methodName) co.done = true;
		}

		static void Advance(Coroutine co)
		{
			try
			{
				while (co.stack.Count > 0)
				{
					var top = co.stack.Peek();
					if (!top.MoveNext()) { co.stack.Pop(); continue; }
					var y = top.Current;
					if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
					co.waiting = y;
					co.resumeFrame = frameCount + 1;
					if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
					return;
				}
			}
			catch (Exception e) { Debug.LogException(e); }
			co.done = true;
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			if (co.waiting is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			switch (co.waiting)
			{
				case WaitForSeconds _: return Time.time >= co.resumeAt;
				case Coroutine other: return other.done;
				case CustomYieldInstruction custom: return !custom.keepWaiting;
				case AsyncOperation op: return op.isDone;
				default: return frameCount >= co.resumeFrame;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (Ready(co, endOfFrame)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Send(string message, bool needStarted, object arg = null)
		{
			foreach (var go in Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.components.ToArray())
					if (c is Behaviour b && b.enabled && b.awoken && !b.destroyed && go.activeInHierarchy && (!needStarted || b.started))
						Messages.Call(b, message, arg);
			}
		}

		/// <summary>The app goes to the background (true) or comes back (false): every active behaviour hears OnApplicationPause.</summary>
		internal static void ApplicationPause(bool paused) { Send("OnApplicationPause", false, paused); }

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Step()
		{
			frameCount++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var action in beforeFrame.ToArray()) { beforeFrame.Remove(action); action(); }

			foreach (var go in Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.components.ToArray())
					if (c is Behaviour b && b.enabled && b.awoken && !b.started && !b.destroyed && go.activeInHierarchy)
					{
						b.started = true;
						if (Messages.Call(b, "Start", null) is IEnumerator routine && b is MonoBehaviour mb) mb.StartCoroutine(routine);
					}
			}

			// Unity calls FixedUpdate zero or more times a frame at its fixed step,
			// Time.fixedDeltaTime. This loop calls it exactly once per frame with the frame's own
			// deltaTime and then steps physics by that same amount. With the default frameTime of
			// 1/30 and timeScale 1, that is one step of about 0.0333 seconds. When timeScale is 0
			// there is no step.
			if (Time.deltaTime > 0)
			{
				Send("FixedUpdate", true);
				physicsStep?.Invoke(Time.deltaTime);
			}
			Send("Update", true);

			foreach (var inv in invokes.Where(i => i.at <= Time.time).ToArray())
			{
				invokes.Remove(inv);
				if (inv.owner) Messages.Call(inv.owner, inv.method, null);
			}
			RunCoroutines(false);
			Send("LateUpdate", true);
			RunCoroutines(true);

			foreach (var obj in destroyQueue.ToArray()) DestroyNow(obj);
			destroyQueue.Clear();
		}

		/// <summary>Runs the frames of the given number of seconds of game time (unscaled).</summary>
		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / frameTime));
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>Ends everything, as the program's exit does: every object is disabled and destroyed, nothing is pending, and the next start's clock begins at zero.</summary>
		public static void Shutdown()
		{
			foreach (var go in Objects()) if (go.transform.parent == null) DestroyNow(go);
			all.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			beforeFrame.Clear();
			SceneManagement.SceneManager.loadedScenes.Clear();
			Time.timeScale = 1f;
			Time.time = Time.deltaTime = 0f;
			frameCount = 0;
			Input.heldKeys.Clear();
			PlayerPrefs.Reload();
		}
	}
}
