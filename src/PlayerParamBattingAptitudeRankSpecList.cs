using System.Collections.Generic;
using UnityEngine;

///<summary>
///選手能力打撃適性ランク設定ダウンロードデータリスト
///</summary>
public class PlayerParamBattingAptitudeRankSpecList : ScriptableObject
{
	//初期化
	public List<PlayerParamBattingAptitudeRankSpec> list = new List<PlayerParamBattingAptitudeRankSpec>();
}
