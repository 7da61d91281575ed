// Turns typed lines into what the engine gets from the player and the physics: input, clicks, contacts and
// messages. Each of these runs one frame; `wait` runs frames for a span of game time.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Stubs;
using UnityEngine;

public static class Commands
{
	// A bad command says so and the loop goes on.
	public static void Run(string line)
	{
		try { Execute(line); }
		catch (Exception e) { Console.WriteLine("error: " + (e is IndexOutOfRangeException ? "missing argument" : e.Message) + " in '" + line + "'"); }
	}

	public static void Execute(string line)
	{
		string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return;
		switch (a[0])
		{
			case "wait": Engine.Run(Number(a[1])); return;
			case "show": Show(Engine.Find(a[1], true) ?? throw new Exception("no object " + a[1]), ""); return;
			case "set": Set(a[1], string.Join(" ", a.Skip(2))); return;
			case "click":
				GameObject target = Active(a[1]);
				if (target.GetComponent<tk2dUIItem>() is tk2dUIItem item) item.Click();
				else (target.GetComponent<tk2dUIToggleButton>() ?? throw new Exception(a[1] + " is not clickable")).Click();
				break;
			case "press": Button(a[1]).Press(); break;
			case "release": Button(a[1]).Release(); break;
			case "key": Engine.Key(Enum.Parse<KeyCode>(a[1], true)); break;
			case "axis": Engine.Axis(a[1], Number(a[2])); break;
			case "mouse":
				if (a[1] != "down" && a[1] != "move" && a[1] != "up") throw new Exception("mouse takes down, move or up");
				Engine.Mouse(a[1], Number(a[2]), Number(a[3]));
				break;
			case "touch": Engine.Touch(int.Parse(a[1]), Enum.Parse<TouchPhase>(a[2], true), Number(a[3]), Number(a[4])); break;
			case "hit": Engine.Hit(Active(a[1]), Active(a[2])); break;
			case "enter": Engine.Enter(Active(a[1]), Active(a[2])); break;
			case "exit": Engine.Exit(Active(a[1]), Active(a[2])); break;
			case "send": Active(a[1]).SendMessage(a[2]); break;
			case "load":
				if (Engine.SceneIndex(a[1]) < 0) throw new Exception("no scene " + a[1]);
				Application.LoadLevel(a[1]);
				break;
			default: throw new Exception("unknown command " + a[0]);
		}
		Engine.Frame();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static GameObject Active(string name) { return GameObject.Find(name) ?? throw new Exception("no active object " + name); }
	static tk2dButton Button(string name) { return Active(name).GetComponent<tk2dButton>() ?? throw new Exception(name + " is not a button"); }

	// Type.field sets a static field; Object.member a public member of the object's transform or components.
	static void Set(string path, string value)
	{
		int dot = path.LastIndexOf('.');
		string owner = path.Substring(0, dot), member = path.Substring(dot + 1);
		FieldInfo field = typeof(GameData).Assembly.GetType(owner)?.GetField(member, BindingFlags.Public | BindingFlags.Static);
		if (field != null)
		{
			field.SetValue(null, Parse(value, field.FieldType));
			return;
		}
		GameObject g = Engine.Find(owner, true) ?? throw new Exception("no static field or object " + path);
		foreach (Component c in Engine.Components(g))
		{
			if (c.GetType().GetField(member) is FieldInfo f) { f.SetValue(c, Parse(value, f.FieldType)); return; }
			if (c.GetType().GetProperty(member) is PropertyInfo p && p.CanWrite) { p.SetValue(c, Parse(value, p.PropertyType)); return; }
		}
		throw new Exception(owner + " has no member " + member);
	}

	static object Parse(string s, Type type)
	{
		if (type != typeof(Vector3) && type != typeof(Vector2)) return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
		float[] v = s.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray();
		return type == typeof(Vector3) ? new Vector3(v[0], v[1], v[2]) : (object)new Vector2(v[0], v[1]);
	}

	// Prints the object and its children: active state, transform and the components' public state.
	static void Show(GameObject g, string indent)
	{
		Transform t = g.transform;
		Console.WriteLine(indent + g.name + (g.activeInHierarchy ? "" : " (inactive)") + " position=" + t.position + " scale=" + t.localScale + " rotation=" + t.rotation.eulerAngles);
		foreach (Component c in Engine.Components(g))
			if (!(c is Transform)) Console.WriteLine(indent + "  " + c.GetType().Name + State(c));
		foreach (Transform child in Engine.Children(t)) Show(child.gameObject, indent + "  ");
	}

	static string State(Component c)
	{
		var text = new StringBuilder();
		foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = m is FieldInfo f ? f.GetValue(c) : m is PropertyInfo p && p.GetIndexParameters().Length == 0 ? p.GetValue(c) : null;
			if (m.Name != "name" && (value is ValueType || value is string))
				text.Append(" " + m.Name + "=" + (value is float n ? n.ToString("0.###", CultureInfo.InvariantCulture) : value));
		}
		if (c is tk2dBaseSprite sprite && sprite.spriteId >= 0 && sprite.spriteId < sprite.Collection.spriteNames.Length)
			text.Append(" sprite=" + sprite.Collection.spriteNames[sprite.spriteId]);
		return text.ToString();
	}
}
