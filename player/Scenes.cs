using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The scenes of the game, built in code as the Unity editor would have laid them out, and the
/// filler that wires their empty serialized fields.
/// </summary>
public static class Scenes
{
	/// <summary>Screens that no UI field names: shown by a panel button or the splash.</summary>
	static readonly string[][] extraScreens = { new[] { "splash", "UISplash" }, new[] { "options", "UIOptions" }, new[] { "statistics", "UIStatistics" }, new[] { "info", "UIInfo" } };

	/// <summary>Panel fields that hold the screen to go back or on to: the main menu in the scene.</summary>
	static readonly string[] menuAliases = { "back", "prev", "nextPanel", "main" };

	/// <summary>Components a widget needs besides its field's type ("Type.field").</summary>
	static readonly Dictionary<string, Type> extras = new Dictionary<string, Type>
	{
		{ "UIGame.jump", typeof(UIButtonTrigger) }, { "UIGame.tiltLeft", typeof(UIButtonTrigger) },
		{ "UIGame.tiltRight", typeof(UIButtonTrigger) }, { "UIGame.throttle", typeof(UIButtonTrigger) },
		{ "UIGame.brake", typeof(UIButtonTrigger) }, { "UIProgress.player", typeof(UISprite) },
		{ "UIProgress.opponent", typeof(UISprite) },
	};

	/// <summary>Screen objects by name while a Game is being built (else those of UI.instance).</summary>
	static Dictionary<string, GameObject> building;

	/// <summary>Root objects made by the builders and by <see cref="Add"/> (searched by the commands).</summary>
	public static readonly List<GameObject> Roots = new List<GameObject>();

	/// <summary>
	/// Starts the game as the player does: data from the repo's src, the save in persistentDataPath,
	/// the scenes registered and the main menu loaded.
	/// </summary>
	public static void Start(string persistentDataPath)
	{
		Application.dataPath = FindDataPath();
		Application.persistentDataPath = Path.GetFullPath(persistentDataPath);
		Directory.CreateDirectory(Application.persistentDataPath);
		Register();
		Application.LoadLevel(ProductInfo.Instance.mainScene);
	}

