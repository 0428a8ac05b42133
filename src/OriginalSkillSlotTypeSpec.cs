using System;

///<summary>
///通常スキルタイプ
///通常スキルタイプを管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//スキルタイプ
//</summary>
public class OriginalSkillSlotTypeSpec
{
	/// <summary>
	/// Only lists the allowed skill type values.
	/// </summary>
	public int SkillType;
}
