using System.Collections.Generic;
using UnityEngine;

///<summary>
///ランクアップ　ダウンボーダーダウンロードデータリスト
///</summary>
public class RankUpDownBorderSpecList : ScriptableObject
{
	//初期化
	public List<RankUpDownBorderSpec> list = new List<RankUpDownBorderSpec>();
}
