/*
 * Training stage state: stamina, the drawn card set, and two lists of stage card data for cards
 * and results.
 */
using System;
using System.Collections.Generic;
namespace Zentenix
{
	[Serializable]
	public class TrainingStageData
	{
		public int stamina;
		public TrainingCardDrawerData cardData;
		public List<Zentenix.TrainingStageCardData> cardList;
		public List<Zentenix.TrainingStageCardData> resultLog;
	}
}
