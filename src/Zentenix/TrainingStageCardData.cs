/*
 * Bundles one training card's server info with its card spec and its set spec.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	[Serializable]
	public class TrainingStageCardData
	{
		//各種API などから受け取った生情報
		public Zentenix.ProtocolService.Param.TrainingCardInfo cardInfo;
		public TrainingCardSpec cardSpec;
		public TrainingCardSetSpec cardSetSpec;
	}
}
