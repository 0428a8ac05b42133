using System.Collections.Generic;
using UnityEngine;

///<summary>
///選手能力基本ランク適用カラーダウンロードデータリスト
///</summary>
public class PlayerParamBasicRankSpecList : ScriptableObject
{
	//初期化
	public List<PlayerParamBasicRankSpec> list = new List<PlayerParamBasicRankSpec>();
}
