/*
 * Records whether quitting is permitted and ends the application. The editor calls
 * Application.Quit, while a built player cleans up the application core and then kills its own
 * process.
 */
namespace Zentenix
{
	using System.Diagnostics;
	using UnityEngine;

	public class ApplicationQuitUtility
	{
		public static bool IsAllowQuit { get; private set; }

		public static void Initialize()
		{
			IsAllowQuit = false;
			return;
		}

		public static void Quit()
		{
			IsAllowQuit = true;
			if (Application.isEditor)
			{
				Application.Quit();
			}
			else
			{
				// Cleanup must come first because killing the process skips normal shutdown.
				MonoBehaviourSingleton<ApplicationCore>.Instance.CleanupApplicationCore();
				Process.GetCurrentProcess().Kill();
			}
			return;
		}

		public static void AllowQuit()
		{
			IsAllowQuit = true;
		}
	}
}
