// Stands in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform, yield instructions and inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;
		public virtual string name { get => objName; set => objName = value; }
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => (o == null || o is Object) && this == (Object)o;
		public override int GetHashCode() => base.GetHashCode();
		internal Object CloneRaw() => (Object)MemberwiseClone();
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent);
		public static Object Instantiate(Object original) => Engine.Clone(original, null);
		public static void Destroy(Object o) => Engine.Destroy(o);
		public static void DontDestroyOnLoad(Object o) { }
		public static T FindObjectOfType<T>() where T : Object { foreach (var b in EngineHost.AllBehaviours) if (b is T t && b.gameObject.activeInHierarchy) return t; return null; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal RectTransform tr;
		internal bool selfActive = true, isPrefab;
		public string tag = "Untagged";
		public int layer;
		public GameObject() : this("New Game Object") { }
		public GameObject(string name) { this.name = name; tr = new RectTransform(); Engine.Attach(this, tr); Engine.objects.Add(this); }
		public GameObject(string name, params Type[] components) : this(name) { foreach (var t in components) AddComponent(t); }
		public Transform transform => tr;
		public GameObject gameObject => this;
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => !destroyed && selfActive && !isPrefab && (tr.parentT == null || tr.parentT.go.activeInHierarchy);
		public void SetActive(bool value) { if (selfActive == value || destroyed) return; selfActive = value; Engine.Sync(this); }
		public bool CompareTag(string t) => tag == t;
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			Engine.Attach(this, c);
			Engine.Added(c);
			return c;
		}
		public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
		public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in comps) if (c is T t) l.Add(t); return l.ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { var a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default; }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(this, l, includeInactive); return l.ToArray(); }
		static void Collect<T>(GameObject g, List<T> l, bool inactive)
		{
			if (!inactive && !g.activeInHierarchy) return;
			foreach (var c in g.comps) if (c is T t) l.Add(t);
			foreach (var k in g.tr.kids) Collect(k.go, l, inactive);
		}
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			foreach (var c in comps.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				var m = (value != null ? Engine.Find(b.GetType(), methodName, 1) : null) ?? Engine.Find(b.GetType(), methodName, 0);
				if (m == null) continue;
				any = true;
				Engine.Call(b, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal long id;
		public GameObject gameObject => go;
		public Transform transform => go?.tr;
		public override string name { get => go?.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag(string t) => go.tag == t;
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		internal bool en = true;
		public bool enabled
		{
			get => en;
			set { if (en == value) return; en = value; if (this is MonoBehaviour m) Engine.EnabledChanged(m); }
		}
		public bool isActiveAndEnabled => en && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, on, started, startQueued;
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCo(this, routine, null);
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = (value != null ? Engine.Find(GetType(), methodName, 1) : null) ?? Engine.Find(GetType(), methodName, 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCo(this, Engine.Call(this, m, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator, methodName);
		}
		public void StopCoroutine(IEnumerator routine) => Engine.StopCos(this, c => c.e == routine);
		public void StopCoroutine(Coroutine routine) => Engine.StopCos(this, c => c == (object)routine);
		public void StopCoroutine(string methodName) => Engine.StopCos(this, c => c.name == methodName);
		public void StopAllCoroutines() => Engine.StopCos(this, c => true);
		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Engine.CancelInvokes(this, null);
		public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
		public bool IsInvoking() => Engine.invokes.Exists(i => i.owner == (object)this && !i.dead);
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.owner == (object)this && !i.dead && i.name == methodName);
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }
		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.position + localPosition;
			set => localPosition = parentT == null ? value : value - parentT.position;
		}
		public Vector3 eulerAngles
		{
			get => parentT == null ? localEulerAngles : parentT.eulerAngles + localEulerAngles;
			set => localEulerAngles = parentT == null ? value : value - parentT.eulerAngles;
		}
		public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
		public Transform parent { get => parentT; set => SetParent(value, true); }
		public Transform root => parentT == null ? this : parentT.root;
		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public Transform Find(string n) { foreach (var k in kids) if (k.name == n) return k; return null; }
		public int GetSiblingIndex() => parentT == null ? 0 : parentT.kids.IndexOf(this);
		public void SetSiblingIndex(int i) { if (parentT == null) return; parentT.kids.Remove(this); parentT.kids.Insert(Math.Min(Math.Max(i, 0), parentT.kids.Count), this); }
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public bool IsChildOf(Transform p) => this == p || (parentT != null && parentT.IsChildOf(p));
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (p != null && p.IsChildOf(this)) return;
			Vector3 world = position, euler = eulerAngles;
			parentT?.kids.Remove(this);
			parentT = p;
			p?.kids.Add(this);
			if (worldPositionStays) { position = world; eulerAngles = euler; }
			Engine.Sync(go);
		}
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Vector2 anchorMin { get; set; } = new Vector2(.5f, .5f);
		public Vector2 anchorMax { get; set; } = new Vector2(.5f, .5f);
		public Vector2 pivot { get; set; } = new Vector2(.5f, .5f);
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
		public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
		internal Vector2 Size() => parentT is RectTransform p ? sizeDelta + Vector2.Scale(p.Size(), anchorMax - anchorMin) : sizeDelta;
		public Rect rect { get { var s = Size(); return new Rect(-s.x * pivot.x, -s.y * pivot.y, s.x, s.y); } }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator e;
		internal string name;
		internal bool done, running;
		internal object wait;
		internal int waitFrame;
		internal double until;
		internal Coroutine child;
		internal List<Coroutine> waiters = new List<Coroutine>();
	}
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}
	public sealed class WaitUntil : CustomYieldInstruction { readonly Func<bool> f; public WaitUntil(Func<bool> predicate) { f = predicate; } public override bool keepWaiting => !f(); }
	public sealed class WaitWhile : CustomYieldInstruction { readonly Func<bool> f; public WaitWhile(Func<bool> predicate) { f = predicate; } public override bool keepWaiting => f(); }
	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float end;
		public WaitForSecondsRealtime(float time) { end = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting => Time.realtimeSinceStartup < end - 1e-5f;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
