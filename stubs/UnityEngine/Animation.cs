// Stand-in for the Unity engine's legacy animation and particle effects (not the engine itself): clips
// only keep time (nothing is posed or drawn) and call their events by name on the object's scripts;
// a particle system only keeps whether it plays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	/// <summary>The host gives it a length and a wrap mode (Default plays once). An event equal in time and function to one already added is kept once.</summary>
	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt)
		{
			if (!events.Any(e => e.time == evt.time && e.functionName == evt.functionName)) events.Add(evt);
		}
	}

	public class AnimationState
	{
		internal readonly Animation animation;
		internal readonly string name;
		internal float time;
		internal bool playing, fromStart;
		internal int plays;
		public float speed = 1f;
		/// <summary>Default takes the clip's.</summary>
		public WrapMode wrapMode;

		internal AnimationState(Animation animation, string name, AnimationClip clip) { this.animation = animation; this.name = name; this.clip = clip; }

		public AnimationClip clip { get; private set; }
		public float normalizedTime { get { return clip.length > 0f ? time / clip.length : 0f; } }

		bool Loops { get { return (wrapMode == WrapMode.Default ? clip.wrapMode : wrapMode) == WrapMode.Loop && clip.length > 0f; } }

		internal AnimationState CopyFor(Animation owner) { return new AnimationState(owner, name, clip) { speed = speed, wrapMode = wrapMode }; }

		internal void Start() { plays++; playing = true; fromStart = true; time = 0f; }
		internal void Stop() { plays++; playing = false; time = 0f; }

		internal void Advance(float dt)
		{
			int play = plays;
			float length = clip.length, from = time, to = time + dt * speed;
			if (Loops)
			{
				for (int n = 0; to >= length && n < 100; n++)
				{
					time = length;
					if (!Fire(from, length, play)) return;
					from = 0f; to -= length; fromStart = true;
				}
				time = Mathf.Repeat(to, length);
				Fire(from, time, play);
				return;
			}
			time = Mathf.Min(to, length);
			if (Fire(from, time, play) && to >= length) Stop();
		}

		/// <summary>Calls the events in (from, to], or [from, to] just after a start; false if a call played or stopped this state.</summary>
		bool Fire(float from, float to, int play)
		{
			bool first = fromStart;
			fromStart = false;
			foreach (var e in clip.events.OrderBy(e => e.time).ToArray())
				if ((first ? e.time >= from : e.time > from) && e.time <= to)
				{
					animation.gameObject.SendMessage(e.functionName);
					if (plays != play) return false;
				}
			return true;
		}
	}

	/// <summary>One layer: playing a clip stops the others; a clip already playing goes on without rewinding. Clips advance in Update by Time.deltaTime × speed.</summary>
	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		static readonly HashSet<string> missing = new HashSet<string>();

		/// <summary>A copy made by Instantiate gets states of its own.</summary>
		List<AnimationState> States
		{
			get
			{
				if (states.Count > 0 && !ReferenceEquals(states[0].animation, this)) states = states.Select(s => s.CopyFor(this)).ToList();
				return states;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			States.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState(this, newName, clip));
		}

		public AnimationState this[string name] { get { return States.FirstOrDefault(s => s.name == name); } }

		public bool Play(string animation)
		{
			var state = this[animation];
			if (state == null)
			{
				if (missing.Add(animation)) Debug.LogWarning("Animation: no clip \"" + animation + "\" on " + gameObject.name);
				return false;
			}
			foreach (var s in states) if (s != state && s.playing) s.Stop();
			if (!state.playing) state.Start();
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { foreach (var s in States) s.Stop(); }
		public bool IsPlaying(string name) { var s = this[name]; return s != null && s.playing; }

		void Update() { foreach (var s in States.ToArray()) if (s.playing) s.Advance(Time.deltaTime); }
	}

	/// <summary>Draws nothing: it keeps whether it plays.</summary>
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isStopped { get { return !isPlaying; } }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
