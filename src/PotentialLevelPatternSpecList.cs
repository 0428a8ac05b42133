using System.Collections.Generic;
using UnityEngine;

///<summary>
///潜在能力レベルパターン設定
///選手のタイプごとにレベル決定パターンのダウンロードデータリスト
///</summary>
public class PotentialLevelPatternSpecList : ScriptableObject
{
	//初期化
	public List<PotentialLevelPatternSpec> list = new List<PotentialLevelPatternSpec>();
}
