/*
 * Binds the api/GetBuildFacilityList/ endpoint to a parameterless request and to a response
 * holding a status and a list of facility-list entries.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetBuildFacilityList:ProtocolServiceBase
	{
		public GetBuildFacilityList.Request request = new GetBuildFacilityList.Request ();
		/// <summary>
		/// Starts as an empty response, so status reads 0 and facilityLists is null until a real
		/// response is assigned.
		/// </summary>
		public GetBuildFacilityList.Response response = new GetBuildFacilityList.Response ();

		public override string url { get { return "api/GetBuildFacilityList/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				// Because of the as cast, a value of another response type sets this to null.
				response = (value as GetBuildFacilityList.Response);
			}
		}

        [Serializable]
		public class Request:ProtocolRequest
		{
		}

        [Serializable]
		public class Response:ProtocolResponse
		{
			//シリアライズ対象
			public Int32 status;                                                  //!< ステータス
            public List<Param.FacilityLists> facilityLists;               //!< 施設リスト一覧情報
		}
	}
}
