// Stand-in for the Google Play expansion-file (OBB) downloader plug-in: finds the expansion files on the device's external storage.
using System;
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	const string PackageName = "com.example.minigames";

	public static bool RunningOnAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	/// <summary>The app's expansion folder on external storage, or null when there is no external storage.</summary>
	public static string GetExpansionFilePath()
	{
		string storage = Environment.GetEnvironmentVariable("EXTERNAL_STORAGE");
		if (storage == null)
			return null;
		return Path.Combine(storage, "Android", "obb", PackageName);
	}

	public static string GetMainOBBPath(string expansionFilePath)
	{
		return FindObb(expansionFilePath, "main.*.obb");
	}

	public static string GetPatchOBBPath(string expansionFilePath)
	{
		return FindObb(expansionFilePath, "patch.*.obb");
	}

	static string FindObb(string folder, string pattern)
	{
		if (!Directory.Exists(folder))
			return null;
		string[] files = Directory.GetFiles(folder, pattern);
		return files.Length > 0 ? files[0] : null;
	}

	public static void FetchOBB()
	{
		Debug.Log("GooglePlayDownloader: starting the expansion file download");
	}
}
