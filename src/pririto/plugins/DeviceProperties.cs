using UnityEngine;

namespace pririto.plugins
{
	/// <summary>
	/// What the device tells about itself, sent to the server when the player is created.
	/// </summary>
	public static class DeviceProperties
	{
		/// <summary>
		/// Devices no longer give apps their hardware address and report this fixed one instead.
		/// </summary>
		public static string MacAddress
		{
			get { return "02:00:00:00:00:00"; }
		}

		public static string DeviceModel
		{
			get { return SystemInfo.deviceModel; }
		}

		public static string OSVersion
		{
			get { return SystemInfo.operatingSystem; }
		}

		/// <summary>
		/// The two-letter code of the system language; English when the language is not known.
		/// </summary>
		public static string LanguageCode
		{
			get
			{
				switch (Application.systemLanguage)
				{
				case SystemLanguage.French: return "fr";
				case SystemLanguage.German: return "de";
				case SystemLanguage.Italian: return "it";
				case SystemLanguage.Japanese: return "ja";
				case SystemLanguage.Portuguese: return "pt";
				case SystemLanguage.Russian: return "ru";
				case SystemLanguage.Spanish: return "es";
				default: return "en";
				}
			}
		}

		/// <summary>
		/// "android" or "ios" on devices, otherwise the engine's platform name, e.g. "osxeditor".
		/// </summary>
		public static string Platform
		{
			get
			{
				switch (Application.platform)
				{
				case RuntimePlatform.Android: return "android";
				case RuntimePlatform.IPhonePlayer: return "ios";
				default: return Application.platform.ToString().ToLowerInvariant();
				}
			}
		}

		/// <summary>
		/// The advertising id is not read here; it is sent empty, as the editor has none.
		/// </summary>
		public static string Idfa
		{
			get { return string.Empty; }
		}
	}
}
