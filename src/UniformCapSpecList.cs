using System.Collections.Generic;
using UnityEngine;

///<summary>
///調整用アパレル帽ダウンロードデータリスト
///</summary>
public class UniformCapSpecList : ScriptableObject
{
	//初期化
	public List<UniformCapSpec> list = new List<UniformCapSpec>();
}
