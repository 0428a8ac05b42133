using System.Collections.Generic;
using UnityEngine;

///<summary>
///調整用アパレル実体ダウンロードデータリスト
///</summary>
public class UniformRealSpecList : ScriptableObject
{
	//初期化
	public List<UniformRealSpec> list = new List<UniformRealSpec>();
}
