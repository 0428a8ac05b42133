/*
 * Declares the scoreboard call. A game ID and a team ID go out. A large record comes back: both
 * teams' standings, per-inning hits and errors, pitcher results, home-run hitters, relief pitchers
 * and attendance figures. The class binds a constant relative path to one Request and one Response
 * instance and exposes them through the overridden requestObject and responseObject properties,
 * whose setter writes an incoming response back into the typed field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetScoreboardInfo : ProtocolServiceBase {

		/// <summary>
		/// Built at construction and handed out as-is by requestObject, so the gameId and teamId
		/// written here are the values it exposes; both default to 0.
		/// </summary>
		public GetScoreboardInfo.Request request = new GetScoreboardInfo.Request();

		/// <summary>
		/// Starts as an empty Response, so before anything is stored its counts read 0 and its
		/// strings and lists read null.
		/// </summary>
		public GetScoreboardInfo.Response response = new GetScoreboardInfo.Response();

		public GetScoreboardInfo() {
		}

		public override string url {
			get {
				return "api/GetScoreboardInfo/";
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
			// The as-cast turns a response of any other type into null instead of throwing, so
			// code reading response must allow for null after a mismatched assignment.
			set {
				response = value as GetScoreboardInfo.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
			public long gameId; 					// ゲームID
			public long teamId; 					// チームID
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 					// ステータス
			public int gameNo; 					// 第e試合
			public int visitorLogo;				// 後攻のＣＴロゴ
			public string visitorOwnerName;	// 後攻オーナ名
			public string visitorTeamName;		// 後攻チーム名
			public long visitorOwnerId;			// 後攻オーナID
			public long visitorTeamId;			// 後攻チームID
			public int visitorWin;				// 後攻勝ち星
			public int visitorLose;				// 後攻負け星
			public int visitorDraw;				// 後攻引き分け
			public int visitorSuccessive;		// 後攻連勝数
			public int visitorTeamRank;		// 後攻リーグ順位
			public int visitorMagicNumber;		// 後攻マジック点灯
			public int homeLogo;				// 先攻のＣＴロゴ
			public string homeOwnerName;		// 先攻オーナ名
			public string homeTeamName;		// 先攻チーム名
			public long homeOwnerId;		    // 先攻オーナID
			public long homeTeamId;		    // 先攻チームID
			public int homeWin;				// 先攻勝ち星
			public int homeLose;				// 先攻負け星
			public int homeDraw;				// 先攻引き分け
			public int homeSuccessive;			// 先攻連勝数
			public int homeTeamRank;			// 先攻リーグ順位
			public int homeTeamMagicNumber;	// 先攻マジック点灯
			/// <summary>
			/// These lists, like the other List fields below, stay null unless filled in, so check
			/// for null before iterating.
			/// </summary>
			public List<Scores> scores;		// 得点一覧
			public List<ResultInfo> results;	// 試合得点結果一覧
			public List<InningInfo> visitorHits;	// 後攻_回別安打
			public List<InningInfo> visitorErrors;	// 後攻_回別エラ-
			public List<InningInfo> homeHits;		// 先攻_回別安打
			public List<InningInfo> homeErrors;	// 先攻_回別エラ-
			public int visitorTotalWin;			// 後攻シリーズ勝利数
			public int visitorTotalLose;		// 後攻シリーズ敗北数
			public int visitorTotalDraw;		// 後攻シリーズ引き分け数
			public int homeTotalWin;			// 先攻シリーズ勝利数
			public int homeTotalLose;			// 先攻シリーズ敗北数
			public int homeTotalDraw;		 	// 先攻シリーズ引き分け数
			/// <summary>
			/// Each of the three pitcher blocks repeats the same name, win, save and lose layout.
			/// </summary>
			public string winPitcherName;		// 勝利投手名
			public int winPitcherWin;			// 勝利投手成績(勝利)
			public int winPitcherSave;			// 勝利投手成績(セーブ)
			public int winPitcherLose;			// 勝利投手成績(敗北)
			public string losePitcherName;		// 敗北投手名
			public int losePitcherWin;			// 敗北投手成績(勝利)
			public int losePitcherSave;		// 敗北投手成績(セーブ)
			public int losePitcherLose;			// 敗北投手成績(敗北)
			public string savePitcherName;		// セーブ投手名
			public int savePitcherWin;			// セーブ投手成績(勝利)
			public int savePitcherSave;		// セーブ投手成績(セーブ)
			public int savePitcherLose;		// セーブ投手成績(敗北)
			public List<PlayerNames> visitorHomerunPlayers;	// 後攻本塁打選手(複数人可)
			public List<PlayerNames> homeHomerunPlayers;		// 先攻本塁打選手(複数人可)
			public List<PlayerNames> visitorPitcherRelay;		// 後攻継投投手(複数人可)
			public List<PlayerNames> homePitcherRelay;			// 先攻継投投手(複数人可)
			public int spectator;				// 観客数
			public int point;					// 誘致指数
			public int stadiumLevel;			// 球場レベル(1～4)
			public int fanclubMember;			// ファンクラブ会員数
			public int population;				// 球団人口
			public int audiencePoint;			// 観客誘致指数
			public int winningPoint;			// 勝利誘致指数
			public int gameInformation;		// 試合情報(0：消化試合、1：決定戦、2：ヒーロー試合
			public int gameRank;				// 試合ランク
			public int enableAdvice;			// アドバイス可能フラグ
			public int medal;					// メダル取得数
			public int medalPlatinum;			// プラチナメダル取得数
		}

	}
}
