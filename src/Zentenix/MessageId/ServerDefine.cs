namespace Zentenix.MessageId
{
	/// <summary>
	/// Values the server answers with.
	/// </summary>
	public static class ServerDefine
	{
		/// <summary>
		/// Response status of a service: SUCCESS is the ordinary OK status; CHAMPIONSHIP_NOT_FIN tells that the
		/// championship (climax series) the request asks about has not finished yet, which the result screen
		/// still treats as an answer.
		/// </summary>
		public enum ResponseStatus
		{
			SUCCESS = ProtocolStatusCode.OK,
			CHAMPIONSHIP_NOT_FIN = 1,
		}
	}
}
