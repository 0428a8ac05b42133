using System.Collections.Generic;
using UnityEngine;

///<summary>
///調整用アパレルユニフォームダウンロードデータリスト
///</summary>
public class UniformSpecList : ScriptableObject
{
	//初期化
	public List<UniformSpec> list = new List<UniformSpec>();
}
