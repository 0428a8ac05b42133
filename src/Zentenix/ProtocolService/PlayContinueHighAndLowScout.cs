/*
 * Continues a scout round. The request sends selectPlay, and the response returns the current
 * player, result ints, display progress and this round's players.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;
	
	public class PlayContinueHighAndLowScout : ProtocolServiceBase
	{
		public PlayContinueHighAndLowScout.Request   request  = new PlayContinueHighAndLowScout.Request();
		public PlayContinueHighAndLowScout.Response  response = new PlayContinueHighAndLowScout.Response();

		public override string url { get { return "api/PlayContinueHighAndLowScout/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get { return response; }
			// Assigning a response of the wrong type sets response to null through as.
			set { response = value as PlayContinueHighAndLowScout.Response; }
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
			/// <summary>
			/// selectPlay is a bare int, and this class does not limit its values.
			/// </summary>
			public int selectPlay;
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public HitScoutPlayerInfo hitPlayerInfo; // 現在のプレーヤー情報
			/// <summary>
			/// resultWon holds ints, while the players themselves come in hitPlayerInfoResult.
			/// </summary>
			public List<int> resultWon; // 結果リスト
            public int cardOrderNow; // 今回分で表示される何枚目まで終了したか（0 は表示０枚目まで終了—１はー枚目表示—２は２枚目表示）
			public List<HitScoutPlayerInfo> hitPlayerInfoResult; // 今回の結果
		}
	}
}
