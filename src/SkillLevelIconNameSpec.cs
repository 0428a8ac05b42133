using System;

///<summary>
///スキルランク
///スキルランクのアイコンを管理するマスターデータ
///</summary>
[Serializable]
//<summary>
//スキルランク
//</summary>
//<summary>
//スキルランクアイコン名
//</summary>
public class SkillLevelIconNameSpec
{
	/// <summary>
	/// Maps a skill level to an icon name.
	/// </summary>
	public int Level;
	/// <summary>
	/// A name string that must match an icon.
	/// </summary>
	public string IconName;
}
