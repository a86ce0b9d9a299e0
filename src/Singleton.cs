using UnityEngine;

/// <summary>
/// A component that exists once: Instance finds it in the scene or creates a GameObject carrying
/// it, kept across scene loads. Once the application is quitting, Instance is null, so teardown
/// code does not create a new one.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;
	private static bool _applicationIsQuitting = false;

	public static T Instance
	{
		get
		{
			if (_applicationIsQuitting)
			{
				return null;
			}
			if (null == _instance)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				if (null == _instance)
				{
					GameObject singleton = new GameObject(typeof(T).Name);
					_instance = singleton.AddComponent<T>();
				}
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	public void OnApplicationQuit()
	{
		_applicationIsQuitting = true;
	}

	public virtual void OnDestroy()
	{
		if (this == _instance)
		{
			_instance = null;
		}
	}
}
