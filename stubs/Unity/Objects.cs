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
		public static void Destroy(Object o) => Engine.Destroy(o);
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal RectTransform tr;
		internal bool selfActive = true, isPrefab;
		/// <summary>
		/// Every object gets a RectTransform here, unlike Unity, where only UI objects have one and
		/// the others get a plain Transform.
		/// </summary>
		public GameObject(string name) { this.name = name; tr = new RectTransform(); Engine.Attach(this, tr); Engine.objects.Add(this); }
		public Transform transform => tr;
		public bool activeInHierarchy => !destroyed && selfActive && !isPrefab && (tr.parentT == null || tr.parentT.go.activeInHierarchy);
		public void SetActive(bool value) { if (selfActive == value || destroyed) return; selfActive = value; Engine.Sync(this); }
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			Engine.Attach(this, c);
			Engine.Added(c);
			return c;
		}
		public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
		public T GetComponentInChildren<T>(bool includeInactive = false) { var a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default; }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(this, l, includeInactive); return l.ToArray(); }
		static void Collect<T>(GameObject g, List<T> l, bool inactive)
		{
			if (!inactive && !g.activeInHierarchy) return;
			foreach (var c in g.comps) if (c is T t) l.Add(t);
			foreach (var k in g.tr.kids) Collect(k.go, l, inactive);
		}
		public void SendMessage(string methodName)
		{
			bool any = false;
			foreach (var c in comps.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				var m = Engine.Find(b.GetType(), methodName, 0);
				if (m == null) continue;
				any = true;
				Engine.Call(b, m);
			}
			if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal long id;
		public GameObject gameObject => go;
		public Transform transform => go?.tr;
		public override string name { get => go?.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public void SendMessage(string methodName) => go.SendMessage(methodName);
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set { if (isEnabled == value) return; isEnabled = value; if (this is MonoBehaviour m) Engine.EnabledChanged(m); }
		}
		public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, on, started, startQueued;
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCo(this, routine);
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.Find(GetType(), methodName, 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCo(this, Engine.Call(this, m) as IEnumerator);
		}
		public void StopCoroutine(IEnumerator routine) => Engine.StopCos(this, c => c.routine == routine);
		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }
		/// <summary>
		/// World position and angles here are the parent's plus the local ones, ignoring parent
		/// rotation and scale, which Unity applies.
		/// </summary>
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
		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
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
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Vector2 anchorMin { get; set; } = new Vector2(.5f, .5f);
		public Vector2 anchorMax { get; set; } = new Vector2(.5f, .5f);
		public Vector2 pivot { get; set; } = new Vector2(.5f, .5f);
		/// <summary>
		/// anchoredPosition is simply localPosition here, whereas Unity measures it from the point
		/// set by the anchors and pivot.
		/// </summary>
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
		public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
		internal Vector2 Size() => parentT is RectTransform p ? sizeDelta + Vector2.Scale(p.Size(), anchorMax - anchorMin) : sizeDelta;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done, running;
		internal object wait;
		internal int waitFrame;
		internal double until;
		internal Coroutine child;
		internal List<Coroutine> waiters = new List<Coroutine>();
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
