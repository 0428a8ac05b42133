/*
 * Groups a card set id, special set info, set spec and development info. Unlike similar holders,
 * opdevInfo has no derived cache.
 */
using System;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	[Serializable]
	public class TrainingCardDrawerData
	{
		//各種API などから受け取った生情報
		public int cardSetId;
		public SpecialTrainingCardSetInfo spInfo;
		public TrainingCardSetSpec cardSetSpec;
		private OriginalPlayerDevelopmentInfo _opdevInfo;
		public OriginalPlayerDevelopmentInfo opdevInfo
		{
			get { return _opdevInfo; }
			set { _opdevInfo = value; }
		}
	}
}
