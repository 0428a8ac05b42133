/*
 * Defines the call at api/GetGuildMembers/, which sends a guild ID and returns the members of that
 * guild.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetGuildMembers : ProtocolServiceBase {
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
			/// Holds GuildMemberInfo entries; GetGuildMembersDetail takes the same request but
			/// returns GuildMemberDetail entries instead.
			/// </summary>
			public List<GuildMemberInfo> members; 				// ギルドメンバー情報
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetGuildMembers()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetGuildMembers/";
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
				// A value that is not this call's Response leaves the field null.
				response = value as Response;
			}
		}
	}
}
