/*
 * Starts a special fielder training with an empty request and reads back a status, a score, item
 * ids and FielderTrainingResult entries.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;
	
	public class StartSpecialFielderTraining : ProtocolServiceBase
	{
		public StartSpecialFielderTraining.Request   request  = new StartSpecialFielderTraining.Request();
		public StartSpecialFielderTraining.Response  response = new StartSpecialFielderTraining.Response();

		public override string url { get { return "api/StartSpecialFielderTraining/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get { return response; }
			// as leaves response null for any other response type.
			set { response = value as StartSpecialFielderTraining.Response; }
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int score;
			/// <summary>
			/// itemIds and results are separate lists, and nothing here pairs them by index.
			/// </summary>
			public List<int> itemIds;
			public List<FielderTrainingResult> results;
		}
	}
}
