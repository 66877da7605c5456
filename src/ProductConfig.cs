using System;
using UnityEngine;

[Serializable]
public class ProductConfig {

    /// <summary>
    /// Settings of one store build of the game; AndroidConfig and IosConfig add their platform's
    /// own. Defaults only. Values serialized with the owning object replace these.
    /// </summary>
    public string appName = "Name of the game";
}
