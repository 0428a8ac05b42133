/*
 * Plays a ticket scout with ticketId, count and position, and reads back a scout order plus
 * separate player and manager lists.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;
	
	public class PlayTicketScout : ProtocolServiceBase
	{
		public PlayTicketScout.Request   request  = new PlayTicketScout.Request();
		public PlayTicketScout.Response  response = new PlayTicketScout.Response();

		public override string url { get { return "api/PlayTicketScout/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject { 
			get { return response; }
			// A response of the wrong type becomes null through as.
			set { response = value as PlayTicketScout.Response; }
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
			public int ticketId;
			public int count;
			public int position;
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			/// <summary>
			/// scoutOrder is an int list kept apart from hitPlayers and hitManagers, and nothing
			/// here links them by index.
			/// </summary>
			public List<int> scoutOrder;
			public List<HitPlayerInfo> hitPlayers;
			public List<HitManagerInfo> hitManagers;
		}
	}
}
