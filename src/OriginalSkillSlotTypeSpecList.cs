using System.Collections.Generic;
using UnityEngine;

///<summary>
///通常スキルタイプ
///通常スキルタイプのデータリスト
///</summary>
public class OriginalSkillSlotTypeSpecList : ScriptableObject
{
	//初期化
	public List<OriginalSkillSlotTypeSpec> list = new List<OriginalSkillSlotTypeSpec>();
}
