// Stands in for the Unity engine's device side: Input (touches, keys), Random, Screen, Camera, Application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323 }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
		public float deltaTime { get; set; }
	}

	public static class Input
	{
		static readonly object gate = new object();
		static List<Touch> cur = new List<Touch>(), next = new List<Touch>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
		static readonly Dictionary<int, Vector2> last = new Dictionary<int, Vector2>();
		static Vector3 mouse;

		internal static void Queue(KeyCode k) { lock (gate) nextKeys.Add(k); }
		internal static void Queue(Vector2 pos, TouchPhase phase)
		{
			lock (gate)
			{
				int id = next.Count;
				var d = phase != TouchPhase.Began && last.TryGetValue(id, out var p) ? pos - p : Vector2.zero;
				last[id] = pos;
				next.Add(new Touch { fingerId = id, position = pos, deltaPosition = d, phase = phase, tapCount = 1, deltaTime = Time.unscaledDeltaTime });
			}
		}
		internal static void BeginFrame()
		{
			lock (gate)
			{
				(cur, next) = (next, cur); next.Clear();
				(keys, nextKeys) = (nextKeys, keys); nextKeys.Clear();
				if (cur.Count > 0) mouse = cur[0].position;
			}
		}
		internal static void EndFrame() { cur.Clear(); keys.Clear(); }
		internal static void Clear() { lock (gate) { cur.Clear(); next.Clear(); keys.Clear(); nextKeys.Clear(); last.Clear(); mouse = Vector3.zero; } }

		public static int touchCount => cur.Count;
		public static Touch[] touches => cur.ToArray();
		public static Touch GetTouch(int index) => cur[index];
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) || (key == KeyCode.Mouse0 && GetMouseButtonDown(0));
		public static bool GetKey(KeyCode key) => GetKeyDown(key);
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool anyKeyDown => keys.Count > 0 || cur.Exists(t => t.phase == TouchPhase.Began);
		public static bool anyKey => keys.Count > 0 || cur.Count > 0;
		public static Vector3 mousePosition => mouse;
		public static bool GetMouseButtonDown(int button) => button == 0 && cur.Exists(t => t.phase == TouchPhase.Began);
		public static bool GetMouseButton(int button) => button == 0 && cur.Exists(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
		public static bool GetMouseButtonUp(int button) => button == 0 && cur.Exists(t => t.phase == TouchPhase.Ended);
	}

	public static class Random
	{
		static uint x, y, z, w;
		static int seedValue;
		static Random() => InitState((int)DateTime.Now.Ticks);
		public static int seed { get => seedValue; set => InitState(value); }
		public static void InitState(int s)
		{
			seedValue = s;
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
		public static Vector2 insideUnitCircle { get { float a = value * 2 * Mathf.PI, r = Mathf.Sqrt(value); return new Vector2(r * Mathf.Cos(a), r * Mathf.Sin(a)); } }
	}

	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
		public static float dpi => 400;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; }
	}

	// World units are screen pixels (origin bottom-left), so a canvas element's world position is its screen point.
	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public float orthographicSize { get; set; } = 960;
		public bool orthographic { get; set; }
		public Color backgroundColor { get; set; } = Color.black;
		public float aspect => (float)Screen.width / Screen.height;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (var c in Engine.cameras)
					if (!c.destroyed && c.en && c.go.activeInHierarchy) { if (c.go.tag == "MainCamera") return c; first ??= c; }
				return first;
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p) => p;
		public Vector3 ScreenToWorldPoint(Vector3 p) => p;
		public Vector3 WorldToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
		public Vector3 ViewportToWorldPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
		public Vector3 ScreenToViewportPoint(Vector3 p) => WorldToViewportPoint(p);
		public Vector3 ViewportToScreenPoint(Vector3 p) => ViewportToWorldPoint(p);
	}

	public static class Application
	{
		static RuntimePlatform plat;
		static Application() => Load();
		internal static void Load()
		{
			var s = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
			plat = Enum.TryParse(s, out RuntimePlatform p) ? p : RuntimePlatform.Android;
		}
		public static RuntimePlatform platform => plat;
		public static bool isEditor => false;
		public static bool isMobilePlatform => plat == RuntimePlatform.Android || plat == RuntimePlatform.IPhonePlayer;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;
		public static string version => "1.0";
		public static string persistentDataPath => Environment.CurrentDirectory;
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
		public static void Quit() => Debug.Log("Application.Quit");
	}
}
