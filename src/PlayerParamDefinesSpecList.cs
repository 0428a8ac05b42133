using System.Collections.Generic;
using UnityEngine;

///<summary>
///選手能力定数設定ダウンロードデータリスト
///</summary>
public class PlayerParamDefinesSpecList : ScriptableObject
{
	//初期化
	public List<PlayerParamDefinesSpec> list = new List<PlayerParamDefinesSpec>();
}
