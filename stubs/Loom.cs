// Replacement for the Loom main-thread dispatcher plugin: actions queued from any thread run on the main
// thread in the next frame, after the pending Starts and before the Updates (EngineHost.Step).
using System;
using System.Collections.Generic;

public static class Loom
{
	static readonly List<Action> queue = new List<Action>();

	public static void QueueOnMainThread(Action action) { lock (queue) queue.Add(action); }

	internal static void Drain()
	{
		Action[] run;
		lock (queue) { run = queue.ToArray(); queue.Clear(); }
		foreach (var a in run)
			try { a(); } catch (Exception e) { UnityEngine.Debug.LogException(e); }
	}

	internal static bool Pending { get { lock (queue) return queue.Count > 0; } }

	internal static void Clear() { lock (queue) queue.Clear(); }
}
