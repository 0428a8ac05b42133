namespace Zentenix
{
	/// <summary>
	/// Network parameters fixed at build time. This client is never built as a server, so the
	/// customer code (a client-only value) may always be used.
	/// </summary>
	public static class PredefinedNetworkParameter
	{
		public static bool IsServerBuild()
		{
			return false;
		}
	}
}
