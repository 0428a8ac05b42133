/*
 * Defines the call at api/GetFacilityDetail/, which sends one town item ID and returns that
 * facility's kind, type, level and description. It also returns the costs to build, move and level
 * it up, its current effects and its compatibility data. As in the other calls, request is filled
 * before sending, and response can be replaced through the responseObject setter.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetFacilityDetail : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			public long townItemId;		//設備のID
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;				// 処理結果
			public int facilityId;			// 施設id
			public int facilityKind;		// 施設種別
			public int facilityType;		// 施設タイプ
			public string explanation; 		// 施設説明文
			public int level; 				// レベル
			public BuildCost buildCost;		// 建設コスト	
			public MoveCost moveCost;		// 引越コスト	
			public LevelupCost levelCost; 	// レベルアップコスト	
			public List<Effects> effects;	// 現在の効果	
			public int buildStatus; 		// 建設ステータス	
			/// <summary>
			/// facilityCompatibility and compatibilityEffect carry the same Japanese label but have
			/// different element types, so check the type before choosing one.
			/// </summary>
			public List<FacilityCompatibility> facilityCompatibility;	//施設相性情報
			public List<HomeTownCompatibilityEffect> homeTownCompatibilityEffect;	//本拠地×施設相性情報
			public List<CompatibilityEffect> compatibilityEffect;	//施設相性情報
			public int specialOffer;		//特別オファー有無
			public int offerYp;				//オファー時所有YP
			public List<int> effectId;		//効果対象ID情報
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFacilityDetail()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFacilityDetail/";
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
