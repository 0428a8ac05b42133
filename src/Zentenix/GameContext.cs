/*
 * Keeps app-wide constants: a service server address, store and official web addresses, a bundle
 * identifier, three file-name strings, and, nested per platform, asset-path strings for PC, iOS
 * and Android.
 */
using UnityEngine;

namespace Zentenix
{
	public class GameContext
	{
		public const string ServiceServerUrl = "http://login.ballclub.example/service/";

		public const string AcfFileName = "71346275898";

		public const string SysAcbFileName = "4578938756";

		public const string AuthFileName = "478958746789";

		public const string AppStoreURL = "https://play.google.com/store/apps/details?id=com.example.ballclub";

		public const string OfficialWebURL = "https://www.ballclub.example/";

		public const string BundleIdentifier = "com.example.ballclub";

		public class SteamingCriAssetPath
		{
			public const string PC = "2376523780";

			public const string iOS = "9837649581";

			public const string Android = "4634857692";
		}
	}
}
