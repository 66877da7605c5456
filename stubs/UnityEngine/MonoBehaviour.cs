// Stand-in for the Unity engine: MonoBehaviour, the base of the game's scripts (invokes and coroutines).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool engineAwoken;
		internal bool engineStarted;
		internal bool engineEnableSent;

		public bool useGUILayout = true;

		public void Invoke(string methodName, float time)
		{
			Scheduler.AddInvoke(this, methodName, time, -1f);
		}

		public void CancelInvoke()
		{
			Scheduler.CancelInvoke(this, null);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Scheduler.StartCoroutine(this, routine, null);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
