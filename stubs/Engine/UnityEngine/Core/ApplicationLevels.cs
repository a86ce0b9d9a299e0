// Stand-in for UnityEngine.Application (Unity 4.6), the level-loading part: scenes are built from StandIn.Host.Scenes.
namespace UnityEngine
{
	public static partial class Application
	{
		public static void LoadLevel(string name)
		{
			Levels.Request(name, false);
		}

		public static void LoadLevel(int index)
		{
			Levels.Request(Levels.NameOf(index), false);
		}

		public static void LoadLevelAdditive(string name)
		{
			Levels.Request(name, true);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			return Levels.Request(name, true);
		}

		public static int loadedLevel
		{
			get { return Levels.loadedIndex; }
		}
	}
}
