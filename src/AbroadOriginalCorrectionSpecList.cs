using System.Collections.Generic;
using UnityEngine;

///<summary>
///オリジナル化係数
///留学テーブル
///</summary>
public class AbroadOriginalCorrectionSpecList : ScriptableObject
{
	//初期化
	public List<AbroadOriginalCorrectionSpec> list = new List<AbroadOriginalCorrectionSpec>();
}
