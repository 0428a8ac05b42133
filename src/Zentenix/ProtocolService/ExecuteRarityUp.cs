/*
 * Wraps the api/ExecuteRarityUp/ call: the request names a player by long playerId with an int
 * rarityup, and the reply returns a status, a HitPlayerInfo and a PointInfo.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class ExecuteRarityUp : ProtocolServiceBase
	{
		public ExecuteRarityUp.Request request = new ExecuteRarityUp.Request();
		public ExecuteRarityUp.Response response = new ExecuteRarityUp.Response();

		public override string url
		{
			get
			{
				return "api/ExecuteRarityUp/";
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
				// A reply of another type makes the as cast store null.
				this.response = (value as ExecuteRarityUp.Response);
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
			public int rarityup;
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
