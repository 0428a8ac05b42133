/*
 * Fetches an opponent guild by eventId. The reply gives the guild name, a defeatBonus int and a
 * list of OpponentGuildMemberInfo, and the overrides hand these objects and the endpoint path to
 * ProtocolServiceBase.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgOpponentGuildInfo : ProtocolServiceBase
	{
		public GetGvgOpponentGuildInfo.Request request = new GetGvgOpponentGuildInfo.Request();
		public GetGvgOpponentGuildInfo.Response response = new GetGvgOpponentGuildInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgOpponentGuildInfo/";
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
				// A response of any other type is stored as null by the as cast.
				this.response = value as GetGvgOpponentGuildInfo.Response;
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
			public string guildName;	//    // 対戦相手のギルド名
			public int defeatBonus;	//    // 勝利優待
			/// <summary>
			/// This field has no initializer, so it is null in a freshly constructed response;
			/// check it before iterating.
			/// </summary>
			public List<OpponentGuildMemberInfo> opponentGuildMembers;	//    // ギルド情報

		}
	}
}
