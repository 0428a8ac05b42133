using System;

///<summary>
///個別素材ランク
///素材のランクを管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//個別素材ＩＤ
//</summary>
//<summary>
//スキル種別
//</summary>
public class SkillMaterialLevelSpec
{
	/// <summary>
	/// Keyed by material id.
	/// </summary>
	public int SkillMaterialId;
	public int Category;
	/// <summary>
	/// The category, type and level of the material.
	/// </summary>
	public int MaterialType;
	public int Level;
}
