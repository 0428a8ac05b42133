using System.Collections.Generic;
using UnityEngine;

///<summary>
///スキルスロット数YP価格
///スキルスロットの数と金額のデータリスト
///</summary>
public class SkillSlotSpecList : ScriptableObject
{
	//初期化
	public List<SkillSlotSpec> list = new List<SkillSlotSpec>();
}
