/*
 * Defines the call at api/GetGuildMembersDetail/, which sends a guild ID and returns a status and
 * a list of detailed member entries.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGuildMembersDetail : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			public long guildId; // ギルドID
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;									// 処理結果
			/// <summary>
			/// Has the same field name as in GetGuildMembers but a different element type, so code
			/// reading one list cannot take the other.
			/// </summary>
			public List<GuildMemberDetail> members; 				// ギルドメンバー情報
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetGuildMembersDetail()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetGuildMembersDetail/";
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
