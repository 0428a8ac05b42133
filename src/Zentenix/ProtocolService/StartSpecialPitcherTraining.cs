/*
 * Pitcher counterpart of StartSpecialFielderTraining, with the same empty request and response
 * shape but PitcherTrainingResult entries.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;

	public class StartSpecialPitcherTraining : ProtocolServiceBase
	{
		public StartSpecialPitcherTraining.Request request   	= new StartSpecialPitcherTraining.Request();
		public StartSpecialPitcherTraining.Response response   = new StartSpecialPitcherTraining.Response();

		public override string url { get { return "api/StartSpecialPitcherTraining/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject { 
			get { return response; }
			// Assigning another response type through as sets response to null.
			set { response = value as StartSpecialPitcherTraining.Response; }
		}

		/// <summary>
		/// The empty Request adds no fields to ProtocolRequest, so there is nothing to fill in
		/// before a call.
		/// </summary>
		[Serializable]
		public class Request : ProtocolRequest
		{
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			/// <summary>
			/// score is a single int that sits alongside the results list.
			/// </summary>
			public int score;
			public List<int> itemIds;
			public List<PitcherTrainingResult> results;
		}
	}
}
