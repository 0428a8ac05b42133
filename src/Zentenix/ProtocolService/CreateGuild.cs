/*
 * Wraps the api/CreateGuild/ call: the request carries the chosen play style and guild name, and
 * the reply carries a status plus a list of guild entries.
 */
using System;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
	public class CreateGuild : ProtocolServiceBase
	{
		public CreateGuild.Request request = new CreateGuild.Request();
		public CreateGuild.Response response = new CreateGuild.Response();

		public override string url
		{
			get
			{
				return "api/CreateGuild/";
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
				// A reply of any other type makes the cast yield null, so response is then null
				// rather than holding the earlier object.
				this.response = (value as CreateGuild.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			public Param.PlayStyle playStyle;
			public string guildName;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public List<Param.GuildInfo> guilds;
		}
	}
}
