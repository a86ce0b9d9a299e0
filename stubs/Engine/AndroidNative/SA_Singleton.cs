// Stand-in for Stan's Assets Android Native (SA_Singleton<T>): one component of T, made on first use on its own object that survives scene loads.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T current;

	public static T instance
	{
		get
		{
			if (current == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				current = go.AddComponent<T>();
				DontDestroyOnLoad(go);
			}
			return current;
		}
	}
}
