using System.Collections.Generic;
using UnityEngine;

///<summary>
///スカウトセンター設定
///スカウトセンターのチケット日数制限データリスト
///</summary>
public class ScoutCenterSpecList : ScriptableObject
{
	//初期化
	public List<ScoutCenterSpec> list = new List<ScoutCenterSpec>();
}
