/*
 * Defines the call at api/GetFirstTeamList/, which sends a team ID, a game type, a flag about
 * recording elapsed time and a tournament ID. It returns the order checkpoint and the lineup split
 * into field players, bench players, starters and middle relievers. It also returns two single
 * pitchers, the current rotation ID and two tournament mismatch values.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetFirstTeamList : ProtocolServiceBase {
		/// <summary>
		/// saveExecTimeFlag is an int, not a bool, so the flag is passed as a number.
		/// </summary>
		[Serializable]
		public class Request : ProtocolRequest {
			// スタメンを登録したい対象のチームID
			public long teamID;
			// 実行する試合のタイプ
			// （特殊な遷移制御方法を取るため、クライアント側で保持）
			public int gameType;
			// 「現在実行する試合の消費時間を記録するか否か」を示すフラグ
			public int saveExecTimeFlag;
			// 試合に参加するトーナメントID.フレンド指定で中ボスで挑む場合に必要
			public int tournamentId;
		}
		[Serializable]
		public class Response : ProtocolResponse {
			public int status;			// 処理結果
			public OrderPoint orderPointInfo; // オーダーチェックポイント情報
			public List<PlayerInfo> fieldPlayers;		// 野手リスト
			public List<PlayerInfo> benchPlayers;		// ベンチ入り野手リスト
			public List<PlayerInfo> pitchers;			// 先発投手リスト
			public List<PlayerInfo> middleRelievers;	// 中継ぎ投手リスト
			public PlayerInfo setupper;					// セットアッパー
			public PlayerInfo prevention;				// プリベンション
			public int currentRotation;					// 現在の先発ローテーションID
			/// <summary>
			/// Both mismatch fields are ints; this class gives no meaning to their values.
			/// </summary>
			public int tournamentOwnerLevelUnmatch;		// トーナメントオーナーレベル不一致
			public int tournamentClassRankUnmatch;		// トーナメントクラスランク不一致
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFirstTeamList()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFirstTeamList/";
			}
		}

		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		
		public override ProtocolResponse responseObject
		{
			get
			{
				return response;
			}
			set
			{
				response = value as Response;
			}
		}
	}
}
