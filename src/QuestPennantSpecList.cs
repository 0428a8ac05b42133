using System.Collections.Generic;
using UnityEngine;

///<summary>
///ペナントクエスト
///ペナントクエストを管理している
///</summary>
public class QuestPennantSpecList : ScriptableObject
{
	//初期化
	public List<QuestPennantSpec> list = new List<QuestPennantSpec>();
}
