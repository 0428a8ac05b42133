/*
 * Returns the final bracket of one tournament from api/GetTournamentFinalResult/. The request
 * names the tournament, and the reply holds the tree's game and team lists, the result event and
 * the block value. Its Response has the same fields as GetTournamentTreeResult's, but the two are
 * separate classes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	/// <summary>
	/// トーナメント詳細確認（決勝トーナメント）
	/// </summary>
	public class GetTournamentFinalResult : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url { get { return "api/GetTournamentFinalResult/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject
		{
			get { return response; }
			// The as cast stores null for any other reply type.
			set { response = value as Response; }
		}

		//クエリパラメータ
		[System.Serializable]
		public class Request : ProtocolRequest
		{
			public int tournamentId;          //トーナメントID
		}

		//レスポンス
		[System.Serializable]
		public class Response : ProtocolResponse
		{
			public int status;  //処理結果・ステータス
			public int resultEvent; //リザルトイベント
			/// <summary>
			/// Null in the default response; it is filled only when a reply is assigned.
			/// </summary>
			public List<TournamentTreeGame> tournamentTreeGames;  //トーナメントツリー試合情報
			public List<TournamentTreeTeam> tournamentTreeTeams;  //トーナメントツリーチーム情報
			public int block;  //決勝トーナメントブロック（0:未決勝 1:優勝ブロック 2:進出ブロック）
		}
	}
}
