namespace Zentenix
{
	/// <summary>
	/// On-screen log console of the debug tools. Only its log levels are used by the game code
	/// (LogTypeExtension / LogFilterExtension map Unity log types and colours onto them).
	/// </summary>
	public class GUIConsole
	{
		public enum LogFilter
		{
			All,
			Log,
			Warning,
			Error,
		}
	}
}
