using System.Collections.Generic;
using UnityEngine;

///<summary>
///育成クエスト条件設定
///育成クエストのダウンロードデータリスト
///</summary>
public class QuestRookieSpecList : ScriptableObject
{
	//初期化
	public List<QuestRookieSpec> list = new List<QuestRookieSpec>();
}
