// Stands in for the Unity engine's device side: Input (touches, keys), Random, Screen, Camera, Application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended, Canceled }
	public enum KeyCode { Escape = 27 }
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { ReachableViaLocalAreaNetwork }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly object gate = new object();
		static List<Touch> touches = new List<Touch>(), nextTouches = new List<Touch>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();

		internal static void Queue(KeyCode k) { lock (gate) nextKeys.Add(k); }
		internal static void Queue(Vector2 pos, TouchPhase phase) { lock (gate) nextTouches.Add(new Touch { position = pos, phase = phase }); }
		internal static void BeginFrame()
		{
			lock (gate)
			{
				(touches, nextTouches) = (nextTouches, touches); nextTouches.Clear();
				(keys, nextKeys) = (nextKeys, keys); nextKeys.Clear();
			}
		}
		internal static void EndFrame() { touches.Clear(); keys.Clear(); }
		internal static void Clear() { lock (gate) { touches.Clear(); nextTouches.Clear(); keys.Clear(); nextKeys.Clear(); } }

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static bool anyKeyDown => keys.Count > 0 || touches.Exists(t => t.phase == TouchPhase.Began);
	}

	public static class Random
	{
		static uint x, y, z, w;
		static Random() => InitState((int)DateTime.Now.Ticks);
		public static int seed { set => InitState(value); }
		public static void InitState(int s)
		{
			x = (uint)s; y = x * 1812433253u + 1; z = y * 1812433253u + 1; w = z * 1812433253u + 1;
		}
		static uint Next() { uint t = x ^ (x << 11); x = y; y = z; z = w; return w = w ^ (w >> 19) ^ t ^ (t >> 8); }
		public static float value => (Next() & 0x7FFFFF) / 8388607f;
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			long span = Math.Abs((long)max - min);
			long k = (long)(Next() % (ulong)span);
			return (int)(min < max ? min + k : min - k);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Screen size and dpi are fixed here, unlike Unity, which reports the device's display.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
		public static float dpi => 400;
	}

	// World units are screen pixels (origin bottom-left), so a canvas element's world position is its screen point.
	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public float aspect => (float)Screen.width / Screen.height;
		/// <summary>
		/// Returns the first enabled camera on an active object, unlike Unity, which picks an
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (var c in Engine.cameras)
					if (!c.destroyed && c.isEnabled && c.go.activeInHierarchy) return c;
				return null;
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p) => p;
		public Vector3 WorldToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
		public Vector3 ViewportToWorldPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
	}

	public static class Application
	{
		static RuntimePlatform plat;
		static Application() => Load();
		/// <summary>
		/// The platform comes from the UNITY_PLATFORM variable, and is Android when that is unset
		/// or not parsable, unlike Unity, which reports the platform it runs on.
		/// </summary>
		internal static void Load()
		{
			var s = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
			plat = Enum.TryParse(s, out RuntimePlatform p) ? p : RuntimePlatform.Android;
		}
		public static RuntimePlatform platform => plat;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;
	}
}
