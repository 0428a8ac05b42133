/*
 * Requests the build-facility sets for one facility category from
 * api/GetBuildFacilityListEveryCategory/. It sends categoryId and receives a status with the
 * sub-category facility sets.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetBuildFacilityListEveryCategory:ProtocolServiceBase
	{
		public GetBuildFacilityListEveryCategory.Request request = new GetBuildFacilityListEveryCategory.Request ();
		public GetBuildFacilityListEveryCategory.Response response = new GetBuildFacilityListEveryCategory.Response ();

		public override string url { get { return "api/GetBuildFacilityListEveryCategory/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				// Assigned through the base-class property; the as cast yields null for any other
				// response type.
				response = (value as GetBuildFacilityListEveryCategory.Response);
			}
		}

        [Serializable]
		public class Request:ProtocolRequest
		{
			/// <summary>
			/// If the caller does not assign it, the request carries the int default of 0.
			/// </summary>
			public Int32 categoryId;                                   //!< 対象施設カテゴリID
		}

        [Serializable]
        public class Response : ProtocolResponse
		{
			//シリアライズ対象
			public Int32 status;                                                         //!< ステータス
            public List<Zentenix.ProtocolService.Param.SubCategoryFacilityList> subCategoryFacilities;
																	 //!<施設カテゴリーセットリスト一覧情報
		}
	}
}
