using UnityEngine;

/// <summary>
/// The battle clock over Time.timeScale: Stop freezes it (pause, boss warning, skill cut-in),
/// Start runs it again at normal or dash speed, and SetNormalTime goes back to normal speed (wave
/// end, leaving the stage). Dash mode stays on until turned off.
/// </summary>
public static class StageTime
{
	private const float DashTimeScale = 2.0f;

	private static bool _dashMode = false;

	/// <summary>
	/// Changing it while the clock runs changes the speed at once; while stopped, Start applies it.
	/// </summary>
	public static bool DashMode
	{
		get { return _dashMode; }
		set
		{
			_dashMode = value;
			if (0f != Time.timeScale)
			{
				Start();
			}
		}
	}

	public static void Start()
	{
		Time.timeScale = _dashMode ? DashTimeScale : 1f;
	}

	public static void Stop()
	{
		Time.timeScale = 0f;
	}

	public static void SetNormalTime()
	{
		Time.timeScale = 1f;
	}
}
