// Stand-in for NGUI (EventDelegate): a callback kept in a list such as UITweener.onFinished, or a
// target script's method with the object the inspector gave it as its argument, if any (serialized, so
// Instantiate remaps both).
using System;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] UnityEngine.Object mParameter;
	[NonSerialized] internal Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public EventDelegate(MonoBehaviour target, string methodName, UnityEngine.Object parameter) : this(target, methodName)
	{
		mParameter = parameter;
	}

	internal void Execute()
	{
		if (callback != null)
		{
			callback();
		}
		else if (mTarget != null)
		{
			Type[] types = mParameter == null ? Type.EmptyTypes : new[] { mParameter.GetType() };
			MethodInfo method = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
			if (method != null)
			{
				method.Invoke(mTarget, mParameter == null ? null : new object[] { mParameter });
			}
		}
	}
}
