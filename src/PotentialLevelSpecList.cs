using System.Collections.Generic;
using UnityEngine;

///<summary>
///潜在能力レベル設定
///潜在能力のレベル出現パターンのダウンロードデータリスト
///</summary>
public class PotentialLevelSpecList : ScriptableObject
{
	//初期化
	public List<PotentialLevelSpec> list = new List<PotentialLevelSpec>();
}
