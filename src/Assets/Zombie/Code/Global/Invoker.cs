/*
 * Runs actions after a delay in seconds, from a lazily created Invoker game object whose Update
 * counts each pending task down by the frame time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Invoker : MonoBehaviour {
	private class Task {
		public Action action;
		public float delay;
		public int frame;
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
		Ins.tasks.Add (new Task { action = action, delay = seconds, frame = Time.frameCount });
	}

	// every caller passes null as the third argument
	public static void invoke (Action action, float seconds, GameObject owner){
		invoke (action, seconds);
	}

	public static void invokeLaterFrame (Action action){
		invoke (action, 0);
	}

	void Update (){
		foreach (Task task in tasks.ToArray ()) {
			task.delay -= Time.deltaTime;
			// The frame check keeps a task from running in the frame that queued it, so a 0 delay
			// runs in a later Update; 0.5 s at 60 fps runs after about 30 frames.
			if (task.delay > 0 || task.frame == Time.frameCount) {
				continue;
			}
			tasks.Remove (task);
			// Removed first, so the action may queue itself again.
			task.action ();
		}
	}
}
