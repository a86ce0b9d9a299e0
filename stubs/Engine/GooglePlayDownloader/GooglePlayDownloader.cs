// Stand-in for Google's Unity OBB downloader plug-in (GooglePlayDownloader): the device is Android and its expansion folder lies under persistentDataPath, with the main OBB present.
using System.IO;
using UnityEngine;

public class GooglePlayDownloader
{
	const string MainFile = "main.obb";

	public static bool RunningOnAndroid()
	{
		return true;
	}

	public static string GetExpansionFilePath()
	{
		string path = Path.Combine(Application.persistentDataPath, "obb");
		Directory.CreateDirectory(path);
		return path;
	}

	public static string GetMainOBBPath(string expansionFilePath)
	{
		string path = Path.Combine(expansionFilePath, MainFile);
		if (!File.Exists(path))
		{
			File.WriteAllBytes(path, new byte[0]);
		}
		return path;
	}

	public static void DeleteMainOBBPath(string expansionFilePath)
	{
		File.Delete(Path.Combine(expansionFilePath, MainFile));
	}

	public static void FetchOBB()
	{
		Debug.Log("GooglePlayDownloader: fetch main OBB");
		File.WriteAllBytes(Path.Combine(GetExpansionFilePath(), MainFile), new byte[0]);
	}
}
