// Stand-in for the Unity engine: the host's part (frames, pause, levels, taps, loading a component as a scene would).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class EngineHost
	{
		// Destroys every object and clears all engine state; the data folder (PlayerPrefs, persistentDataPath) becomes the given one.
		public static void Reset(string persistentDataPath)
		{
			Runtime.Reset();
			Scheduler.Reset();
			Time.Reset();
			Screen.Reset();
			Application.quitRequested = false;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Application.systemLanguage = SystemLanguage.English;
			Application.persistentDataPath = persistentDataPath;
			AudioListener.volume = 1f;
			AudioSource.lastPlayedAtPoint = null;
			GUI.skin = null;
			GUI.color = Color.white;
			GUILayout.clicked = null;
			SystemInfo.deviceId = "phone-device";
			InstalledPackages.Clear();
			if (!string.IsNullOrEmpty(persistentDataPath)) Directory.CreateDirectory(persistentDataPath);
			PlayerPrefs.Reset();
			resumeNextFrame = false;
			closeView = null;
		}

		static bool resumeNextFrame;

		// The Android packages installed on the phone (empty on a new phone); the installed-apps check answers from it.
		public static readonly List<string> InstalledPackages = new List<string>();

		static Action closeView;

		// A full-screen view of another party (an ad) covers the game: the app pauses now and resumes on the next frame,
		// when the player closes it (then `closed` runs).
		internal static void CoverWithFullScreenView(Action closed = null)
		{
			Pause();
			resumeNextFrame = true;
			closeView = closed;
		}

		// One frame: Start of the scripts that have not started, Update, invokes and coroutines due, LateUpdate, OnGUI,
		// end-of-frame coroutines, destroys due, then a level load asked for during the frame.
		public static void Step(float deltaTime = 1f / 30f)
		{
			if (resumeNextFrame)
			{
				resumeNextFrame = false;
				Resume();
				Action closed = closeView;
				closeView = null;
				if (closed != null) closed();
			}
			Runtime.inFrame = true;
			try
			{
				Time.Advance(deltaTime);
				foreach (MonoBehaviour b in Runtime.ActiveBehaviours())
				{
					if (b.engineStarted || !b.engineAwoken || !b.engineEnabled || b.engineDestroyed || !b.gameObject.activeInHierarchy) continue;
					b.engineStarted = true;
					Messages.CallEngine(b, "Start");
				}
				RunMessage("Update");
				Scheduler.RunDueInvokes();
				Scheduler.RunCoroutines(false);
				RunMessage("LateUpdate");
				RunMessage("OnGUI");
				Scheduler.RunCoroutines(true);
				Runtime.RunDueDestroys();
			}
			finally
			{
				Runtime.inFrame = false;
			}
			Runtime.RunPendingLevel();
		}

		static void RunMessage(string name)
		{
			foreach (MonoBehaviour b in Runtime.ActiveBehaviours())
				if (b.engineStarted && b.engineEnabled && !b.engineDestroyed && b.gameObject.activeInHierarchy) Messages.CallEngine(b, name);
		}

		// Frames of 1/30 s until that much time has passed.
		public static void Run(float seconds)
		{
			float passed = 0f;
			const float frame = 1f / 30f;
			while (passed + frame / 2f < seconds)
			{
				Step(frame);
				passed += frame;
			}
		}

		// Frames until done() or the real-time timeout; while a coroutine waits on a WWW it sleeps a little between frames.
		public static bool RunUntil(Func<bool> done, float timeoutSeconds = 10f)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done())
			{
				if (watch.Elapsed.TotalSeconds > timeoutSeconds) return done();
				Step();
				if (WWW.AnyPending || Scheduler.AnyWaitingOnWWW()) Thread.Sleep(5);
			}
			return true;
		}

		public static void Pause()
		{
			SendToAll("OnApplicationPause", true);
		}

		public static void Resume()
		{
			SendToAll("OnApplicationPause", false);
		}

		static void SendToAll(string name, object arg)
		{
			foreach (MonoBehaviour b in Runtime.ActiveBehaviours())
				if (!b.engineDestroyed && b.gameObject.activeInHierarchy) Messages.CallEngine(b, name, arg);
		}

		// As Application.LoadLevel, right away.
		public static void LoadLevel(string name)
		{
			Runtime.LoadLevel(name, Runtime.LevelIndexOf(name));
		}

		// A touch on the object as NGUI sends it: OnPress(true), OnPress(false), OnClick (to active objects only).
		public static void Tap(GameObject go)
		{
			if (go == null || !go.activeInHierarchy) return;
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			if (go == null || !go.activeInHierarchy) return;
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			if (go == null || !go.activeInHierarchy) return;
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		// A click on the immediate-mode (OnGUI) button with that text, during one frame.
		public static void Click(string buttonText)
		{
			GUILayout.clicked = buttonText;
			try
			{
				Step();
			}
			finally
			{
				GUILayout.clicked = null;
			}
		}

		// The device the game runs on, by its unique id (SystemInfo.deviceUniqueIdentifier); Reset gives the phone's.
		public static void SetDevice(string deviceUniqueIdentifier)
		{
			SystemInfo.deviceId = deviceUniqueIdentifier;
		}

		public static T Load<T>(Action<T> inspector = null) where T : Component
		{
			return (T)Load(typeof(T), inspector == null ? null : (Action<Component>)(c => inspector((T)c)));
		}

		// Loads a component as a scene would: its object, the component, an empty array or list for each null serialized one
		// and a blank placeholder object for each null serialized reference, the values the inspector would hold (set by
		// `inspector`; a placeholder that it replaces is dropped), then Awake/OnEnable of the placeholders and the component;
		// Start runs on the next Step.
		public static Component Load(Type t, Action<Component> inspector = null)
		{
			GameObject go = new GameObject(t.Name);
			Component c = Runtime.AddComponent(go, t, false);
			if (c == null) return null;
			List<KeyValuePair<Func<bool>, GameObject>> placeholders = new List<KeyValuePair<Func<bool>, GameObject>>();
			foreach (Component part in go.engineComponents.ToArray())
				if (!(part is Transform)) FillReferences(part, placeholders);
			if (inspector != null) inspector(c);
			foreach (KeyValuePair<Func<bool>, GameObject> placeholder in placeholders)
			{
				if (!placeholder.Key()) Runtime.DestroyNow(placeholder.Value);
				else if (placeholder.Value.activeInHierarchy)
					foreach (Component part in placeholder.Value.engineComponents.ToArray()) Runtime.WakeComponent(part);
			}
			foreach (Component part in go.engineComponents.ToArray())
				if (!part.engineDestroyed && go.activeInHierarchy) Runtime.WakeComponent(part);
			return c;
		}

		static bool IsReference(Type t)
		{
			return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
		}

		static void FillReferences(Component c, List<KeyValuePair<Func<bool>, GameObject>> placeholders)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					Type ft = f.FieldType;
					if (f.GetValue(c) == null && (ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
						f.SetValue(c, Activator.CreateInstance(ft, 0));
					if (IsReference(ft))
					{
						if ((Object)f.GetValue(c) != null) continue;
						Object p = Placeholder(c, f.Name, ft);
						f.SetValue(c, p);
						if (p != null) placeholders.Add(new KeyValuePair<Func<bool>, GameObject>(() => (Object)f.GetValue(c) == p, ObjectOf(p)));
					}
					else if (ft.IsArray && IsReference(ft.GetElementType()))
					{
						Array a = (Array)f.GetValue(c);
						if (a == null) continue;
						for (int i = 0; i < a.Length; i++)
						{
							if ((Object)a.GetValue(i) != null) continue;
							Object p = Placeholder(c, f.Name, ft.GetElementType());
							a.SetValue(p, i);
							int slot = i;
							if (p != null) placeholders.Add(new KeyValuePair<Func<bool>, GameObject>(() => f.GetValue(c) == a && (Object)a.GetValue(slot) == p, ObjectOf(p)));
						}
					}
				}
		}

		static GameObject ObjectOf(Object o)
		{
			return o as GameObject ?? ((Component)o).gameObject;
		}

		static Object Placeholder(Component owner, string fieldName, Type type)
		{
			bool transformFits = type.IsAssignableFrom(typeof(Transform));
			if (type != typeof(GameObject) && !transformFits && type.IsAbstract) return null;
			GameObject go = new GameObject(fieldName);
			go.transform.SetParent(owner.transform, false);
			if (type == typeof(GameObject)) return go;
			if (transformFits) return go.transform;
			return Runtime.AddComponent(go, type, false);
		}
	}
}
