using System.Collections.Generic;
using UnityEngine;

///<summary>
///費用算出係数
///留学テーブル
///</summary>
public class AbroadCostCorrectionSpecList : ScriptableObject
{
	//初期化
	public List<AbroadCostCorrectionSpec> list = new List<AbroadCostCorrectionSpec>();
}
