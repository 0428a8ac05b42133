/*
 * Declares the task info call, which sends an empty request and receives a task list, point info
 * and a daily frame limit. requestObject and responseObject return the held instances, and the
 * setter stores null for any other response type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetTaskInfo : ProtocolServiceBase {

		public GetTaskInfo.Request request = new GetTaskInfo.Request();

		public GetTaskInfo.Response response = new GetTaskInfo.Response();

		public GetTaskInfo() {
		}

		public override string url {
			get {
				return "api/GetTaskInfo/";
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
				response = value as GetTaskInfo.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 						    // ステータス
            public List<TaskInfo> taskInfo; 		    // タスク情報一覧
			public PointInfo pointInfo; 				// ポイント情報
			/// <summary>
			/// maxFrameNum arrives separately from taskInfo, so nothing here limits the list length
			/// by it.
			/// </summary>
			public int maxFrameNum; 				    // 最大枠数（1日）
			
		}

	}
}
