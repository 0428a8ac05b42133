using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	/// <summary>
	/// Fetches one guild's details and its count of unconfirmed join requests.
	/// </summary>
	public class GetGuildInfo : ProtocolServiceBase
	{
		/// <summary>
		/// Values of the action field of UpdatePrevisionMember and UpdatePrevisionMemberLeader: 1 asks to
		/// join (a guild's invite accepted, a team's entry request admitted), 2 cancels (rejects).
		/// </summary>
		public static class MemberUpdateAction
		{
			public const int INVITE = 1;
			public const int ADMIT = 1;
			public const int REJECT = 2;
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
			public long guildId; // ギルドID
		}
		
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;				// 処理結果
			
			public GuildInfo guildInfo;   	// ギルド詳細情報
			/// <summary>
			/// The count of join requests not yet confirmed, used alongside the guild detail.
			/// </summary>
			public int unconfirmedJoinRequestNum; // 未確認入団申請件数
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetGuildInfo()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetGuildInfo/";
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
			// A value of another type becomes null through the "as" cast.
			set
			{
				response = value as Response;
			}
		}
	}
}
