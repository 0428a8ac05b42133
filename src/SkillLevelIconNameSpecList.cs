using System.Collections.Generic;
using UnityEngine;

///<summary>
///スキルランク
///スキルランクのアイコンのデータリスト
///</summary>
public class SkillLevelIconNameSpecList : ScriptableObject
{
	//初期化
	public List<SkillLevelIconNameSpec> list = new List<SkillLevelIconNameSpec>();
}
