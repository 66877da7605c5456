using UnityEngine;

namespace pririto {
	/// <summary>
	/// Identifies this install: the device's own id, and the version of the running client.
	/// </summary>
	public static class DeviceIdPlugin
	{
		/// <summary>
		/// Stands for a device that gives no usable id; the game does not talk to the server with it.
		/// </summary>
		public const string UNIDENTIFIABLE_ANDROID_DEVICE = "unidentifiable_android_device";

		private const string CLIENT_VERSION = "1.0";

		/// <summary>
		/// The id the engine reads from the device, the same on every launch.
		/// </summary>
		public static string GetDeviceId()
		{
			string deviceId = SystemInfo.deviceUniqueIdentifier;
			if (string.IsNullOrEmpty(deviceId)) {
				return UNIDENTIFIABLE_ANDROID_DEVICE;
			}
			return deviceId;
		}

		public static string GetClientVersion()
		{
			return CLIENT_VERSION;
		}
	}
}
