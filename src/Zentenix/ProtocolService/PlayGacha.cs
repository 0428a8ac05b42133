/*
 * Plays a gacha. The request sends six int selectors, and the response brings back status, a
 * GachaResult list, giftYP and a PointInfo.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;
	
	public class PlayGacha : ProtocolServiceBase
	{
		public PlayGacha.Request   request  = new PlayGacha.Request();
		public PlayGacha.Response  response = new PlayGacha.Response();

		public override string url { get { return "api/PlayGacha/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject { 
			get { return response; }
			// as turns a response of another type into null rather than throwing an exception.
			set { response = value as PlayGacha.Response; }
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
			public int gachaId;
			/// <summary>
			/// stepupGachaId is sent with every request; if it is never set, it goes as 0, the int
			/// default.
			/// </summary>
			public int stepupGachaId;
			public int gachaType; // ガチャの種類(将来的に変更可能性あり)
			public int buttonId;
			public int bonusId;
			public int gachaNo;
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public List<GachaResult> resultList;
			public int giftYP;
			public PointInfo pointInfo;
		}
	}
}
