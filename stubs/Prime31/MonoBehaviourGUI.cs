// Stand-in for Prime31's plugin demo base class MonoBehaviourGUI: the GUI managers derive from it and call none of its members.
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}
