using System.Collections.Generic;
using UnityEngine;

///<summary>
///テーブル
///留学テーブル
///</summary>
public class AbroadPlaceSpecList : ScriptableObject
{
	//初期化
	public List<AbroadPlaceSpec> list = new List<AbroadPlaceSpec>();
}
