// Stand-in for the Unity engine (UnityEngine.Screen, QualitySettings, SystemInfo): plain .NET code so the client runs
// without the engine. A 1280x720 window, the engine's default quality levels, and facts of this machine.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		static bool s_FullScreen;

		/// <summary>Sets the size that Screen (and the cameras) report.</summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			s_FullScreen = fullscreen;
		}
	}

	public sealed class QualitySettings
	{
		static readonly string[] s_Names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int s_Level = 3;

		public static string[] names
		{
			get { return (string[])s_Names.Clone(); }
		}

		public static int GetQualityLevel()
		{
			return s_Level;
		}

		public static void SetQualityLevel(int index)
		{
			SetQualityLevel(index, true);
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			s_Level = Math.Max(0, Math.Min(index, s_Names.Length - 1));
		}

		public static void IncreaseLevel(bool applyExpensiveChanges)
		{
			SetQualityLevel(s_Level + 1, applyExpensiveChanges);
		}

		public static void DecreaseLevel(bool applyExpensiveChanges)
		{
			SetQualityLevel(s_Level - 1, applyExpensiveChanges);
		}
	}

	public sealed class SystemInfo
	{
		/// <summary>The operating system's description, e.g. "Linux 6.1.0 ...".</summary>
		public static string operatingSystem
		{
			get { return RuntimeInformation.OSDescription; }
		}

		public static string deviceModel
		{
			get { return RuntimeInformation.OSArchitecture + " PC"; }
		}

		public static string deviceName
		{
			get { return Environment.MachineName; }
		}
	}
}
