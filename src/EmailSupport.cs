/*
 * Builds a mailto URL with an escaped subject, an escaped body and appended device, version and
 * support details, then hands it to the system mail handler.
 */
using System;
using UnityEngine;
using pririto.plugins;
using pririto.storage;
using pririto;

public class EmailSupport 
{
	public EmailSupport ()
	{
	}

	public static void OpenEmail(string subjectDetail, string body)
	{
		// On this device model the method returns without opening any mail.
		if(SystemInfo.deviceModel == "Amazon Kindle Fire")
		{
            return;
		}
        string subject = WWW.EscapeURL("[" + App.Config.Free_Android.appName + "] " + subjectDetail);
        string escapedBody = WWW.EscapeURL(body);

        // Three escaped CRLF pairs, used as blank lines before and after the device details.
        string line = "%0D%0A%0D%0A%0D%0A";
        string line1 = WWW.EscapeURL("===DO NOT DELETE THIS INFORMATION===\nDevice ID: " + DeviceIdPlugin.GetDeviceId());
        string line2 = WWW.EscapeURL(" Platform: " + SystemInfo.operatingSystem + " Model: " + SystemInfo.deviceModel);
        string line3 = WWW.EscapeURL("\n Version:" + DeviceIdPlugin.GetClientVersion());
        string line4 = WWW.EscapeURL("\nSupport ID: " + App.DataHandler.getPlayer().support);
        string emailURL = "mailto:" + App.Config.GetSupportEmail((int)App.Storage.Player.TotalPurchase) + "?subject=" + subject + "&body=" + escapedBody + line + line1 + line2 + line3 + line4 + line;
        // EscapeURL encodes spaces as plus signs, which a mailto body does not read as spaces, so
        // they are rewritten as %20.
        emailURL = emailURL.Replace("+","%20");
        Debug.Log("emailURL: " + emailURL);
        Application.OpenURL(emailURL);        
    }
}
