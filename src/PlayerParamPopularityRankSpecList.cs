using System.Collections.Generic;
using UnityEngine;

///<summary>
///選手能力人気度ランク設定ダウンロードデータリスト
///</summary>
public class PlayerParamPopularityRankSpecList : ScriptableObject
{
	//初期化
	public List<PlayerParamPopularityRankSpec> list = new List<PlayerParamPopularityRankSpec>();
}
