using System.Collections.Generic;
using UnityEngine;

///<summary>
///スロット解放条件
///スキル種別ごとのスロットの解放のデータリスト
///</summary>
public class SkillSlotTypeSpecList : ScriptableObject
{
	//初期化
	public List<SkillSlotTypeSpec> list = new List<SkillSlotTypeSpec>();
}
