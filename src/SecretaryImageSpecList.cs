using System.Collections.Generic;
using UnityEngine;

///<summary>
///秘書ID
///秘書アイコンのデータリスト
///</summary>
public class SecretaryImageSpecList : ScriptableObject
{
	//初期化
	public List<SecretaryImageSpec> list = new List<SecretaryImageSpec>();
}
