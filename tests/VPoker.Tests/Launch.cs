// Starts the game for a test as the example starts it: a fresh engine, data folder and first-launch statics, then the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using pririto.storage;

// Tests share the engine's statics, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Launch
{
	// A local port where nothing listens: a request is refused at once.
	public const string NoServer = "http://127.0.0.1:9";

	static readonly List<KeyValuePair<FieldInfo, object>> firstLaunch = Snapshot();
	static string server;

	// The stand-in game server, started once in this process on a free port.
	public static string Server
	{
		get
		{
			if (server == null) server = NewServer();
			return server;
		}
	}

	// One more stand-in game server in this process on a free port, reading its data files from `data` when given.
	public static string NewServer(string data = null)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string[] args = data == null ? new[] { port.ToString() } : new[] { port.ToString(), data };
		new Thread(() => GameServer.Program.Main(args)) { IsBackground = true }.Start();
		Thread.Sleep(300);
		return "http://127.0.0.1:" + port;
	}

	// The app as on a new device (or on the same device again when `folder` is given), with the scene's other objects
	// that `scene` adds, then its first frame.
	public static VPokerApp Start(VPokerApp.GameNames game = VPokerApp.GameNames.VideoPoker, string serverUrl = NoServer, string folder = null, System.Action scene = null)
	{
		foreach (KeyValuePair<FieldInfo, object> field in firstLaunch)
			field.Key.SetValue(null, Fresh(field.Value));
		EngineHost.Reset(folder ?? Path.Combine(Path.GetTempPath(), "vpoker-tests", Guid.NewGuid().ToString("N")));
		VPokerApp app = Scene.Load(game, serverUrl);
		if (scene != null) scene();
		EngineHost.Step();
		return app;
	}

	public static T Open<T>() where T : Component
	{
		T screen = EngineHost.Load<T>();
		EngineHost.Step();
		return screen;
	}

	// What the game writes to the log while `action` runs.
	public static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	public static PlayerData Player
	{
		get { return App.DataHandler.getPlayer(); }
	}

	// The statics of the game and of the stand-ins around it (not the engine's: EngineHost.Reset clears those), as a
	// new process has them.
	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		List<KeyValuePair<FieldInfo, object>> fields = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type type in typeof(App).Assembly.GetTypes().Concat(typeof(EngineHost).Assembly.GetTypes()))
		{
			if (type.Namespace == "UnityEngine" || type.ContainsGenericParameters) continue;
			RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					fields.Add(new KeyValuePair<FieldInfo, object>(f, Fresh(f.GetValue(null))));
		}
		return fields;
	}

	// A copy of a collection, so that what one test adds is not seen by the next.
	static object Fresh(object value)
	{
		if (value is Array array) return array.Clone();
		if (value is ICollection && !(value is string)) return Activator.CreateInstance(value.GetType(), value);
		return value;
	}
}
