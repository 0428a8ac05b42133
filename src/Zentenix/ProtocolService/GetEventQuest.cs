/*
 * Loads event quest data for one questType and returns an update time string and a list of quest
 * info entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetEventQuest : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			/// <summary>
			/// Defaults to 0 when not set.
			/// </summary>
			public int questType;
		}
		/// <summary>
		/// updateTime is a string, so any comparison with the normal event info time needs parsing
		/// by the caller.
		/// </summary>
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;

		    //情報status更新時間(クエスト通常イベント情報と共通)
		    public string updateTime;

            //クエスト情報
		    public List<Param.QuestInfo> eventQuestInfo;
		}
		public override string url
		{
			get
			{
				return "api/GetEventQuest/";
			}
		}
		public Request request = new Request();
		public Response response = new Response();
		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		public override ProtocolResponse responseObject
		{
			set 
			{
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
