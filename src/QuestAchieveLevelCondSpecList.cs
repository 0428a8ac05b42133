using System.Collections.Generic;
using UnityEngine;

///<summary>
///達成報酬レベル条件計算式設定
///達成報酬レベル条件計算式リスト
///</summary>
public class QuestAchieveLevelCondSpecList : ScriptableObject
{
	//初期化
	public List<QuestAchieveLevelCondSpec> list = new List<QuestAchieveLevelCondSpec>();
}
