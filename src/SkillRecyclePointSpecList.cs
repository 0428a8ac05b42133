using System.Collections.Generic;
using UnityEngine;

///<summary>
///スキルのリサイクル
///リサイクルポイントのデータリスト
///</summary>
public class SkillRecyclePointSpecList : ScriptableObject
{
	//初期化
	public List<SkillRecyclePointSpec> list = new List<SkillRecyclePointSpec>();
}
