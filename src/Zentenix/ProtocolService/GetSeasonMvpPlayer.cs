/*
 * Declares the season MVP call, which asks for one season and league and gets back a fielder and a
 * pitcher record. It uses a fixed path, a held Request and Response, and an as-cast setter that
 * stores null on a type mismatch.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetSeasonMvpPlayer : ProtocolServiceBase {

		public GetSeasonMvpPlayer.Request request = new GetSeasonMvpPlayer.Request();

		public GetSeasonMvpPlayer.Response response = new GetSeasonMvpPlayer.Response();

		public GetSeasonMvpPlayer() {
		}

		public override string url {
			get {
				return "api/GetSeasonMvpPlayer/";
			}
		}

		public override ProtocolRequest requestObject {
			get {
				return request;
			}
		}

		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				response = value as GetSeasonMvpPlayer.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// For a season held in 2021 this is 2021 - 2019 + 1 = 3.
			/// </summary>
			public int season;	 	// MVP選手を調べたいシーズンNo 例(season=開催年-2019+1)
			public long leagueId;	 // MVP選手を調べたいリーグID
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status;				// ステータス
			public MvpPlayer fielder;		// 野手情報
			public MvpPlayer pitcher;		// 投手情報
		}

	}
}
