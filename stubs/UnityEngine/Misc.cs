// Stand-in for the Unity engine (not the real engine): application, device, screen and time
// settings. Every value is a static property the host may set. Defaults: a Windows desktop
// player, Japanese system language (the game's untranslated text path), a 480x800 screen and
// a persistent data folder under the system temp folder.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
	}

	public enum SystemLanguage
	{
		English = 10,
		Japanese = 22,
	}

	public static class Application
	{
		private static string persistentDataPath_ = Path.Combine(Path.GetTempPath(), "UnityPersistentData");

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>The last URL given to OpenURL (nothing is opened).</summary>
		public static string openedURL { get; set; }
		/// <summary>The last file name given to CaptureScreenshot (nothing is written).</summary>
		public static string screenshotName { get; set; }

		/// <summary>The folder is created when read.</summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(persistentDataPath_);
				return persistentDataPath_;
			}
			set { persistentDataPath_ = value; }
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
		}

		/// <summary>True once the game asked to quit (nothing else happens).</summary>
		public static bool quitRequested { get; set; }

		public static void Quit()
		{
			quitRequested = true;
		}

		public static void CaptureScreenshot(string filename)
		{
			screenshotName = filename;
		}
	}

	public static class SystemInfo
	{
		/// <summary>In megabytes.</summary>
		public static int systemMemorySize { get; set; } = 4096;
		public static string deviceModel { get; set; } = "PC";
	}

	public static class Screen
	{
		public static int width { get; set; } = 480;
		public static int height { get; set; } = 800;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public static class Time
	{
		private static Stopwatch clock_ = Stopwatch.StartNew();
		private static double offset_;

		/// <summary>Seconds of real time; setting it moves the clock, which then runs on from there.</summary>
		public static float realtimeSinceStartup
		{
			get { return (float)(clock_.Elapsed.TotalSeconds + offset_); }
			set { offset_ = value - clock_.Elapsed.TotalSeconds; }
		}
	}

	/// <summary>Writes to stderr.</summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	/// <summary>There is no Java side: calls do nothing and return default values.</summary>
	public class AndroidJavaObject : IDisposable
	{
		protected AndroidJavaObject()
		{
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		public void CallStatic(string methodName, params object[] args)
		{
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return default(T);
		}

		public void SetStatic<T>(string fieldName, T val)
		{
		}
	}
}
