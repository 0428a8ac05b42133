using System.Collections.Generic;
using UnityEngine;

///<summary>
///潜在能力情報
///潜在能力情報のダウンロードデータリスト
///規定数に満たない
///</summary>
public class PotentialInfoSpecList : ScriptableObject
{
	//初期化
	public List<PotentialInfoSpec> list = new List<PotentialInfoSpec>();
}
