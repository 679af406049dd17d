// The typed commands: what a user's taps, presses and the phone's keys do, and what the screen shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	/// <summary>Runs one command line; false on quit.</summary>
	public static bool Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "quit": return false;
			case "press": Press(w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : null); break;
			case "tap": Score.ss.playerButtons[int.Parse(w[1]) - 1].onClick.Invoke(); EngineHost.Step(); break;
			case "touch": Touch(w.Skip(1).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray()); break;
			case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); EngineHost.Step(); break;
			case "wait": EngineHost.RunSeconds(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			case "show": foreach (string s in Show()) Console.WriteLine(s); break;
			case "get": Console.WriteLine(Format(Get(w[1]))); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
		return true;
	}

	static MonoBehaviour Live(string typeAndIndex)
	{
		string[] p = typeAndIndex.Split('#');
		int n = p.Length > 1 ? int.Parse(p[1]) : 0;
		return EngineHost.AllBehaviours.Where(b => b.GetType().Name == p[0]).ElementAt(n);
	}

	/// <summary>What a button's onClick does: calls that public method of the live component, with its argument.</summary>
	public static void Press(string target, string arg = null)
	{
		int dot = target.LastIndexOf('.');
		MonoBehaviour b = Live(target.Substring(0, dot));
		string name = target.Substring(dot + 1);
		MethodInfo m = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.First(x => x.Name == name && (x.GetParameters().Length == (arg == null ? 0 : 1) || x.GetParameters().All(q => q.IsOptional)));
		object[] args = m.GetParameters().Select(q => arg == null ? q.DefaultValue : Convert.ChangeType(arg, q.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		object r = m.Invoke(b, args);
		if (r is IEnumerator e) b.StartCoroutine(e);
		EngineHost.Step();
	}

	/// <summary>A finger down at x,y, moving to x2,y2 over a few frames, and up.</summary>
	public static void Touch(float[] p)
	{
		Vector2 from = new Vector2(p[0], p[1]), to = p.Length > 3 ? new Vector2(p[2], p[3]) : from;
		EngineHost.AddTouch(from, TouchPhase.Began);
		EngineHost.Step();
		for (int i = 1; i <= 10 && p.Length > 3; i++)
		{
			EngineHost.AddTouch(Vector2.Lerp(from, to, i / 10f), TouchPhase.Moved);
			EngineHost.Step();
		}
		EngineHost.AddTouch(to, TouchPhase.Ended);
		EngineHost.Step();
	}

	/// <summary>Every enabled Text with text on an active object, as "object name: text".</summary>
	public static List<string> Show()
	{
		return EngineHost.AllObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Text>())
			.Where(t => t != null && t.enabled && !string.IsNullOrEmpty(t.text)).Select(t => t.gameObject.name + ": " + t.text).ToList();
	}

	/// <summary>A value by path: Type[#n].member[.member...], fields public or not.</summary>
	public static object Get(string path)
	{
		string[] p = path.Split('.');
		object v = Live(p[0]);
		foreach (string name in p.Skip(1))
		{
			Type t = v.GetType();
			FieldInfo f = t.GetField(name, Any);
			v = f != null ? f.GetValue(v) : t.GetProperty(name, Any).GetValue(v);
		}
		return v;
	}

	static string Format(object v)
	{
		if (v is IEnumerable e && !(v is string)) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
		return v is UnityEngine.Object o && o != null ? o.name : Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
