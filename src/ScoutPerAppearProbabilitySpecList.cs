using System.Collections.Generic;
using UnityEngine;

///<summary>
///POIN出現確率設定
///POIN出現確率値リスト
///</summary>
public class ScoutPerAppearProbabilitySpecList : ScriptableObject
{
	//初期化
	public List<ScoutPerAppearProbabilitySpec> list = new List<ScoutPerAppearProbabilitySpec>();
}
