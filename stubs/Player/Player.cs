// The start's part of the Unity player: where the folders are, the stand-in servers and settings,
// the first scene, and the typed commands (wait, click, send, input, dump, quit).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using StandIn;
using StandIn.Server;
using UnityEngine;

public static class Player
{
	public static string Root { get; private set; }

	public static Servers Servers { get; private set; }

	// Starts the stand-in servers (or joins another Player's, a second player), points the stand-in settings at them
	// and loads the first scene (or the one named).
	public static void Boot(string persistentDataPath, string scene = null, string join = null)
	{
		Root = FindRoot();
		Host.Reset();
		Servers = join == null ? new Servers() : null;
		if (Servers != null)
		{
			Servers.Start(Path.Combine(Root, "Resources", "Data"));
			Console.WriteLine("Stand-in servers at " + Servers.WebUrl);
		}
		Web.Host = join ?? Servers.WebUrl;
		Activity.DataFolder = Path.Combine(Root, "Resources", "Data");
		Activity.PurchasePays = false;
		Activity.Paid = (server, user, product) => Servers.Game.Charge(user, product);
		Host.ResourcesFolder = Path.Combine(Root, "Resources");
		Application.persistentDataPath = persistentDataPath ?? Path.Combine(Root, ".player", "persistent");
		Application.temporaryCachePath = Path.Combine(Application.persistentDataPath, "cache");
		ResetSingletons(System.Reflection.Assembly.Load("Assembly-CSharp"));
		Scenes.Register();
		if (scene == null)
			Application.LoadLevel(SceneIndex.Logo);
		else
			Application.LoadLevel(scene);
	}

	// A start is a new process: the game's plain (not component) singletons begin anew.
	static void ResetSingletons(Assembly game)
	{
		foreach (Type type in game.GetTypes())
		{
			FieldInfo instance = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static);
			if (instance == null || instance.FieldType != type || !instance.IsInitOnly || typeof(UnityEngine.Object).IsAssignableFrom(type))
				continue;
			object existing = instance.GetValue(null);
			object fresh = Activator.CreateInstance(type, true);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				field.SetValue(existing, field.GetValue(fresh));
		}
	}

	public static void Stop()
	{
		Host.Reset();
		if (Servers != null)
			Servers.Stop();
	}

	// Runs one typed command and returns what it prints.
	public static string Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return "";
		}
		// A PATH may hold spaces ("UI Root"): it is the longest run of words that names an object.
		int count = 1;
		for (int k = words.Length - 1; k > 1; k--)
		{
			if (GameObject.Find(string.Join(" ", words, 1, k)) != null)
			{
				count = k;
				break;
			}
		}
		string arg = words.Length > 1 ? string.Join(" ", words, 1, count) : null;
		string rest = words.Length > 1 + count ? string.Join(" ", words, 1 + count, words.Length - 1 - count) : null;
		switch (words[0])
		{
		case "wait":
			Host.Run(float.Parse(arg, CultureInfo.InvariantCulture), true);
			return "";
		case "click":
			// A click here goes straight to the object at the path by SendMessage("OnClick"), with
			// no raycast, so it reaches that object even when something else covers it. A real
			// click in Unity goes through the EventSystem to the topmost raycast target. A uGUI
			// Button here gets its OnPointerClick only if it also has a method named OnClick,
			// whereas a real click in Unity calls OnPointerClick directly.
			return Target(arg, go => go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver));
		case "send":
			string[] call = (rest ?? "").Split(new[] { ' ' }, 2);
			return Target(arg, go =>
			{
				if (call.Length > 1)
					go.SendMessage(call[0], Argument(go, call[0], call[1]), SendMessageOptions.DontRequireReceiver);
				else
					go.SendMessage(call[0], SendMessageOptions.DontRequireReceiver);
			});
		case "input":
			return Target(arg, go =>
			{
				UnityEngine.UI.InputField field = Array.Find(go.GetComponentsInChildren<UnityEngine.UI.InputField>(true), f => f.gameObject == go);
				if (field != null)
					field.text = rest ?? "";
				else
					go.GetComponent<UIInput>().value = rest ?? "";
			});
		case "dump":
			StringBuilder screen = new StringBuilder();
			if (arg == null)
			{
				foreach (GameObject root in Host.Roots)
					Dump(root.transform, 0, screen);
			}
			else
			{
				GameObject go = Find(arg);
				if (go == null)
					return "no object at " + arg + "\n";
				Dump(go.transform, 0, screen);
			}
			return screen.ToString();
		case "quit":
			Application.Quit();
			return "";
		}
		return "unknown command: " + words[0] + "\n";
	}

	static string Target(string path, Action<GameObject> action)
	{
		GameObject go = path == null ? null : Find(path);
		if (go == null)
			return "no object at " + path + "\n";
		action(go);
		return "";
	}

	// GameObject.Find, where a segment "Name#N" after the first picks the Nth active child of that name.
	static GameObject Find(string path)
	{
		string[] segments = path.Split('/');
		int first = Array.FindIndex(segments, s => s.Contains('#'));
		if (first < 1)
			return GameObject.Find(path);
		GameObject go = GameObject.Find(string.Join("/", segments, 0, first));
		for (int i = first; i < segments.Length && go != null; i++)
		{
			string[] pick = segments[i].Split('#');
			int n = pick.Length > 1 ? int.Parse(pick[1], CultureInfo.InvariantCulture) : 1;
			Transform parent = go.transform;
			go = null;
			for (int c = 0; c < parent.childCount && n > 0; c++)
			{
				Transform child = parent.GetChild(c);
				if (child.name == pick[0] && child.gameObject.activeInHierarchy && --n == 0)
					go = child.gameObject;
			}
		}
		return go;
	}

	// The inspector's typed argument: an object by its path, a number or an enum name, else the text.
	static object Argument(GameObject go, string method, string text)
	{
		foreach (MonoBehaviour c in Array.FindAll(go.GetComponentsInChildren<MonoBehaviour>(true), b => b.gameObject == go))
		{
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1);
			if (m == null)
				continue;
			Type type = m.GetParameters()[0].ParameterType;
			if (type == typeof(GameObject))
				return Find(text);
			if (typeof(Component).IsAssignableFrom(type))
				return Find(text).GetComponent(type);
			if (type.IsEnum)
				return Enum.Parse(type, text);
			if (type.IsPrimitive)
				return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			break;
		}
		return text;
	}

	static void Dump(Transform t, int depth, StringBuilder screen)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		screen.Append(' ', depth * 2).Append(t.name);
		UILabel label = Array.Find(t.GetComponentsInChildren<UILabel>(true), l => l.transform == t);
		UnityEngine.UI.Text text = Array.Find(t.GetComponentsInChildren<UnityEngine.UI.Text>(true), l => l.transform == t);
		if (label != null || text != null)
			screen.Append(" \"").Append(label != null ? label.text : text.text).Append('"');
		screen.Append('\n');
		for (int i = 0; i < t.childCount; i++)
			Dump(t.GetChild(i), depth + 1, screen);
	}

	static string FindRoot()
	{
		for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
		{
			if (File.Exists(Path.Combine(dir.FullName, "Game.sln")))
				return dir.FullName;
		}
		return Directory.GetCurrentDirectory();
	}
}
