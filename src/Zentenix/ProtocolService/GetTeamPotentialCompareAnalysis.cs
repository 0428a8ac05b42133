/*
 * Declares the team potential comparison call: one game ID is sent, and two team scores plus a
 * breakdown of AnalysisInfo records for fielders and pitchers come back. The held instances are
 * returned by requestObject and responseObject, and the setter's as-cast stores null for any other
 * response type.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetTeamPotentialCompareAnalysis : ProtocolServiceBase {

		public GetTeamPotentialCompareAnalysis.Request request = new GetTeamPotentialCompareAnalysis.Request();

		public GetTeamPotentialCompareAnalysis.Response response = new GetTeamPotentialCompareAnalysis.Response();

		public GetTeamPotentialCompareAnalysis() {
		}

		public override string url {
			get {
				return "api/GetTeamPotentialCompareAnalysis/";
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
				response = value as GetTeamPotentialCompareAnalysis.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
			public long gameId;	//ゲームID
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 	//ステータス
			public int ownTeamScore; 	//自チームスコア
			public int opponentTeamScore; 	//相手チームスコア
			/// <summary>
			/// The breakdown comes as two parallel groups of six, fielder records and then pitcher
			/// records, each starting with a total. Every AnalysisInfo field stays null until a
			/// response fills it.
			/// </summary>
			public AnalysisInfo fielderTotal; 	//野手合計
			public AnalysisInfo fielderSkill; 	//野手スキル
			public AnalysisInfo fielderGrowth; 	//野手成長
			public AnalysisInfo fielderTeamColor; 	//野手チームカラー
			public AnalysisInfo battingLinkage; 	//打線つながり
			public AnalysisInfo fielderCondition; 	//野手状態
			public AnalysisInfo pitcherTotal; 	//投手合計
			public AnalysisInfo pitcherSkill; 	//投手スキル
			public AnalysisInfo pitcherGrowth; 	//投手成長
			public AnalysisInfo pitcherTeamColor; 	//投手チームカラー
			public AnalysisInfo batteryFit; 	//バッテリー相性
			public AnalysisInfo pitcherCondition; 	//投手状態
		}

	}
}
