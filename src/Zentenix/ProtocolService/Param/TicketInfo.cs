/*
 * Serializable count held for one ticket id.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TicketInfo
	{
		public int ticketId;
		public int count;
	}
}
