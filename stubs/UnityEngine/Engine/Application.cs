// Stand-in for the Unity engine (UnityEngine.Application, RuntimePlatform, NetworkReachability, SystemLanguage):
// plain .NET code so the client runs without the engine. Folders come from the environment (ZENTENIX_DATA,
// ZENTENIX_RESOURCES), the platform is the desktop player of this machine (a test may make it a phone through
// isMobilePlatform), Quit does not end the process.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2,
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		Japanese = 22,
		Korean = 23,
		Unknown = 42,
	}

	public sealed class Application
	{
		static string s_LoadedLevelName = string.Empty;
		static bool s_QuitRequested;

		/// <summary>A new run (EngineLoop.Reset): no level loaded, no quit asked for.</summary>
		internal static void ResetState()
		{
			s_LoadedLevelName = string.Empty;
			s_QuitRequested = false;
		}

		/// <summary>Folder for saved data: $ZENTENIX_DATA if set, else a Zentenix folder in the user's local data folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("ZENTENIX_DATA");
				if (string.IsNullOrEmpty(path))
				{
					string home = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					if (string.IsNullOrEmpty(home))
					{
						home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
					}
					path = Path.Combine(home, "Zentenix");
				}
				path = Path.GetFullPath(path).Replace('\\', '/').TrimEnd('/');
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>Cache folder: "Cache" inside persistentDataPath.</summary>
		public static string temporaryCachePath
		{
			get
			{
				string path = persistentDataPath + "/Cache";
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>The folder the shipped data lives in: the parent of the Resources folder (see Resources).</summary>
		public static string dataPath
		{
			get { return Resources.DataRoot; }
		}

		public static string streamingAssetsPath
		{
			get { return dataPath + "/StreamingAssets"; }
		}

		/// <summary>Only set in a web player; this is never one.</summary>
		public static string absoluteURL
		{
			get { return string.Empty; }
		}

		public static RuntimePlatform platform
		{
			get
			{
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
				{
					return RuntimePlatform.WindowsPlayer;
				}
				if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
				{
					return RuntimePlatform.OSXPlayer;
				}
				return RuntimePlatform.LinuxPlayer;
			}
		}

		/// <summary>False (a desktop player) unless a test sets it to play a phone; nothing else sets it.</summary>
		public static bool isMobilePlatform { get; set; }
		public static bool isConsolePlatform { get { return false; } }
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }
		public static bool isPlaying { get { return true; } }

		public static string bundleIdentifier { get { return "com.zentenix.client"; } }

		public static int targetFrameRate { get; set; } = -1;

		/// <summary>A desktop on a local network.</summary>
		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ja": return SystemLanguage.Japanese;
					case "ko": return SystemLanguage.Korean;
					case "zh": return SystemLanguage.Chinese;
					case "en": return SystemLanguage.English;
				}
				return SystemLanguage.Unknown;
			}
		}

		/// <summary>Records the request and, the first time, sends OnApplicationQuit to the active scripts as the engine
		/// does before it exits; the process is not ended (see QuitRequested).</summary>
		public static void Quit()
		{
			if (s_QuitRequested)
			{
				return;
			}
			s_QuitRequested = true;
			Debug.Log("Application.Quit requested");
			EngineLoop.SendApplicationMessage("OnApplicationQuit", null);
		}

		/// <summary>Not an engine member: true once Quit was called, for the start and the tests.</summary>
		public static bool QuitRequested
		{
			get { return s_QuitRequested; }
			set { s_QuitRequested = value; }
		}

		/// <summary>There is no browser: the address is only logged.</summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		public static string loadedLevelName
		{
			get { return s_LoadedLevelName; }
		}

		/// <summary>As in the engine, the load happens on the next frame.</summary>
		public static void LoadLevel(string name)
		{
			LoadSceneLater(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			LoadSceneLater(name, true);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return LoadSceneLater(name, false);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			return LoadSceneLater(name, true);
		}

		/// <summary>Engine scenes are not part of this build: a load ends the old scene (unless additive), records the name and creates nothing.</summary>
		internal static void LoadScene(string name, bool additive)
		{
			if (!additive)
			{
				EngineLoop.DestroySceneObjects();
				s_LoadedLevelName = name;
			}
			else if (string.IsNullOrEmpty(s_LoadedLevelName))
			{
				s_LoadedLevelName = name;
			}
		}

		internal static AsyncOperation LoadSceneLater(string name, bool additive)
		{
			return DeferredOperations.Start(new AsyncOperation(), () => LoadScene(name, additive));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1,
	}

	public class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			return Application.LoadSceneLater(sceneName, mode == LoadSceneMode.Additive);
		}
	}
}
