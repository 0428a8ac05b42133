/*
 * Wraps the api/ExecuteRarityUpManager/ call, which follows ExecuteRarityUp but sends an int
 * mangerId instead of a long playerId and gets back a HitManagerInfo instead of a HitPlayerInfo.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class ExecuteRarityUpManager : ProtocolServiceBase
	{
		public ExecuteRarityUpManager.Request request = new ExecuteRarityUpManager.Request();
		public ExecuteRarityUpManager.Response response = new ExecuteRarityUpManager.Response();

		public override string url
		{
			get
			{
				return "api/ExecuteRarityUpManager/";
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
				// Assigning another response type leaves response null.
				this.response = (value as ExecuteRarityUpManager.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int mangerId;
			public int rarityup;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public Param.HitManagerInfo hitManagerInfo;
			public Param.PointInfo pointInfo;
		}
	}
}
