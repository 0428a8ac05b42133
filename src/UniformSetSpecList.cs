using System.Collections.Generic;
using UnityEngine;

///<summary>
///調整用アパレルセットダウンロードデータリスト
///</summary>
public class UniformSetSpecList : ScriptableObject
{
	//初期化
	public List<UniformSetSpec> list = new List<UniformSetSpec>();
}
