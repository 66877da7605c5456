// Support email and help (OpenEmailButton, EmailSupport, ButtonOpenHelpShift).
using System;
using System.IO;
using UnityEngine;

public class SupportTests
{
	/// <summary>
	/// Taps the button with the console redirected to a buffer, and returns the trimmed text after
	/// the first "Application.OpenURL: " prefix, or null if no URL was opened; the finally block
	/// puts the console back even if the tap throws.
	/// </summary>
	static string Tapped(GameObject button)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { EngineHost.Tap(button); }
		finally { Console.SetOut(console); }
		foreach (string line in log.ToString().Split('\n'))
			if (line.StartsWith("Application.OpenURL: ")) return line.Substring("Application.OpenURL: ".Length).Trim();
		return null;
	}

	[Fact]
	public void MailLinkCarriesTheSupportAddressForTheSpendAndTheDeviceDetails()
	{
		Launch.Start();
		OpenEmailButton button = Launch.Open<OpenEmailButton>();
		string mail = Tapped(button.gameObject);
		Assert.StartsWith("mailto:vpha@games.example?subject=%5bVideo%20Poker%5d%20Leave%20Feedback&body=", mail, StringComparison.OrdinalIgnoreCase);
		// Unescaping the whole link lets the device, version and support-ID lines of the body be
		// matched as plain text.
		string body = Uri.UnescapeDataString(mail);
		Assert.Contains("Device ID: " + SystemInfo.deviceUniqueIdentifier, body);
		Assert.Contains("Model: " + SystemInfo.deviceModel, body);
		Assert.Contains("Version:1.0", body);
		Assert.Contains("Support ID: " + Launch.Player.support, body);

		// From 90 spent, the VIP address of the knobs.
		Launch.Player.TotalPurchase = 90;
		Assert.StartsWith("mailto:vip@games.example?", Tapped(button.gameObject));

		// Help opens the support screen.
		EngineHost.Tap(Launch.Open<ButtonOpenHelpShift>().gameObject);
		Assert.Equal(1, HelpshiftPlugin.Instance.ShownCount);
	}
}
