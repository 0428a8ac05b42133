using System.Collections.Generic;
using UnityEngine;

///<summary>
///調整用アパレルチームフォントダウンロードデータリスト
///</summary>
public class UniformTeamFontSpecList : ScriptableObject
{
	//初期化
	public List<UniformTeamFontSpec> list = new List<UniformTeamFontSpec>();
}
