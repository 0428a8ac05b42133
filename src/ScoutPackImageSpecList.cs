using System.Collections.Generic;
using UnityEngine;

///<summary>
///アイテムパックイメージテーブル
///アイテムパック種類LISTのデータ
///</summary>
public class ScoutPackImageSpecList : ScriptableObject
{
	//初期化
	public List<ScoutPackImageSpec> list = new List<ScoutPackImageSpec>();
}
