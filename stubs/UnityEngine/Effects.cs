// Stand-in for the Unity engine: particles, audio and animation components, which keep their state only (nothing is drawn or heard).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		int count;

		public int particleCount { get { return count; } }

		public void Play()
		{
		}

		public void Stop()
		{
		}

		public void Clear()
		{
			count = 0;
		}

		public void Emit(int emitCount)
		{
			if (emitCount > 0) count += emitCount;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		// The last clip asked for, as a sound would have played it.
		public static AudioClip lastPlayedAtPoint;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			lastPlayedAtPoint = clip;
		}
	}

	public class Animation : Behaviour
	{
		public bool Play()
		{
			return true;
		}

		public void Stop()
		{
		}
	}

	public enum KeyCode
	{
		U = 117
	}

	// No keyboard or touches reach the game here.
	public static class Input
	{
		public static bool GetKeyUp(KeyCode key)
		{
			return false;
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Android Phone"; } }
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
		internal static string deviceId = "phone-device";
		public static string deviceUniqueIdentifier { get { return deviceId; } }
	}
}

namespace UnityEngine
{
	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public static class QualitySettings
	{
		static int level = 2;

		public static string[] names
		{
			get { return new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; }
		}

		public static int GetQualityLevel()
		{
			return level;
		}

		public static void SetQualityLevel(int index)
		{
			level = Mathf.Clamp(index, 0, names.Length - 1);
		}
	}
}
