using System;
using System.Collections.Generic;

/// <summary>
/// Base of every event raised on the Events bus.
/// </summary>
public class GameEvent
{
}

/// <summary>
/// Type-safe event bus: listeners are kept per event type, and Raise calls those of the event's own
/// type. Adding a listener twice keeps one; removing one never added does nothing.
/// </summary>
public class Events
{
	private static Events eventsInstance;

	public static Events instance
	{
		get
		{
			if (eventsInstance == null)
			{
				eventsInstance = new Events();
			}
			return eventsInstance;
		}
	}

	public delegate void EventDelegate<T>(T e) where T : GameEvent;

	private readonly Dictionary<Type, List<KeyValuePair<Delegate, Action<GameEvent>>>> listeners = new Dictionary<Type, List<KeyValuePair<Delegate, Action<GameEvent>>>>();

	public void AddListener<T>(EventDelegate<T> del) where T : GameEvent
	{
		List<KeyValuePair<Delegate, Action<GameEvent>>> list;
		if (!listeners.TryGetValue(typeof(T), out list))
		{
			list = new List<KeyValuePair<Delegate, Action<GameEvent>>>();
			listeners[typeof(T)] = list;
		}
		if (list.Exists(x => x.Key.Equals(del)))
		{
			return;
		}
		list.Add(new KeyValuePair<Delegate, Action<GameEvent>>(del, e => del((T)e)));
	}

	public void RemoveListener<T>(EventDelegate<T> del) where T : GameEvent
	{
		List<KeyValuePair<Delegate, Action<GameEvent>>> list;
		if (listeners.TryGetValue(typeof(T), out list))
		{
			list.RemoveAll(x => x.Key.Equals(del));
		}
	}

	public void Raise(GameEvent e)
	{
		List<KeyValuePair<Delegate, Action<GameEvent>>> list;
		if (listeners.TryGetValue(e.GetType(), out list))
		{
			foreach (var listener in list.ToArray())
			{
				listener.Value(e);
			}
		}
	}
}
