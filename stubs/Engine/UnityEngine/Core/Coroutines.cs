// Stand-in for Unity's coroutine scheduler and Invoke/InvokeRepeating: resumed once a frame after Update.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				return null;
			}
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.methodName = methodName;
			running.Add(co);
			Advance(co);
			return co;
		}

		internal static Coroutine StartByName(MonoBehaviour owner, string methodName, object value, bool hasValue)
		{
			object[] args;
			MethodInfo method = Messages.Pick(owner.GetType(), methodName, value, out args);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				// Unity calls a plain method started by name and gives no coroutine.
				if (owner.gameObject.activeInHierarchy)
				{
					Loop.Invoke(owner, method, args);
				}
				return null;
			}
			return Start(owner, (IEnumerator)Loop.Invoke(owner, method, args), methodName);
		}

		static void Advance(Coroutine co)
		{
			bool more = false;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			if (co.done)
			{
				return;
			}
			if (!more)
			{
				Finish(co);
				return;
			}
			object current = co.routine.Current;
			co.yieldFrame = Loop.frame;
			co.waitingFor = current;
			if (current is WaitForSeconds)
			{
				co.resumeTime = Loop.clock + ((WaitForSeconds)current).seconds;
			}
			else if (current is IEnumerator)
			{
				co.waitingFor = Start(co.owner, (IEnumerator)current, null);
			}
		}

		static bool Ready(Coroutine co)
		{
			object wait = co.waitingFor;
			if (co.yieldFrame >= Loop.frame)
			{
				return false;
			}
			if (wait is WaitForSeconds)
			{
				return Loop.clock + 1e-6 >= co.resumeTime;
			}
			if (wait is Coroutine)
			{
				return ((Coroutine)wait).done;
			}
			if (wait is AsyncOperation)
			{
				return ((AsyncOperation)wait).isDone;
			}
			if (wait is WWW)
			{
				return ((WWW)wait).isDone;
			}
			// Any other yielded value resumes on the next frame after Update in this stub. That
			// includes WaitForEndOfFrame and WaitForFixedUpdate, which Unity resumes at frame end
			// or after the physics step.
			return true;
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			running.Remove(co);
		}

		internal static void Tick()
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done)
				{
					continue;
				}
				if (co.owner.destroyed)
				{
					Finish(co);
				}
				else if (Ready(co))
				{
					Advance(co);
				}
			}
		}

		internal static void Stop(MonoBehaviour owner, string methodName, IEnumerator routine, Coroutine coroutine)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (co.owner == owner && ((methodName != null && co.methodName == methodName) || (routine != null && co.routine == routine) || (coroutine != null && co == coroutine)))
				{
					Finish(co);
				}
			}
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (ReferenceEquals(co.owner, owner))
				{
					Finish(co);
				}
			}
		}

		internal static void Clear()
		{
			foreach (Coroutine co in running)
			{
				co.done = true;
			}
			running.Clear();
		}
	}

	internal static class Invokes
	{
		sealed class Entry
		{
			internal MonoBehaviour owner;
			internal string methodName;
			internal double due;
			internal float rate;
		}

		static readonly List<Entry> entries = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string methodName, float time, float rate)
		{
			Entry e = new Entry();
			e.owner = owner;
			e.methodName = methodName;
			e.due = Loop.clock + time;
			e.rate = rate;
			entries.Add(e);
		}

		internal static void Tick()
		{
			foreach (Entry e in entries.ToArray())
			{
				if (!entries.Contains(e) || e.due > Loop.clock + 1e-6)
				{
					continue;
				}
				if (e.rate > 0f)
				{
					e.due += e.rate;
				}
				else
				{
					entries.Remove(e);
				}
				if (e.owner.destroyed)
				{
					entries.Remove(e);
					continue;
				}
				object[] args;
				MethodInfo method = Messages.Pick(e.owner.GetType(), e.methodName, null, out args);
				if (method == null)
				{
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.methodName + " couldn't be called.");
				}
				else
				{
					Loop.Invoke(e.owner, method, args);
				}
			}
		}

		internal static void Cancel(MonoBehaviour owner, string methodName)
		{
			entries.RemoveAll(e => ReferenceEquals(e.owner, owner) && (methodName == null || e.methodName == methodName));
		}

		internal static void Clear()
		{
			entries.Clear();
		}
	}
}
