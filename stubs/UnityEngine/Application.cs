// Stand-in for UnityEngine's Application, Screen, QualitySettings and their enums. The platform is
// Android (the game's normal path, e.g. Escape quits in the event scene); the language is English
// unless the env var GAME_LANGUAGE is "Japanese"; files live in the folder of the PlayerPrefs file.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { Android = 11 }
	public enum SystemLanguage { English = 10, Japanese = 22 }

	public static class Application
	{
		// A 1x1 blank PNG.
		static readonly byte[] blankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage
		{
			get { return Environment.GetEnvironmentVariable("GAME_LANGUAGE") == "Japanese" ? SystemLanguage.Japanese : SystemLanguage.English; }
		}
		public static int targetFrameRate { get; set; }
		public static string persistentDataPath
		{
			get { string d = Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)); Directory.CreateDirectory(d); return d; }
		}
		public static string dataPath { get { return Path.Combine(persistentDataPath, "Data"); } }

		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { Engine.quit = true; PlayerPrefs.Save(); }

		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, blankPng);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
		public static int sleepTimeout { get; set; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}
}
