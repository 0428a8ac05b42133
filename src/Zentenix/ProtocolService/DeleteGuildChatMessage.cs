/*
 * Wraps the api/DeleteGuildChatMessage/ call: the request names a message by id together with a
 * targetTeamId and a from value, and the reply holds only a status.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class DeleteGuildChatMessage : ProtocolServiceBase
	{
		public DeleteGuildChatMessage.Request request = new DeleteGuildChatMessage.Request();
		public DeleteGuildChatMessage.Response response = new DeleteGuildChatMessage.Response();

		public override string url
		{
			get
			{
				return "api/DeleteGuildChatMessage/";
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
			set
			{
				this.response = (value as DeleteGuildChatMessage.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			public long id;
			public long targetTeamId;
			/// <summary>
			/// from is a contextual keyword in C# query expressions, but it is an ordinary
			/// identifier here, so it works as a field name.
			/// </summary>
			public int from;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		}
	}
}
