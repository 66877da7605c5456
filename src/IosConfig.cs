/*
 * Serializable iOS settings on top of ProductConfig: keychain access group, bundle id and URL
 * scheme.
 */
using System;
using UnityEngine;

[Serializable]
public class IosConfig : ProductConfig {

    public string KEYCHAIN_ACCESS_GROUP = "(PROG) YOUR_TEAM_ID";
    public string BUNDLE_ID = "Bundle Id for the game";
    public string URLSCHEME = "URL scheme for the game on AdX";
}
