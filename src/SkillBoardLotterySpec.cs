using System;

///<summary>
///スキルボード抽選テーブル
///スキルボードの抽選率を管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//マスに指定する抽選ＩＤ
//</summary>
//<summary>
//スキルID
//</summary>
//<summary>
//最終的な確率（割合）
//</summary>
public class SkillBoardLotterySpec
{
	/// <summary>
	/// Several rows share a RandomId, and each gives one skill's share.
	/// </summary>
	public int RandomId;
	public int SkillId;
	/// <summary>
	/// Int weights; a draw uses the weights of all rows sharing a RandomId.
	/// </summary>
	public int Rate;
}
