using System.Collections.Generic;
using UnityEngine;

///<summary>
///成功率係数
///留学テーブル
///</summary>
public class AbroadSuccessCorrectionSpecList : ScriptableObject
{
	//初期化
	public List<AbroadSuccessCorrectionSpec> list = new List<AbroadSuccessCorrectionSpec>();
}
