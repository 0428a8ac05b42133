/*
 * Serializable counts of uses and affected players, plus a high score.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TrainingFieldInfo
	{
		public int useNum;

		public int affectedPlayerNum;

        public int highscore;
	}
}
