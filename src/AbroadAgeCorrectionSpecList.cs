using System.Collections.Generic;
using UnityEngine;

///<summary>
///年齢補正値
///留学テーブル
///</summary>
public class AbroadAgeCorrectionSpecList : ScriptableObject
{
	//初期化
	public List<AbroadAgeCorrectionSpec> list = new List<AbroadAgeCorrectionSpec>();
}
