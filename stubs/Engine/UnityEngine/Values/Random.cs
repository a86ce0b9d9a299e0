// Stand-in for UnityEngine.Random: Range over one shared generator.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			lock (generator)
			{
				return max <= min ? min : generator.Next(min, max);
			}
		}

		/// <summary>
		/// Unlike Unity, whose float Range includes max, this never returns max.
		/// </summary>
		public static float Range(float min, float max)
		{
			lock (generator)
			{
				return min + (float)generator.NextDouble() * (max - min);
			}
		}
	}
}
