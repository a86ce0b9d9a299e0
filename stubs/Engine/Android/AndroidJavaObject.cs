// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity 4.6): there is no Java VM; the one Java object reachable is com.unity3d.player.UnityPlayer.currentActivity, the device stand-in (StandIn.Activity).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;

		internal AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public virtual void Call(string methodName, params object[] args)
		{
			throw new Exception("AndroidJavaObject: no Java method " + className + "." + methodName);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
			{
				return (FieldType)(object)StandIn.Activity.Current;
			}
			throw new Exception("AndroidJavaObject: no Java field " + className + "." + fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
