// Stand-in for the Unity engine: Screen, a fixed-size portrait screen (settable by the host).
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Portrait = 1,
		AutoRotation = 5
	}

	public static class Screen
	{
		/// <summary>
		/// Settable, fixed defaults; Unity's width and height are read-only, taken from the device.
		/// </summary>
		public static int width = 640;
		public static int height = 960;
		public static float dpi = 326f;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;

		internal static void Reset()
		{
			width = 640;
			height = 960;
			dpi = 326f;
			orientation = ScreenOrientation.Portrait;
			autorotateToPortrait = true;
			autorotateToPortraitUpsideDown = true;
			autorotateToLandscapeLeft = true;
			autorotateToLandscapeRight = true;
		}
	}
}
