/*
 * Wraps the api/ExecuteRebirthSPPlayer/ call: the request names a player by long playerId with an
 * int rebirth value, and the reply returns a status, a HitPlayerInfo and a PointInfo, the same
 * reply fields as ExecuteRarityUp.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class ExecuteRebirthSPPlayer : ProtocolServiceBase
	{
		public ExecuteRebirthSPPlayer.Request request = new ExecuteRebirthSPPlayer.Request();
		public ExecuteRebirthSPPlayer.Response response = new ExecuteRebirthSPPlayer.Response();

		public override string url
		{
			get
			{
				return "api/ExecuteRebirthSPPlayer/";
			}
		}
		public override ProtocolRequest requestObject
		{
			get
			{
				return this.request;
			}
		}
		public override ProtocolResponse responseObject
		{
			set
			{
				// The as cast stores null for a reply of any other type.
				this.response = (value as ExecuteRebirthSPPlayer.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			public long playerId;
			public int rebirth;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public Param.HitPlayerInfo hitPlayerInfo;
			public Param.PointInfo pointInfo;
		}
	}
}
