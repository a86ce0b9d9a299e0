// Stand-in for UnityEngine.Time (Unity 4.6): the frame clock the player loop (Loop) advances.
namespace UnityEngine
{
	public static class Time
	{
		internal static float scaledDelta;
		internal static float unscaledDelta;
		internal static float unscaledTotal;
		internal static bool inFixedUpdate;

		public static float deltaTime
		{
			get { return inFixedUpdate ? fixedDeltaTime : scaledDelta; }
		}

		public static float unscaledDeltaTime
		{
			get { return unscaledDelta; }
		}

		public static float realtimeSinceStartup
		{
			// Here this is the sum of the loop's unscaled deltas, not wall-clock time as in Unity.
			get { return unscaledTotal; }
		}

		public static float timeScale { get; set; } = 1f;

		public static float fixedDeltaTime { get; set; } = 0.02f;

		internal static void Reset()
		{
			scaledDelta = 0f;
			unscaledDelta = 0f;
			unscaledTotal = 0f;
			inFixedUpdate = false;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
