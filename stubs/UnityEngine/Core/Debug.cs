// Stand-in for the Unity engine (UnityEngine.Debug, UnityEngine.LogType): plain .NET code so the client runs without the engine.
// Messages go to the console (Log to standard output, warnings and errors to standard error).
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4,
	}

	public sealed class Debug
	{
		static readonly object s_Lock = new object();

		/// <summary>Not an engine member: every message (text, stack trace, type) is passed here too (Application.logMessageReceived uses it).</summary>
		internal static Action<string, string, LogType> LogHook;

		public static bool isDebugBuild
		{
			get { return false; }
		}

		internal static void Write(LogType type, string text, string stackTrace)
		{
			lock (s_Lock)
			{
				if (type == LogType.Log)
				{
					Console.Out.WriteLine(text);
				}
				else
				{
					Console.Error.WriteLine(type + ": " + text);
				}
			}
			Action<string, string, LogType> hook = LogHook;
			if (hook != null)
			{
				try
				{
					hook(text, stackTrace, type);
				}
				catch (Exception e)
				{
					lock (s_Lock)
					{
						Console.Error.WriteLine("Exception in a log handler: " + e);
					}
				}
			}
		}

		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		static string Trace()
		{
			return new System.Diagnostics.StackTrace(2, false).ToString();
		}

		public static void Log(object message)
		{
			Write(LogType.Log, Text(message), string.Empty);
		}

		public static void Log(object message, Object context)
		{
			Write(LogType.Log, Text(message), string.Empty);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, Text(message), Trace());
		}

		public static void LogWarning(object message, Object context)
		{
			Write(LogType.Warning, Text(message), Trace());
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, Text(message), Trace());
		}

		public static void LogError(object message, Object context)
		{
			Write(LogType.Error, Text(message), Trace());
		}

		public static void LogException(Exception exception)
		{
			LogException(exception, null);
		}

		public static void LogException(Exception exception, Object context)
		{
			if (exception == null)
			{
				return;
			}
			Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? string.Empty);
			if (exception.StackTrace != null)
			{
				lock (s_Lock)
				{
					Console.Error.WriteLine(exception.StackTrace);
				}
			}
		}
	}
}
