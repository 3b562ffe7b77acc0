using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The player's commands, one a line (echoed as "&gt; line"); output and errors go to Console.Out.
/// </summary>
public class Commands
{
	/// <summary>Runs one command line; false once the game asked to quit.</summary>
	public bool Run(string line)
	{
		line = line.Trim();
		if (line.Length > 0)
		{
			Console.WriteLine("> " + line);
			int space = line.IndexOf(' ');
			try
			{
				Execute(space < 0 ? line : line.Substring(0, space), space < 0 ? "" : line.Substring(space + 1).Trim());
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		return !Application.quitRequested;
	}

	void Execute(string command, string args)
	{
		switch (command)
		{
			case "wait":
				Engine.Run(Number(args));
				break;
			case "tap":
				string method = "OnClick";
				if (!Find(args) && args.Contains(' '))
					method = Last(ref args);
				Need(args).SendMessage(method);
				Engine.Step();
				break;
			case "press":
			case "release":
				Need(args).SendMessage("OnPress", command == "press");
				Engine.Step();
				break;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(args, true, out key))
					throw new ArgumentException("unknown key '" + args + "'");
				Input.PressKey(key);
				Engine.Step();
				break;
			case "open":
				UIPanel panel = Screen(args);
				if (!panel)
					throw new ArgumentException("no screen '" + args + "'");
				UI.instance.ShowPanel(panel);
				Engine.Step();
				break;
			case "touch":
				Touch(Need(args));
				Engine.Step();
				break;
			case "move":
				float z = Number(Last(ref args));
				Transform t = Need(args).transform;
				t.position = new Vector3(t.position.x, t.position.y, z);
				break;
			case "add":
				// PATH TYPE, then FIELD=VALUE pairs (a value may hold spaces).
				Match add = Regex.Match(args, @"^(.+?)\s+([^\s=]+)(?:\s+(\w+=.*))?$");
				if (!add.Success)
					throw new ArgumentException("missing argument");
				string fields = add.Groups[3].Value;
				Scenes.Add(add.Groups[1].Value, add.Groups[2].Value, fields.Length == 0 ? new string[0] : Regex.Split(fields, @"\s+(?=\w+=)"));
				break;
			case "show":
				Show();
				break;
			case "background":
				Engine.SendAll("OnApplicationPause", true);
				Engine.Step();
				Engine.SendAll("OnApplicationPause", false);
				break;
			case "click":
				Input.ReleaseMouseButton(0);
				Engine.Step();
				break;
			case "drag":
				Input.touches = new[] { new Touch { deltaPosition = new Vector2(Number(args), 0), phase = TouchPhase.Moved } };
				Engine.Step();
				Input.touches = null;
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(args), Input.acceleration.y, Input.acceleration.z);
				break;
			case "where":
				Transform at = Need(args).transform;
				Console.WriteLine(args + ": position " + Format(at.position) + ", rotation " + Format(at.rotation.eulerAngles));
				break;
			default:
				throw new ArgumentException("unknown command '" + command + "'");
		}
	}

	/// <summary>The rider enters obj's trigger: OnTriggerEnter to both, each with the other's collider.</summary>
	static void Touch(GameObject obj)
	{
		GSRideController rider = GSRideController.instance;
		if (!rider)
			throw new InvalidOperationException("no rider");
		Collider riderCollider = rider.GetComponentInChildren<Collider>();
		rider.gameObject.SendMessage("OnTriggerEnter", obj.GetComponent<Collider>());
		if (obj)
			obj.SendMessage("OnTriggerEnter", riderCollider, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Prints every visible screen: its active labels' texts, sprites' names and buttons.</summary>
	public static void Show()
	{
		foreach (UIPanel panel in Panels())
		{
			if (!panel.gameObject.activeInHierarchy)
				continue;
			Console.WriteLine(panel.name);
			ShowWidgets(panel.transform);
		}
	}

	static void ShowWidgets(Transform t)
	{
		foreach (Component c in t.GetComponents<Component>())
		{
			if (c is Behaviour && !((Behaviour)c).enabled)
				continue;
			if (c is UILabel)
				Console.WriteLine("  label " + t.name + ": " + ((UILabel)c).text.Replace("\n", "\\n"));
			else if (c is UISprite)
				Console.WriteLine("  sprite " + t.name + ": " + ((UISprite)c).spriteName);
			else if (c is UIButton)
				Console.WriteLine("  button " + t.name);
		}
		foreach (Transform child in Children(t))
			if (child.gameObject.activeSelf)
				ShowWidgets(child);
	}

	static IEnumerable<UIPanel> Panels()
	{
		if (!UI.instance)
			return new UIPanel[0];
		return UI.instance.panels.Where(p => p);
	}

	/// <summary>
	/// The active object at a path of names ("a/b/c": each one below the one before, at any depth),
	/// with "#N" for the N-th (from 1) of that name; null when there is none.
	/// </summary>
	public static GameObject Find(string path)
	{
		IEnumerable<Transform> scope = null;
		Transform found = null;
		foreach (string part in path.Split('/'))
		{
			string name = part;
			int index = 1, hash = part.LastIndexOf('#');
			if (hash > 0 && int.TryParse(part.Substring(hash + 1), out index))
				name = part.Substring(0, hash);
			else
				index = 1;
			IEnumerable<Transform> candidates = scope ?? Roots().SelectMany(r => Below(r, true));
			found = candidates.Where(x => x.name == name).Skip(index - 1).FirstOrDefault();
			if (!found && scope == null && index == 1)
			{
				GameObject obj = GameObject.Find(name);
				found = obj ? obj.transform : null;
			}
			if (!found)
				return null;
			scope = Below(found, false);
		}
		return found ? found.gameObject : null;
	}

	static GameObject Need(string path)
	{
		GameObject obj = Find(path);
		if (!obj)
			throw new ArgumentException("no active object '" + path + "'");
		return obj;
	}

	static IEnumerable<Transform> Roots()
	{
		List<GameObject> roots = new List<GameObject>();
		if (UI.instance)
			roots.Add(UI.instance.transform.root.gameObject);
		roots.AddRange(Scenes.Roots.Where(r => r && !r.transform.parent));
		return roots.Distinct().Where(r => r.activeSelf).Select(r => r.transform);
	}

	/// <summary>The active objects below t in depth-first order (t itself first when self).</summary>
	static IEnumerable<Transform> Below(Transform t, bool self)
	{
		if (self)
			yield return t;
		foreach (Transform child in Children(t))
			if (child && child.gameObject.activeSelf)
				foreach (Transform x in Below(child, true))
					yield return x;
	}

	static List<Transform> Children(Transform t)
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < t.childCount; i++)
			children.Add(t.GetChild(i));
		return children;
	}

	static string Last(ref string args)
	{
		int space = args.LastIndexOf(' ');
		if (space < 0)
			throw new ArgumentException("missing argument");
		string last = args.Substring(space + 1);
		args = args.Substring(0, space).Trim();
		return last;
	}

	static string Format(Vector3 v)
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", v.x, v.y, v.z);
	}

	/// <summary>The screen (shown or not) of that name; null when there is none.</summary>
	static UIPanel Screen(string name)
	{
		return Panels().FirstOrDefault(p => p.name == name);
	}

	/// <summary>The active object at the path, else the screen of that name (shown or not).</summary>
	public static GameObject FindOrScreen(string path)
	{
		GameObject found = Find(path);
		if (found)
			return found;
		UIPanel screen = Screen(path);
		return screen ? screen.gameObject : null;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
