using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// ExciteMatchPracticeVictoryReward.Specクラス 
/// </summary>
[System.Serializable]
public class ExciteMatchPracticeVictoryRewardSpec 
{
	/// <summary>
	/// 試合勝数
	/// </summary>
	public int  WinTeamNum ;
	/// <summary>
	/// 説明文
	/// </summary>
	public string  Name ;
	/// <summary>
	/// 報酬マスタID
	/// </summary>
	public int  RewardId ;
}

/// <summary>
/// ExciteMatchPracticeVictoryReward.Specながーいリスト 
/// </summary>
public class ExciteMatchPracticeVictoryRewardSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the reward rows, one per number of wins.
	/// </summary>
	public List<ExciteMatchPracticeVictoryRewardSpec> list = new List<ExciteMatchPracticeVictoryRewardSpec>();
}
