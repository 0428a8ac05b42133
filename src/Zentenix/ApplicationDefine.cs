namespace Zentenix
{
	/// <summary>
	/// Values the protocol uses for int flags (e.g. isBonusTime).
	/// </summary>
	public static class ApplicationDefine
	{
		public const int False = 0;
		public const int True = 1;
	}
}
