/*
 * Fetches one game's scoreboard by a long gameId and returns a status, an int gameNo and a
 * ScoreboardInfo object through the standard ProtocolServiceBase overrides.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgScoreboard : ProtocolServiceBase
	{
		public GetGvgScoreboard.Request request = new GetGvgScoreboard.Request();
		public GetGvgScoreboard.Response response = new GetGvgScoreboard.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgScoreboard/";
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
			get
			{
				return this.response;
			}
			set
			{
				// The as cast yields null for any other response type, and scoreboard then cannot
				// be reached.
				this.response = value as GetGvgScoreboard.Response;
			}
		}
		#endregion

		[Serializable]
		public class Request : ProtocolRequest
		{
			/// <summary>
			/// gameId is long and stays 0 until it is set.
			/// </summary>
			public long gameId;		//    // 試合ＩＤ

		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;		//    // ステータス
			public int gameNo;	//    // ゲーム番号
			public ScoreboardInfo scoreboard;	//    // スコアボード
		}
	}
}
