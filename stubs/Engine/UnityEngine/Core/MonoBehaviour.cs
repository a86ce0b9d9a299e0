// Stand-in for UnityEngine.MonoBehaviour (Unity 4.6): coroutines and Invoke; the player loop calls its messages.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Passes a script's coroutine and Invoke calls to the Coroutines and Invokes helpers, and
	/// print to Debug.Log.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized]
		internal bool awoken;
		[NonSerialized]
		internal bool started;
		[NonSerialized]
		internal bool onEnabled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Coroutines.StartByName(this, methodName, null, false);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return Coroutines.StartByName(this, methodName, value, true);
		}

		public void StopCoroutine(string methodName)
		{
			Coroutines.Stop(this, methodName, null, null);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Coroutines.Stop(this, null, routine, null);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Coroutines.Stop(this, null, null, routine);
		}

		public void StopAllCoroutines()
		{
			Coroutines.StopAll(this);
		}

		public void Invoke(string methodName, float time)
		{
			Invokes.Add(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Invokes.Add(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName)
		{
			Invokes.Cancel(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
