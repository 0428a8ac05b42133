using System;

namespace Zentenix.ProtocolService
{
	/// <summary>
	/// Base of every response: the result code and the user id and session the next request sends.
	/// </summary>
	[Serializable]
	public class ProtocolResponse
	{
		public int result;

		public string userId;

		public string session;
	}
}
