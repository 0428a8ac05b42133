using System.Collections.Generic;
using UnityEngine;

///<summary>
///選手能力投手適正ランク設定ダウンロードデータリスト
///</summary>
public class PlayerParamPitchingAptitudeRankSpecList : ScriptableObject
{
	//初期化
	public List<PlayerParamPitchingAptitudeRankSpec> list = new List<PlayerParamPitchingAptitudeRankSpec>();
}
