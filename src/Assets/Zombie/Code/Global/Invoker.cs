using System;
using System.Collections.Generic;
using UnityEngine;

public class Invoker : MonoBehaviour {
	private class Task {
		public Action action;
		public float delay;
		public int frame;
		public GameObject owner;
		public bool hasOwner;
	}

	private static Invoker ins;
	private List<Task> tasks = new List<Task> ();

	private static Invoker Ins {
		get {
			if (ins == null) {
				ins = new GameObject ("Invoker").AddComponent<Invoker> ();
			}
			return ins;
		}
	}

	public static void invoke (Action action, float seconds){
		invoke (action, seconds, null);
	}

	// an owner that is destroyed by then cancels the action
	public static void invoke (Action action, float seconds, GameObject owner){
		Ins.tasks.Add (new Task { action = action, delay = seconds, frame = Time.frameCount, owner = owner, hasOwner = owner != null });
	}

	public static void invokeLaterFrame (Action action){
		invoke (action, 0);
	}

	void Update (){
		foreach (Task task in tasks.ToArray ()) {
			task.delay -= Time.deltaTime;
			if (task.delay > 0 || task.frame == Time.frameCount) {
				continue;
			}
			tasks.Remove (task);
			if (!task.hasOwner || task.owner != null) {
				task.action ();
			}
		}
	}
}
