// The example's host: registers the scenes, loads the first one, plays frames and turns text
// commands (one a line, see README) into a player's input. Results go to the given writer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Program
{
	static bool registered;
	readonly TextWriter output;
	readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
	public bool quit;

	public static int Main(string[] args)
	{
		string scene = "Startscreen";
		int? seed = null;
		bool exhibition = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seed")
				seed = int.Parse(args[++i]);
			else if (args[i] == "--exhibition")
				exhibition = true;
			else if (args[i] == "--kamera")
			{
				MainScene.kameraBewegen = true;
				MainScene.kameraFollow = i + 1 < args.Length && args[i + 1] == "follow";
				if (MainScene.kameraFollow)
					i++;
			}
			else
				scene = args[i];
		}
		Run(scene, Console.In, Console.Out, seed, exhibition);
		return 0;
	}

	// Loads scene, then runs every command of the script until its end or until the game quits.
	public static void Run(string scene, TextReader commands, TextWriter output, int? seed = null, bool exhibition = false)
	{
		Program host = Start(scene, output, seed, exhibition);
		string line;
		while (!host.quit && (line = commands.ReadLine()) != null)
			host.Execute(line);
	}

	// Loads scene and hands back a host that takes commands one by one (Execute).
	public static Program Start(string scene, TextWriter output, int? seed = null, bool exhibition = false)
	{
		if (!registered)
		{
			registered = true;
			// Registration order is the build index (Application.loadedLevel).
			EngineHost.RegisterScene("Startscreen", TitleScene.Build);
			EngineHost.RegisterScene("Main", MainScene.Build);
			EngineHost.RegisterScene("MainDevelopment1", MainScene.Build);
			EngineHost.RegisterScene("Splash", SplashScene.Build);
		}
		if (seed.HasValue)
			UnityEngine.Random.InitState(seed.Value);
		MainScene.exhibitionBuild = exhibition;
		foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
			EngineHost.SetKey(k, false);
		EngineHost.scroll = 0;
		EngineHost.quitRequested = false;
		EngineHost.mouseOver = EngineHost.pointerOver = null;
		// The mouse rests in the middle of the screen, away from the borders that scroll the camera.
		EngineHost.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		// A round still running ends first, as the game ends it before it loads a scene: its animals
		// leave the static phase events.
		GameObject running = GameObject.Find("GameChef");
		if (running != null && running.GetComponent<GameChef>().Phases != null)
			running.GetComponent<GameChef>().Phases.EndRound();
		EngineHost.LoadScene(scene);
		return new Program(output);
	}

	Program(TextWriter output)
	{
		this.output = output;
	}

	public void Execute(string line)
	{
		int hash = line.IndexOf('#');
		if (hash >= 0)
			line = line.Substring(0, hash);
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		string arg = w.Length > 1 ? w[1] : null;
		try
		{
			switch (w[0])
			{
				case "frames": Frames(int.Parse(arg)); break;
				case "seconds": Frames((int)Math.Round(Num(arg) * 30)); break;
				case "key": Hold(ParseKey(arg), w.Length > 2 ? int.Parse(w[2]) : 1); break;
				case "mouse": EngineHost.mousePosition = new Vector3(Num(arg), Num(w[2]), 0); break;
				case "scroll": EngineHost.scroll = Num(arg); break;
				case "hover": EngineHost.mouseOver = arg == null ? null : Need(arg); break;
				case "click":
					EngineHost.mouseOver = Need(arg);
					Hold(KeyCode.Mouse0, 1);
					break;
				case "button": ClickButton(arg); break;
				case "task": ClickTask((AnimalTasks)Enum.Parse(typeof(AnimalTasks), arg, true), w[2]); break;
				case "pointer": EngineHost.pointerOver = arg == null ? null : Need(arg); break;
				case "load": EngineHost.LoadScene(arg); break;
				case "print": Print(arg); break;
				case "screen": PrintScreen(); break;
				case "list": ListType(arg); break;
				default: output.WriteLine("unknown command: " + line.Trim()); break;
			}
		}
		catch (CommandException e)
		{
			output.WriteLine(e.Message);
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			output.WriteLine("bad command: " + line.Trim() + " (" + e.Message + ")");
		}
		CheckQuit();
	}

	class CommandException : Exception
	{
		public CommandException(string message) : base(message) { }
	}

	static float Num(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static KeyCode ParseKey(string name)
	{
		switch (name.ToLowerInvariant())
		{
			case "up": return KeyCode.UpArrow;
			case "down": return KeyCode.DownArrow;
			case "left": return KeyCode.LeftArrow;
			case "right": return KeyCode.RightArrow;
		}
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	void Hold(KeyCode key, int frames)
	{
		held[key] = frames;
		EngineHost.SetKey(key, true);
	}

	void Frames(int n)
	{
		for (int i = 0; i < n && !quit; i++)
		{
			EngineHost.Frame(1f / 30f);
			foreach (KeyCode k in new List<KeyCode>(held.Keys))
			{
				if (--held[k] > 0)
					continue;
				held.Remove(k);
				EngineHost.SetKey(k, false);
			}
			CheckQuit();
		}
	}

	void CheckQuit()
	{
		if (EngineHost.quitRequested && !quit)
		{
			quit = true;
			output.WriteLine("quit");
		}
	}

	// Every object of the loaded scene, active or not, in creation order (prefabs are not in it).
	public static List<GameObject> SceneObjects()
	{
		FieldInfo f = typeof(GameObject).Assembly.GetType("UnityEngine.Engine").GetField("objects", BindingFlags.Static | BindingFlags.NonPublic);
		List<GameObject> all = new List<GameObject>();
		foreach (GameObject go in (IEnumerable<GameObject>)f.GetValue(null))
			if (go != null)
				all.Add(go);
		return all;
	}

	// The object named name (an active one first), or for @Name the animal of that name.
	public static GameObject Find(string name)
	{
		if (name.StartsWith("@"))
		{
			foreach (Animal a in UnityEngine.Object.FindObjectsOfType<Animal>())
				if (a.myName == name.Substring(1))
					return a.gameObject;
			return null;
		}
		GameObject found = GameObject.Find(name);
		if (found != null)
			return found;
		foreach (GameObject go in SceneObjects())
			if (go.name == name)
				return go;
		return null;
	}

	static GameObject Need(string name)
	{
		GameObject go = Find(name);
		if (go == null)
			throw new CommandException(name + ": not found");
		return go;
	}

	static void Press(Button b, string name)
	{
		if (!b.interactable)
			throw new CommandException(name + ": not interactable");
		// Like the engine's UI, a script exception in a handler is logged and play goes on.
		try
		{
			b.onClick.Invoke();
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("Exception: " + e);
		}
	}

	void ClickButton(string name)
	{
		GameObject go = Need(name);
		Button b = go.GetComponent<Button>();
		if (!go.activeInHierarchy || b == null)
			throw new CommandException(name + ": no active button");
		Press(b, name);
	}

	static ButtonTask Shown(AnimalTasks task, string field, bool more)
	{
		foreach (ButtonTask b in UnityEngine.Object.FindObjectsOfType<ButtonTask>())
		{
			if (b.myField == null || b.myField.name != field || b.GetComponent<Button>() == null)
				continue;
			bool isMore = b.name.StartsWith("Button_Task_More") && !b.isTaskSelection;
			if (more ? isMore : !isMore && b.myTask == task)
				return b;
		}
		return null;
	}

	// A task shown on its own is clicked; one of several is reached through the field's More button.
	void ClickTask(AnimalTasks task, string field)
	{
		ButtonTask b = Shown(task, field, false);
		if (b == null)
		{
			ButtonTask more = Shown(task, field, true);
			if (more != null)
			{
				Press(more.GetComponent<Button>(), more.name);
				b = Shown(task, field, false);
			}
		}
		if (b == null)
			throw new CommandException("task " + task + " " + field + ": not shown");
		Press(b.GetComponent<Button>(), b.name);
	}

	static string TextOf(GameObject go)
	{
		Text t = go.GetComponent<Text>();
		if (t != null)
			return t.text;
		TextMesh m = go.GetComponent<TextMesh>();
		return m != null ? m.text : null;
	}

	static string Quote(string s)
	{
		return "\"" + (s ?? "").Replace("\n", "\\n") + "\"";
	}

	void Print(string name)
	{
		GameObject go = Need(name);
		string text = TextOf(go);
		output.WriteLine(name + ": " + (go.activeInHierarchy ? "active" : "inactive") + (text != null ? " " + Quote(text) : ""));
	}

	void PrintScreen()
	{
		foreach (GameObject go in SceneObjects())
		{
			string text = go.activeInHierarchy ? TextOf(go) : null;
			if (text != null)
				output.WriteLine(go.name + ": " + Quote(text));
		}
	}

	void ListType(string typeName)
	{
		Type type = null;
		foreach (Assembly a in new Assembly[] { typeof(GameObject).Assembly, typeof(GameChef).Assembly })
			foreach (Type t in a.GetTypes())
				if ((t.Name == typeName || t.FullName == typeName) && typeof(Component).IsAssignableFrom(t))
					type = t;
		if (type == null)
			throw new CommandException(typeName + ": no such component type");
		foreach (GameObject go in SceneObjects())
		{
			if (!go.activeInHierarchy || go.GetComponent(type) == null)
				continue;
			Vector3 p = go.transform.position;
			Transform parent = go.transform.parent;
			output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} ({2:0.##}, {3:0.##}, {4:0.##})",
				go.name, parent != null ? parent.name : "-", p.x, p.y, p.z));
		}
	}
}
