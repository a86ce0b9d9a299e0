// Stand-in for UnityEngine.Mathf: the float helpers the game and the stand-ins call.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Float helpers over System.Math; RoundToInt rounds halves to even, so 2.5 gives 2.
	/// </summary>
	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static int Abs(int value)
		{
			return Math.Abs(value);
		}

		public static int CeilToInt(float f)
		{
			return (int)Math.Ceiling(f);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f, MidpointRounding.ToEven);
		}

		public static int Max(int a, int b)
		{
			return Math.Max(a, b);
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}
	}
}
