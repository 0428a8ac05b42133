/*
 * Plays a training camp roulette for a trainerType, with a useAllTrainer flag. It reads back
 * training results, item counts, bonus time, an exp rate, point info and trainer times.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;
	
	public class PlayTrainingCampRoullet : ProtocolServiceBase
	{
		public PlayTrainingCampRoullet.Request   request  = new PlayTrainingCampRoullet.Request();
		public PlayTrainingCampRoullet.Response  response = new PlayTrainingCampRoullet.Response();

		public override string url { get { return "api/PlayTrainingCampRoullet/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject { 
			get { return response; }
			// as leaves response null if it is handed another response type.
			set { response = value as PlayTrainingCampRoullet.Response; }
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
			public int trainerType;
			public int useAllTrainer;
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int trainerType;
			public List<TrainingCampTrainingResult> trainingResultList;
			public int protainNum;
			/// <summary>
			/// bonusTimeRemaingSec is an int, while the two trainer time fields are longs.
			/// </summary>
			public int bonusTimeRemaingSec;
			/// <summary>
			/// expUpRate is the only double in this response.
			/// </summary>
			public double expUpRate;
			public int needProtainNum;
			public int needTsukuroTamaNum;
			public PointInfo pointInfo;
			public long trainerAppearanceTime;
			public long trainerTotalAppearanceTime;
			public int useTrainerNum;
		}
	}
}
