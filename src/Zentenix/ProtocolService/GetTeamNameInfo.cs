/*
 * Declares the team name lookup call, which sends a list of team IDs and receives a list of
 * TeamNameInfo entries. The held Request and Response are exposed through the overridden
 * properties, and the setter stores null on a type mismatch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetTeamNameInfo : ProtocolServiceBase {

		public GetTeamNameInfo.Request request = new GetTeamNameInfo.Request();

		public GetTeamNameInfo.Response response = new GetTeamNameInfo.Response();

		public GetTeamNameInfo() {
		}

		public override string url {
			get {
				return "api/GetTeamNameInfo/";
			}
		}

		public override ProtocolRequest requestObject {
			get {
				return request;
			}
		}

		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				response = value as GetTeamNameInfo.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// Null until a caller assigns a list, since nothing here creates one.
			/// </summary>
			public List<long> teamIdList; 		// チームIDリスト
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 								// ステータス
			public List<TeamNameInfo> teamNameList; 		// チーム情報
		}
	}
}
