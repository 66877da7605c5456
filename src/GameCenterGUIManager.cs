/*
 * Declares a component deriving from MonoBehaviourGUI that adds no members.
 */
using UnityEngine;
using Prime31;

public class GameCenterGUIManager : MonoBehaviourGUI
{
}
