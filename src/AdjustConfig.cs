using System;
using UnityEngine;

/// <summary>
/// Inspector-held Adjust settings, reached through App.AdjustConfig. Nothing reads a setting
/// from it yet, so it holds none.
/// </summary>
[Serializable]
public class AdjustConfig {
}
