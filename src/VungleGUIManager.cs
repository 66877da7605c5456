/*
 * Empty subclass of MonoBehaviourGUI that declares no members of its own.
 */
using UnityEngine;
using Prime31;

public class VungleGUIManager : MonoBehaviourGUI
{
}
