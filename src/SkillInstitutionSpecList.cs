using System.Collections.Generic;
using UnityEngine;

///<summary>
///スキル教習所
///発生させることの出来るスキルのランクのデータリスト
///</summary>
public class SkillInstitutionSpecList : ScriptableObject
{
	//初期化
	public List<SkillInstitutionSpec> list = new List<SkillInstitutionSpec>();
}
