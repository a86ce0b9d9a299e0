// Stand-in for UnityEngine.Input: a device at rest - no key, button or touch down, the pointer at the origin.
using System;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public TouchPhase phase { get; internal set; }
		public Vector2 position { get; internal set; }
	}

	public class Gyroscope
	{
		internal Gyroscope()
		{
		}

		public bool enabled { get; set; }
		/// <summary>
		/// Stays zero even when enabled, unlike a real device's reading.
		/// </summary>
		public Vector3 gravity { get { return Vector3.zero; } }
	}

	public static class Input
	{
		static readonly Gyroscope gyroscope = new Gyroscope();

		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool multiTouchEnabled { get; set; } = true;
		public static int touchCount { get { return 0; } }
		public static Gyroscope gyro { get { return gyroscope; } }

		public static bool GetKey(KeyCode key)
		{
			return false;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return false;
		}

		public static Touch GetTouch(int index)
		{
			throw new ArgumentOutOfRangeException("index", "Index out of bounds: no touch is down.");
		}
	}
}
