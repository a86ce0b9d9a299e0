// Stand-in for UnityEngine.Application (the services part): data paths, Quit, OpenURL, frame rate.
using System.IO;

namespace UnityEngine
{
	public static partial class Application
	{
		static string persistentPath = Path.Combine(Path.GetTempPath(), "unity-standin");
		static string cachePath;

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(persistentPath);
				return persistentPath;
			}
			set { persistentPath = value; }
		}

		public static string temporaryCachePath
		{
			get
			{
				string path = cachePath ?? Path.Combine(persistentDataPath, "cache");
				Directory.CreateDirectory(path);
				return path;
			}
			set { cachePath = value; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			StandIn.Host.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			// Only logs the address; Unity opens it with the system's handler.
			Debug.Log("OpenURL: " + url);
		}
	}
}
