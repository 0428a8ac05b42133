using System.Collections.Generic;
using UnityEngine;

///<summary>
///留学センター
///留学テーブル
///</summary>
public class AbroadCenterSpecList : ScriptableObject
{
	//初期化
	public List<AbroadCenterSpec> list = new List<AbroadCenterSpec>();
}
