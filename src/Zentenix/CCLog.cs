using System.Diagnostics;

namespace Zentenix
{
	/// <summary>
	/// The client's static logger. Errors, fatal errors and failed assertions always go to the
	/// Unity log as errors; trace messages are kept only in builds with ZENTENIX_DEBUG defined, as
	/// BaseballLogger does with its messages.
	/// </summary>
	public static class CCLog
	{
		[Conditional("ZENTENIX_DEBUG")]
		public static void Trace(string message)
		{
			UnityEngine.Debug.Log(message);
		}

		public static void Error(string message)
		{
			UnityEngine.Debug.LogError(message);
		}

		public static void Fatal(string message)
		{
			UnityEngine.Debug.LogError("[FATAL] " + message);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
			{
				UnityEngine.Debug.LogError("Assertion failed");
			}
		}
	}
}
