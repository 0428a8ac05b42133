using System.Collections.Generic;
using UnityEngine;

///<summary>
///1日クエスト
///1日クエストのデータリスト
///</summary>
public class QuestLimitDataSpecList : ScriptableObject
{
	//初期化
	public List<QuestLimitDataSpec> list = new List<QuestLimitDataSpec>();
}
