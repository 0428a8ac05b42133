using System;

///<summary>
///スキルタイプ名
///スキルタイプ名を管理するマスターデータ
///</summary>
[Serializable]
//<summary>
//スキルのタイプ
//</summary>
public class SkillTypeNameSpec
{
	/// <summary>
	/// Maps a type to a text id.
	/// </summary>
	public int Type;
	/// <summary>
	/// A text id, not the display name itself.
	/// </summary>
	public string NameId;
}
