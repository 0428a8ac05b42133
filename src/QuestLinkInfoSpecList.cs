using System.Collections.Generic;
using UnityEngine;

///<summary>
///クエストリンク情報
///クエストリンク情報のダウンロードデータリスト
///</summary>
public class QuestLinkInfoSpecList : ScriptableObject
{
	//初期化
	public List<QuestLinkInfoSpec> list = new List<QuestLinkInfoSpec>();
}
