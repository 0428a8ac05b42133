using System;

namespace Zentenix.ProtocolService
{
	/// <summary>
	/// Base of every request: the platform and client version the client runs as, taken from the
	/// defaults ProtocolManager sets at start.
	/// </summary>
	[Serializable]
	public class ProtocolRequest
	{
		public enum Platform
		{
			WINDOWS,
			ANDROID,
			IOS,
			UNKNOWN,
		}

		public static Platform defaultPlatform = Platform.UNKNOWN;

		public static int defaultAppVersion;

		public int platform = (int)defaultPlatform;

		public int appVersion = defaultAppVersion;
	}
}
