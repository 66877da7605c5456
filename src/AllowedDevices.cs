using System.Collections.Generic;
using pririto;

/// <summary>
/// Tells the company's test devices, which get the debug panels, from players' devices.
/// </summary>
public static class AllowedDevices
{
	// Device ids (DeviceIdPlugin.GetDeviceId) of the company's test devices.
	private static readonly List<string> CompanyDeviceIds = new List<string>() {
		"<DEBUG_DEVICE_ID_1>",
		"<DEBUG_DEVICE_ID_2>",
		"<DEBUG_DEVICE_ID_3>"
	};

	/// <summary>
	/// The listed id this device matched; empty on any other device.
	/// </summary>
	public static string AllowedId
	{
		get { return CompanyDevice() ? DeviceIdPlugin.GetDeviceId() : string.Empty; }
	}

	public static bool CompanyDevice()
	{
		return CompanyDeviceIds.Contains(DeviceIdPlugin.GetDeviceId());
	}
}
