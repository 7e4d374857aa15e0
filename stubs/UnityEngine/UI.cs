// Stand-in for the Unity engine's Animator, UI widgets, events, event system, scenes and analytics
// (not the engine itself): each holds what is set and fires its events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	/// <summary>Bool parameters only. The state follows the "open" bool: "Open" or "Closed", reached half a second (scaled time) after the bool changes, as a panel's open or close animation takes.</summary>
	public class Animator : Behaviour
	{
		const float transitionTime = 0.5f;
		static readonly int openHash = StringToHash("open");
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		float changedAt = float.NegativeInfinity;
		bool wasOpen;

		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return h;
			}
		}

		public void SetBool(int id, bool value)
		{
			if (id == openHash && value != GetBool(id))
			{
				wasOpen = StateIsOpen();
				changedAt = Time.time;
			}
			bools[id] = value;
		}
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public bool GetBool(int id) { return bools.TryGetValue(id, out var v) && v; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool IsInTransition(int layerIndex) { return Time.time - changedAt < transitionTime; }
		bool StateIsOpen() { return IsInTransition(0) ? wasOpen : GetBool(openHash); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(StateIsOpen() ? "Open" : "Closed"); }
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) { return state == name; }
	}

	public static class GUI
	{
		public static Color color;
		public static GUISkin skin = new GUISkin();
		public static void DrawTexture(Rect position, Texture image) { }
		/// <summary>
		/// The text comes back unchanged in this stub, as no typing ever reaches it.
		/// </summary>
		public static string TextField(Rect position, string text) { return text; }
		/// <summary>
		/// This never reports a click in this stub, where Unity's returns true on the frame the
		/// button is clicked.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
	}

	public class GUISkin { public GUIStyle button = new GUIStyle(); }
	public class GUIStyle { public int fontSize; }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public abstract class UnityEventBase
	{
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class BaseInputModule : UIBehaviour { }

	public class StandaloneInputModule : BaseInputModule
	{
		public enum InputMode { Mouse, Buttons }
		public InputMode inputMode { get { return InputMode.Mouse; } }
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem instance;
		public static EventSystem current { get { return instance ? instance : (instance = FindObjectOfType<EventSystem>()); } set { instance = value; } }
		public GameObject currentSelectedGameObject { get; private set; }
		public BaseInputModule currentInputModule { get { return GetComponent<BaseInputModule>(); } }
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
		void OnEnable() { instance = this; }
	}

	public class PointerEventData { }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public void SetAllDirty() { }
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Outline : UIBehaviour { }

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public bool IsInteractable() { return interactable; }
		/// <summary>
		/// This throws when no EventSystem exists, where Unity's Select just returns.
		/// </summary>
		public void Select() { EventSystem.current.SetSelectedGameObject(gameObject); }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		/// <summary>
		/// This Button handles no pointer or submit events, so onClick fires only when code calls
		/// Invoke, where Unity's fires it on a click or a submit.
		/// </summary>
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;
		ToggleGroup toggleGroup;
		public ToggleGroup group
		{
			get { return toggleGroup; }
			set { toggleGroup?.toggles.Remove(this); toggleGroup = value; value?.toggles.Add(this); }
		}
		/// <summary>In a group, turning one on turns the others off, and the one on stays on unless the group allows none.</summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				if (!value && toggleGroup != null && !toggleGroup.toggles.Exists(t => t != this && t.on)) return;
				on = value;
				if (value && toggleGroup != null) foreach (var t in toggleGroup.toggles.ToArray()) if (t != this) t.isOn = false;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		internal readonly List<Toggle> toggles = new List<Toggle>();
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string> { }
		public SubmitEvent onEndEdit = new SubmitEvent();
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name;
		public bool isLoaded;
	}

	/// <summary>Scenes are made by the builders the host registers under their names.</summary>
	public static class SceneManager
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly HashSet<string> loadedScenes = new HashSet<string>();

		public static void RegisterBuilder(string sceneName, Action build) { builders[sceneName] = build; }

		public static Scene GetSceneByName(string name) { return new Scene { name = name, isLoaded = loadedScenes.Contains(name) }; }

		/// <summary>The scene is built at the start of the next frame, and wakes as a loaded scene does.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			Engine.beforeFrame.Add(() =>
			{
				Engine.BeginScene(sceneName);
				try { builders[sceneName](); }
				finally { Engine.EndScene(); }
				loadedScenes.Add(sceneName);
				op.isDone = true;
			});
			return op;
		}

		public static bool UnloadScene(string sceneName)
		{
			if (!loadedScenes.Remove(sceneName)) return false;
			foreach (var go in Engine.Objects())
				if (go.sceneName == sceneName && go.transform.parent == null) Engine.DestroyNow(go);
			return true;
		}
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	/// <summary>Sends nothing.</summary>
	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) { return AnalyticsResult.Ok; }
	}
}
