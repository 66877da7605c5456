// Stand-in for the Unity engine: Invoke/InvokeRepeating and coroutines, run on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Scheduler
	{
		sealed class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public float repeat;
			public bool cancelled;
		}

		sealed class NextFrame
		{
		}

		static readonly object nextFrame = new NextFrame();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal static void Reset()
		{
			invokes.Clear();
			coroutines.Clear();
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
		{
			if (!Messages.HasMethod(target, method))
			{
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			invokes.Add(new Invocation { target = target, method = method, due = Time.time + Math.Max(0f, delay), repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			foreach (Invocation i in invokes)
				if (i.target == target && (method == null || i.method == method)) i.cancelled = true;
			invokes.RemoveAll(i => i.cancelled);
		}

		internal static void Forget(MonoBehaviour target)
		{
			CancelInvoke(target, null);
			StopCoroutines(target, null, null);
		}

		internal static void RunDueInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.cancelled || i.due > Time.time) continue;
				if (i.target.engineDestroyed)
				{
					i.cancelled = true;
					continue;
				}
				if (i.repeat >= 0f) i.due = Math.Max(i.due + i.repeat, i.repeat > 0f ? i.due : Time.time + 1e-6f);
				else i.cancelled = true;
				Messages.Call(i.target, i.method, Messages.NoArgument);
			}
			invokes.RemoveAll(i => i.cancelled);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.engineDestroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine, methodName);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName, IEnumerator routine)
		{
			foreach (Coroutine c in coroutines)
			{
				if (c.owner != owner) continue;
				if (methodName != null && c.methodName != methodName) continue;
				if (routine != null && c.root != routine) continue;
				c.Stop();
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static bool AnyWaitingOnWWW()
		{
			foreach (Coroutine c in coroutines)
				if (!c.done && c.waitingOn is WWW) return true;
			return false;
		}

		// Runs the coroutine until its next yield and records what it waits for.
		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				if (c.owner.engineDestroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.Stop();
					return;
				}
				IEnumerator top = c.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					c.Stop();
					return;
				}
				if (c.done) return;
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
					{
						c.done = true;
						ResumeWaitingOn(c);
					}
					continue;
				}
				object y = top.Current;
				c.waitingOn = y ?? nextFrame;
				if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is IEnumerator)
				{
					c.stack.Push((IEnumerator)y);
					continue;
				}
				else if (!(y is WaitForEndOfFrame || y is WWW || y is Coroutine)) c.waitingOn = nextFrame;
				c.frame = Time.frameCount;
				return;
			}
		}

		// A coroutine that yielded this one goes on as soon as it ends.
		static void ResumeWaitingOn(Coroutine finished)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.waitingOn == finished) Advance(c);
		}

		static bool Ready(Coroutine c)
		{
			object w = c.waitingOn;
			if (w is WaitForSeconds) return Time.time >= c.resumeAt;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			return w == nextFrame;
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.engineDestroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.Stop();
					continue;
				}
				if (endOfFrame)
				{
					if (c.waitingOn is WaitForEndOfFrame) Advance(c);
					continue;
				}
				if (c.frame == Time.frameCount || c.waitingOn is WaitForEndOfFrame) continue;
				if (Ready(c)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}
	}
}
