// Stand-in for the Unity engine: Time, the frame clock (advanced by the host's frames).
namespace UnityEngine
{
	public static class Time
	{
		internal static float scaledTime;
		internal static float frameDelta;
		internal static float unscaledDelta;
		internal static int frames;

		public static float time { get { return scaledTime; } }
		public static float deltaTime { get { return frameDelta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }

		public static int frameCount { get { return frames; } }

		internal static void Reset()
		{
			scaledTime = 0f;
			frameDelta = 0f;
			unscaledDelta = 0f;
			frames = 0;
		}

		internal static void Advance(float delta)
		{
			unscaledDelta = delta;
			// No time scale here: deltaTime always equals unscaledDeltaTime, unlike Unity's
			// Time.timeScale.
			frameDelta = delta;
			scaledTime += frameDelta;
			frames++;
		}
	}
}
