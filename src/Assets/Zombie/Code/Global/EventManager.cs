/*
 * Keeps a static map from event name to handler lists. registerIfNotRegister adds a handler at
 * most once per name, removeListener drops it, and fire calls every handler of that name in order
 * of registration, passing an optional data object.
 */
using System;
using System.Collections.Generic;

public static class EventManager {
	private static Dictionary<string, List<Action<object>>> listeners = new Dictionary<string, List<Action<object>>> ();

	public static void registerIfNotRegister (string eventName, Action<object> handler){
		if (!listeners.ContainsKey (eventName)) {
			listeners.Add (eventName, new List<Action<object>> ());
		}
		if (!listeners [eventName].Contains (handler)) {
			listeners [eventName].Add (handler);
		}
	}

	public static void removeListener (string eventName, Action<object> handler){
		if (listeners.ContainsKey (eventName)) {
			listeners [eventName].Remove (handler);
		}
	}

	public static void fire (string eventName){
		fire (eventName, null);
	}

	public static void fire (string eventName, object data){
		if (!listeners.ContainsKey (eventName)) {
			return;
		}
		// A copy is iterated, so handlers may register or remove handlers during the call; one
		// removed mid-loop still runs this time.
		foreach (Action<object> handler in listeners [eventName].ToArray ()) {
			handler (data);
		}
	}

	/// <summary>
	/// The bool is ignored.
	/// </summary>
	public static void fire (string eventName, object data, bool unused){
		fire (eventName, data);
	}
}
