using System.Collections.Generic;
using UnityEngine;

///<summary>
///達成報酬得テーブル
///達成報酬のデータリスト
///</summary>
public class QuestAchievementsSpecList : ScriptableObject
{
	//初期化
	public List<QuestAchievementsSpec> list = new List<QuestAchievementsSpec>();
}
