namespace Zentenix.ProtocolService
{
	/// <summary>
	/// Response status values: None is a response with no error.
	/// </summary>
	public static class Error
	{
		public const int None = (int)ProtocolStatusCode.OK;
	}
}
