/*
 * Defines the call at api/GetExciteMatchSeriesSceneData/, which takes an event ID and a game ID.
 * It returns what is needed to show a match: both teams, their uniforms and name display types,
 * stadium level, spectator count and the match scene as raw bytes. Callers write request fields
 * before the call and read response fields after it, and the overrides hand the same two objects
 * to base-class code.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetExciteMatchSeriesSceneData : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{	
			// イベントID
			public int eventId;
			// 試合ID
			public long gameId;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;				// 処理結果
			
			public int stadiumLevel;					// 物理：球場レベル
			public int spectator;						// 物理：観客数
			
			public ViewMatchTeam firstTeam; 				// 試合情報：先攻チーム情報
			public ViewMatchTeam secondTeam; 				// 試合情報：後攻チーム情報
			/// <summary>
			/// Kept as an opaque byte array; this class does not parse it.
			/// </summary>
			public byte[] sceneData;						// 試合情報：シーンデータ
			public int homeOwnerLevel;						// 試合情報：ホームチームオーナーレベル
			public UniformInfo visitorUniform;			// 試合情報：ユニフォーム情報（先攻）
			public UniformInfo homeUniform;			// 試合情報：ユニフォーム情報（後攻）
			public int visitorNpb;						// 試合情報：先攻チーム名表示タイプ
			public int homeNpb;						// 試合情報：後攻チーム名表示タイプ
			
			public List<OriginalPlayerInfo> originalPlayerList;	//	オリジナル選手情報リスト
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetExciteMatchSeriesSceneData()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetExciteMatchSeriesSceneData/";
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
