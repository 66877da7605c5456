/*
 * Declares the two native dialog modes inside the NativeDialogModes namespace.
 */
using System;
using UnityEngine;
using String=System.String;
using SimpleJSON;

namespace NativeDialogModes
{
	public enum eModes { WEBVIEW_DIALOG_MODE,FAST_APP_SWITCH_SHARE_DIALOG}
}
