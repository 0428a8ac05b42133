using System;

namespace Zentenix.ProtocolService
{
	/// <summary>
	/// Hook ProtocolManager runs on every response before reading its result. No debug setting in
	/// this client replaces response data, so the response is left as it came from the server.
	/// </summary>
	public class ProtocolMock
	{
		public static void ModifyResponce(ProtocolServiceBase service)
		{
		}
	}
}
