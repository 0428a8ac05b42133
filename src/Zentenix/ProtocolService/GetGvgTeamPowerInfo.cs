/*
 * Fetches, for an eventId, a strengthValue together with three int values: abilityPlayers,
 * pointPlayers and pointEffect. The endpoint path, request and response are exposed through the
 * ProtocolServiceBase overrides.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class GetGvgTeamPowerInfo : ProtocolServiceBase
	{
		public GetGvgTeamPowerInfo.Request request = new GetGvgTeamPowerInfo.Request();
		public GetGvgTeamPowerInfo.Response response = new GetGvgTeamPowerInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgTeamPowerInfo/";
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
				// A response of another type is stored as null because of the as cast.
				this.response = value as GetGvgTeamPowerInfo.Response;
			}
		}
		#endregion

		[Serializable]
		public class Request : ProtocolRequest
		{
			public int eventId;	//    // イベントマスターID

		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;	//    // ステータス
			/// <summary>
			/// This class computes no relation among the four values; each is held exactly as
			/// received.
			/// </summary>
			public int strengthValue;	//    // ：団の総合力
			public int abilityPlayers;	//    // ：団の総合力合計の内訳のプレイヤー値
			public int pointPlayers;	//    // ：ポイント条件によるプレイヤー値合計
			public int pointEffect;	//    // ：総会力に対しての影響力

		}
	}
}
