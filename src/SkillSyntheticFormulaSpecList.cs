using System.Collections.Generic;
using UnityEngine;

///<summary>
///スキル生成式（教習所）
///スキルを生成する際に使用するアイテムのデータリスト
///</summary>
public class SkillSyntheticFormulaSpecList : ScriptableObject
{
	//初期化
	public List<SkillSyntheticFormulaSpec> list = new List<SkillSyntheticFormulaSpec>();
}
