// Stand-in for the Unity engine: Application, running as the game's Android player on a phone.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXWebPlayer = 3,
		WindowsWebPlayer = 5,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum SystemLanguage
	{
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Japanese = 22,
		Portuguese = 28,
		Russian = 30,
		Spanish = 34,
	}

	public static class Application
	{
		static string dataFolder;

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		// The data folder: set by the host (EngineHost.Reset); a temporary folder until then.
		public static string persistentDataPath
		{
			get
			{
				if (dataFolder == null) dataFolder = Path.Combine(Path.GetTempPath(), "vpoker-data");
				return dataFolder;
			}
			set { dataFolder = value; }
		}

		// The app's data folder: the output folder.
		public static string dataPath
		{
			get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); }
		}

		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static SystemLanguage systemLanguage = SystemLanguage.English;

		public static string loadedLevelName
		{
			get { return Runtime.levelName; }
		}

		public static bool quitRequested;

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		// Records the request and sends OnApplicationQuit, as a player does when it quits.
		public static void Quit()
		{
			quitRequested = true;
			Debug.Log("Application.Quit");
			foreach (MonoBehaviour b in Runtime.ActiveBehaviours())
				if (!b.engineDestroyed && b.gameObject.activeInHierarchy) Messages.CallEngine(b, "OnApplicationQuit");
		}

		public static void LoadLevel(string name)
		{
			Runtime.LoadLevel(name, Runtime.LevelIndexOf(name));
		}
	}
}
