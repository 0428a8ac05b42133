/*
 * Serializable team side of a viewed match, with name, manager card, a ViewMatchPlayer list, color
 * and training ids, and a UniformInfo.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	[Serializable]
	public class ViewMatchTeam
	{
		public string teamName;
		public int managerCardId;
		public List<ViewMatchPlayer> players;
		public List<int> teamcolorNos; // チームカラーID
		public List<int> trainingIds; // トレーニング用特殊効果ID
		public UniformInfo uniform; // ユニフォーム情報
	}
}
