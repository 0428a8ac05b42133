/*
 * Holds a protocol service reference, which stays null until assigned.
 */
using Zentenix;

namespace Zentenix
{
	public class ErrorRequest
	{
		public Zentenix.ProtocolService.ProtocolServiceBase service = null;
	}
}
