using System.Collections.Generic;
using UnityEngine;

///<summary>
///スキルスロット数スキルレアリティ
///スキルスロットのデータリスト
///</summary>
public class SkillRaritySlotNumSpecList : ScriptableObject
{
	//初期化
	public List<SkillRaritySlotNumSpec> list = new List<SkillRaritySlotNumSpec>();
}
