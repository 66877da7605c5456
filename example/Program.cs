// The start: plays the engine's part for the game (frames, taps, pause, levels) and reads a player's commands from stdin.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// The first argument must name a GameNames value exactly; any other name makes Enum.Parse
		// throw before anything loads.
		VPokerApp.GameNames game = args.Length > 0 ? (VPokerApp.GameNames)Enum.Parse(typeof(VPokerApp.GameNames), args[0]) : VPokerApp.GameNames.VideoPoker;
		string server = args.Length > 1 ? args[1] : "http://127.0.0.1:8765";
		// By default each game keeps its own data folder in the temp directory, e.g.
		// vpoker-VideoPoker.
		string data = args.Length > 2 ? args[2] : Path.Combine(Path.GetTempPath(), "vpoker-" + game);
		EngineHost.Reset(data);
		Scene.Load(game, server);
		// One second of frames, so that Start runs before the first command is read.
		Wait(1f);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Splits into at most two parts, so "show Main Panel" gives the command "show" and the
			// argument "Main Panel".
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			Console.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "open": Open(arg); break;
				// Each action is followed by a frame, so its effects show before the next command.
				case "tap": EngineHost.Tap(Find(arg)); EngineHost.Step(); break;
				case "show": Show(Find(arg), ""); break;
				// Invariant culture, so "0.5" parses the same whatever the machine's locale.
				case "wait": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
				case "pause": EngineHost.Pause(); EngineHost.Step(); break;
				case "resume": EngineHost.Resume(); EngineHost.Step(); break;
				case "level": EngineHost.LoadLevel(arg); EngineHost.Step(); break;
				case "install": EngineHost.InstalledPackages.Add(arg); break;
				case "quit": return 0;
				case "": break;
				default: Console.WriteLine("commands: open Type, tap Name, show Name, wait N, pause, resume, level Name, install Package, quit"); break;
			}
		}
		return 0;
	}

	// Frames at 30 a second of real time, as a device runs them (the server's answers take real time).
	static void Wait(float seconds)
	{
		// E.g. wait 0.5 runs frames 0 to 14: 15 frames, about half a second.
		for (int frame = 0; frame < seconds * 30; frame++)
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep(33);
		}
	}

	static void Open(string typeName)
	{
		// The name must be the full type name inside the game's assembly.
		Type type = typeof(App).Assembly.GetType(typeName);
		if (type == null) { Console.WriteLine("no type " + typeName); return; }
		EngineHost.Load(type);
		EngineHost.Step();
	}

	// By name among the live objects, inactive ones too.
	static GameObject Find(string name)
	{
		// With several objects of one name, the first one found is used.
		GameObject go = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().FirstOrDefault(g => g.name == name);
		if (go == null) Console.WriteLine("no object " + name);
		return go;
	}

	static void Show(GameObject go, string indent)
	{
		if (go == null) return;
		string widgets = "";
		foreach (UILabel label in go.GetComponents<UILabel>()) widgets += " text=\"" + label.text + "\"";
		foreach (UISprite sprite in go.GetComponents<UISprite>()) widgets += " sprite=" + sprite.spriteName;
		Console.WriteLine(indent + go.name + (go.activeSelf ? "" : " (inactive)") + widgets);
		// Each level of children is indented two more spaces.
		for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "  ");
	}
}
