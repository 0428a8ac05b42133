using System.Collections.Generic;
using UnityEngine;

///<summary>
///スキルタイプ名
///スキルタイプ名のデータリスト
///</summary>
public class SkillTypeNameSpecList : ScriptableObject
{
	//初期化
	public List<SkillTypeNameSpec> list = new List<SkillTypeNameSpec>();
}