	/// <summary>The repo's src folder, searched upwards from the current directory, then from the assembly.</summary>
	public static string FindDataPath()
	{
		foreach (string from in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
		{
			for (DirectoryInfo dir = new DirectoryInfo(from); dir != null; dir = dir.Parent)
			{
				string src = Path.Combine(dir.FullName, "src");
				if (File.Exists(Path.Combine(src, "Game.csproj")))
					return src;
			}
		}
		throw new DirectoryNotFoundException("src folder of the game not found");
	}

	/// <summary>Registers the main scene first, then every level scene of ProductInfo.</summary>
	public static void Register()
	{
		Application.RegisterScene(ProductInfo.Instance.mainScene, BuildMainMenu);
		foreach (PackageInfo package in ProductInfo.Instance.packages)
			foreach (LevelInfo level in package.levels)
				Application.RegisterScene(level.scene, BuildLevel);
	}

	/// <summary>The main scene: camera, the Game root with every screen, and the garage.</summary>
	public static void BuildMainMenu()
	{
		Roots.Clear();
		MakeCamera();
		BuildGame();
		Root("UIBike", typeof(UIBike));
		GameObject rider = New("UIRider", null, typeof(GSCharacter), typeof(UIRider));
		rider.GetComponent<UIRider>().character = rider.GetComponent<GSCharacter>();
		Activate(rider);
		Root("UICustomizeLift", typeof(Animation), typeof(UICustomizeLift));
	}

	/// <summary>A level scene: camera, the track's trigger objects and the rider on a copy of the current bike.</summary>
	public static void BuildLevel()
	{
		Roots.Clear();
		MakeCamera();
		Transform start = Track("Start", "Start", 0, 0);
		Transform[] checkpoints = { Track("Checkpoint1", "Checkpoint", 35, 0), Track("Checkpoint2", "Checkpoint", 70, 0) };
		for (int i = 1; i <= 3; i++)
		{
			Track("Coin" + i, "Coin", i * 25 - 5, 1);
			Track("Star" + i, "Star", i * 25, 2);
		}
		Track("Death", "Death", 50, -10);
		Transform finish = Track("Finish", "Finish", 100, 0);

		GameObject rider = (GameObject)Object.Instantiate(GSApp.GetBikeSource().gameObject);
		rider.name = "Rider";
		// The rider's own collider: what a touched trigger receives in OnTriggerEnter.
		rider.AddComponent(typeof(Collider));
		rider.transform.position = start.position;
		GSRideController controller = rider.AddComponent<GSRideController>();
		controller.start = start;
		controller.finish = finish;
		controller.checkpoints = checkpoints;
		Roots.Add(rider);
	}

	/// <summary>
	/// Adds a component of the type named TYPE, its fields set from "FIELD=VALUE" as the inspector
	/// would, then filled as the scene's are: onto the object or screen at the path when there is one,
	/// else on a new active object NAME (under the object at PARENT for "PARENT/NAME").
	/// </summary>
	public static Component Add(string path, string typeName, params string[] fields)
	{
		Type type = FindType(typeName);
		if (type == null || !typeof(Component).IsAssignableFrom(type))
			throw new ArgumentException("no component type " + typeName);
		Dictionary<FieldInfo, object> values = fields.Select(f => Value(type, f)).ToDictionary(v => v.Key, v => v.Value);
		GameObject obj = Commands.FindOrScreen(path);
		bool made = !obj;
		if (made)
		{
			int slash = path.LastIndexOf('/');
			obj = new GameObject(path.Substring(slash + 1));
			obj.SetActive(false);
			if (slash >= 0)
			{
				GameObject parent = Commands.FindOrScreen(path.Substring(0, slash));
				if (!parent)
					throw new ArgumentException("no object '" + path.Substring(0, slash) + "'");
				obj.transform.parent = parent.transform;
			}
			else
				Roots.Add(obj);
		}
		Component component = obj.AddComponent(type);
		foreach (KeyValuePair<FieldInfo, object> value in values)
			value.Key.SetValue(component, value.Value);
		Fill(component);
		if (made)
			obj.SetActive(true);
		return component;
	}

	/// <summary>
	/// The serialized field and value of "FIELD=VALUE": text, a number, bool or enum, else the object
	/// or screen at that path, else the asset at that Resources path.
	/// </summary>
	static KeyValuePair<FieldInfo, object> Value(Type componentType, string assignment)
	{
		int eq = assignment.IndexOf('=');
		string name = assignment.Substring(0, eq), text = assignment.Substring(eq + 1);
		FieldInfo f = SerializedFields(componentType).FirstOrDefault(x => x.Name == name);
		if (f == null)
			throw new ArgumentException(componentType.Name + " has no field " + name);
		Type type = f.FieldType;
		object value;
		if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
		{
			GameObject obj = Commands.FindOrScreen(text);
			Object found = !obj ? Resources.Load(text, type) : type == typeof(GameObject) ? obj : (Object)obj.GetComponent(type);
			if (!found)
				throw new ArgumentException("no " + type.Name + " at '" + text + "'");
			value = found;
		}
		else if (type.IsEnum)
			value = Enum.Parse(type, text, true);
		else
			value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		return new KeyValuePair<FieldInfo, object>(f, value);
	}

	/// <summary>A component type by name: the game's, NGUI's or UnityEngine's.</summary>
	public static Type FindType(string name)
	{
		foreach (Assembly asm in new[] { typeof(UI).Assembly, typeof(UIPanel).Assembly, typeof(GameObject).Assembly }.Distinct())
		{
			Type type = asm.GetType(name) ?? asm.GetType("UnityEngine." + name);
			if (type != null)
				return type;
		}
		return null;
	}

	static void BuildGame()
	{
		GameObject game = new GameObject("Game");
		game.SetActive(false);
		Roots.Add(game);
		UI ui = game.AddComponent<UI>();

		// Screens: the types UI's fields name, those the screens' fields reach, and the extra ones.
		var screens = new List<KeyValuePair<string, Type>>();
		Action<string, Type> addScreen = (n, t) => { if (!screens.Any(s => s.Value == t)) screens.Add(new KeyValuePair<string, Type>(n, t)); };
		foreach (FieldInfo f in SerializedFields(typeof(UI)))
			if (IsGameBehaviour(f.FieldType))
				addScreen(f.Name, f.FieldType);
		for (int i = 0; i < screens.Count; i++)
			foreach (FieldInfo f in SerializedFields(screens[i].Value))
				if (IsGameBehaviour(f.FieldType) && f.FieldType.GetMethod("Activate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
					addScreen(f.Name, f.FieldType);
		foreach (string[] s in extraScreens)
			addScreen(s[0], FindType(s[1]));

		building = new Dictionary<string, GameObject>();
		foreach (var s in screens)
		{
			GameObject obj = new GameObject(s.Key);
			obj.transform.parent = game.transform;
			obj.AddComponent<UIPanel>();
			obj.AddComponent(s.Value);
			building[s.Key] = obj;
		}
		try
		{
			ui.panels = building.Values.Select(o => o.GetComponent<UIPanel>()).ToArray();
			ui.initialPanel = building["splash"].GetComponent<UIPanel>();
			Fill(ui);
			foreach (var s in screens)
				Fill(building[s.Key].GetComponent(s.Value));

			// The rider shop's group tabs and the options' toggles.
			GameObject customize = building["customize"];
			foreach (GSRiderPart.Group group in Enum.GetValues(typeof(GSRiderPart.Group)))
				New(group.ToString(), customize.transform, typeof(UIButton), typeof(UIRiderPartGroup)).GetComponent<UIRiderPartGroup>().group = group;
			foreach (UserPrefs.Options option in Enum.GetValues(typeof(UserPrefs.Options)))
			{
				GameObject toggle = new GameObject(option.ToString());
				toggle.transform.parent = building["options"].transform;
				UIToggleButton button = toggle.AddComponent<UIToggleButton>();
				button.Option = option;
				button.SpriteNameTrue = "on";
				button.SpriteNameFalse = "off";
				Fill(button);
			}

			// The HUD's progress bar runs along x from its start to its finish.
			building["game"].GetComponent<UIGame>().progress.finish.localPosition = new Vector3(200, 0, 0);

			// The advice offers the second package's unlock, and the 001 activation on the first package.
			UIAdvice advice = building["advice"].GetComponent<UIAdvice>();
			PackageInfo[] packages = ProductInfo.Instance.packages;
			PackageInfo norway = packages.FirstOrDefault(p => p.unlock != null && p.unlock.cmID == "001") ?? packages[0];
			PackageInfo other = packages.FirstOrDefault(p => p != norway && !p.isFree) ?? norway;
			SetField(advice, "_norwayId", norway.packageID);
			SetField(advice, "_packageId", other.packageID);
		}
		finally
		{
			building = null;
		}
		New("CMBilling", game.transform, typeof(CmBillingListener));
		New("CMBillingLevels", game.transform, typeof(CmBillingListener));
		game.SetActive(true);
	}

	static void MakeCamera()
	{
		GameObject camera = Root("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
	}

	static Transform Track(string name, string tag, float z, float y)
	{
		GameObject obj = New(name, null, typeof(Collider));
		obj.tag = tag;
		obj.GetComponent<Collider>().isTrigger = true;
		obj.transform.position = new Vector3(0, y, z);
		Activate(obj);
		return obj.transform;
	}

	/// <summary>A new active root object with these components, filled.</summary>
	static GameObject Root(string name, params Type[] types)
	{
		GameObject obj = New(name, null, types);
		Activate(obj);
		return obj;
	}

	static void Activate(GameObject obj)
	{
		Roots.Add(obj);
		obj.SetActive(true);
	}

	/// <summary>
	/// A new object under parent (inactive when it is a root) with these components, each filled.
	/// </summary>
	static GameObject New(string name, Transform parent, params Type[] types)
	{
		GameObject obj = new GameObject(name);
		if (parent)
			obj.transform.parent = parent;
		else
			obj.SetActive(false);
		foreach (Type type in types)
			if (!obj.GetComponent(type))
				obj.AddComponent(type);
		foreach (Type type in types)
			Fill(obj.GetComponent(type));
		return obj;
	}

	/// <summary>
	/// Gives every empty serialized field of a game component (a component type, GameObject or
	/// Transform) its object: a screen type the screen, a UIPanel named like a screen that screen's
	/// panel, a field named item or *Source a prefab, other fields a new child named after the field
	/// (arrays three children of that name). The game's GS* classes and Camera stay empty.
	/// </summary>
	public static void Fill(Component component)
	{
		Fill(component, 0);
	}

	static void Fill(Component component, int depth)
	{
		if (!component || component.GetType().Assembly != typeof(UI).Assembly || depth > 5)
			return;
		foreach (FieldInfo f in SerializedFields(component.GetType()))
		{
			Type type = f.FieldType;
			object value = f.GetValue(component);
			if (type.IsArray && Fillable(type.GetElementType()))
			{
				if (value != null && ((Array)value).Length > 0)
					continue;
				Array array = Array.CreateInstance(type.GetElementType(), 3);
				for (int i = 0; i < 3; i++)
					array.SetValue(Make(component, f, type.GetElementType(), depth), i);
				f.SetValue(component, array);
			}
			else if (Fillable(type) && !(value as Object))
			{
				f.SetValue(component, Make(component, f, type, depth));
			}
		}
	}

	static bool Fillable(Type type)
	{
		return (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			&& !type.Name.StartsWith("GS") && !typeof(Camera).IsAssignableFrom(type);
	}

	static object Make(Component owner, FieldInfo field, Type type, int depth)
	{
		string name = field.Name;
		Dictionary<string, GameObject> screens = building ?? LiveScreens();
		GameObject screen;
		string screenName = menuAliases.Contains(name) ? "menu" : name;
		if ((type == typeof(UIPanel) || type == typeof(GameObject)) && screens.TryGetValue(screenName, out screen))
			return type == typeof(GameObject) ? (object)screen : screen.GetComponent<UIPanel>();
		if (IsGameBehaviour(type))
		{
			Component found = screens.Values.Select(o => o.GetComponent(type)).FirstOrDefault(c => c);
			if (found)
				return found;
		}

		GameObject obj;
		if (name == "item" || name.EndsWith("Source"))
		{
			obj = Engine.NewPrefab(name);
			obj.AddComponent<UIButton>();
		}
		else
		{
			obj = new GameObject(name);
			obj.transform.parent = owner.transform;
			// A view's lock overlay starts hidden; the view shows it for a locked item.
			if (name == "Locked")
				obj.SetActive(false);
		}
		Type extra;
		if (extras.TryGetValue(owner.GetType().Name + "." + name, out extra))
			obj.AddComponent(extra);
		Component result = null;
		if (type == typeof(Transform))
			result = obj.transform;
		else if (type != typeof(GameObject))
			result = obj.GetComponent(type) ?? obj.AddComponent(type);
		foreach (Component c in obj.GetComponents<Component>())
			Fill(c, depth + 1);
		return type == typeof(GameObject) ? (object)obj : result;
	}

	static Dictionary<string, GameObject> LiveScreens()
	{
		var screens = new Dictionary<string, GameObject>();
		if (UI.instance)
			foreach (UIPanel panel in UI.instance.panels)
				if (panel)
					screens[panel.name] = panel.gameObject;
		return screens;
	}

	static bool IsGameBehaviour(Type type)
	{
		return typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly == typeof(UI).Assembly && type.Name.StartsWith("UI");
	}

	static IEnumerable<FieldInfo> SerializedFields(Type type)
	{
		for (; type != null && type.Assembly == typeof(UI).Assembly; type = type.BaseType)
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(HideInInspector), false) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
					yield return f;
	}

	static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
}
