using System;

///<summary>
///スキルスロット数スキルレアリティ
///スキルスロットに設定できるスキルレアリティを管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//スキルレアリティ
//</summary>
//<summary>
//解放するスロット数
//</summary>
public class SkillRaritySlotNumSpec
{
	/// <summary>
	/// Maps a rarity to the number of slots opened.
	/// </summary>
	public int Rarity;
	/// <summary>
	/// An int count.
	/// </summary>
	public int OpenNum;
}
