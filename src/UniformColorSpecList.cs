using System.Collections.Generic;
using UnityEngine;

///<summary>
///調整用アパレルカラーダウンロードデータリスト
///</summary>
public class UniformColorSpecList : ScriptableObject
{
	//初期化
	public List<UniformColorSpec> list = new List<UniformColorSpec>();
}
