using System.Collections.Generic;
using UnityEngine;

///<summary>
///スキルコスト
///スキルコストのデータリスト
///</summary>
public class SkillCostTypeSpecList : ScriptableObject
{
	//初期化
	public List<SkillCostTypeSpec> list = new List<SkillCostTypeSpec>();
}
