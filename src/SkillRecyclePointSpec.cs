using System;

///<summary>
///スキルのリサイクル
///リサイクルポイントを管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//ランク
//</summary>
//<summary>
//スキルポイント
//</summary>
public class SkillRecyclePointSpec
{
	/// <summary>
	/// SP gained by rank.
	/// </summary>
	public int Rank;
	/// <summary>
	/// An int amount.
	/// </summary>
	public int Sp;
}
