// Stand-in for the Unity engine: Time, the frame clock (advanced by the host's frames).
namespace UnityEngine
{
	public static class Time
	{
		internal static float scaledTime;
		internal static float frameDelta;
		internal static float unscaledTotal;
		internal static float unscaledDelta;
		internal static int frames;
		static float scale = 1f;

		public static float time { get { return scaledTime; } }
		public static float deltaTime { get { return frameDelta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }

		// The host's clock: it advances with each frame by the frame's unscaled length.
		public static float realtimeSinceStartup { get { return unscaledTotal; } }
		public static int frameCount { get { return frames; } }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static void Reset()
		{
			scaledTime = 0f;
			frameDelta = 0f;
			unscaledTotal = 0f;
			unscaledDelta = 0f;
			frames = 0;
			scale = 1f;
		}

		internal static void Advance(float delta)
		{
			unscaledDelta = delta;
			unscaledTotal += delta;
			frameDelta = delta * scale;
			scaledTime += frameDelta;
			frames++;
		}
	}
}
