using System.Collections.Generic;
using UnityEngine;

///<summary>
///選手能力守備適性ランク設定ダウンロードデータリスト
///</summary>
public class PlayerParamFieldingAptitudeRankSpecList : ScriptableObject
{
	//初期化
	public List<PlayerParamFieldingAptitudeRankSpec> list = new List<PlayerParamFieldingAptitudeRankSpec>();
}
