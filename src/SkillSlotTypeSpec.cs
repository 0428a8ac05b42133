using System;

///<summary>
///スロット解放条件
///スキル種別ごとのスロットの解放条件を管理したマスターデータ
///</summary>
[Serializable]
//<summary>
//スキルタイプ
//</summary>
public class SkillSlotTypeSpec
{
	/// <summary>
	/// Keyed by skill type together with slot number.
	/// </summary>
	public int SkillType;
	public int SlotNo;
	/// <summary>
	/// SlotCond is a condition code and SlotVal its value.
	/// </summary>
	public int SlotCond;
	public int SlotVal;
}
