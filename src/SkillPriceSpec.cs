using System;

///<summary>
///スキルSP価格
///リサイクル時に手に入るSPの一覧を管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//ランク
//</summary>
//<summary>
//リサイクル時に得られるSP
//</summary>
//<summary>
//売却時に得られるSP
//</summary>
//<summary>
//交換に必要なSP
//</summary>
public class SkillPriceSpec
{
	/// <summary>
	/// One row per rank, with SP for each action.
	/// </summary>
	public int Rank;
	public int RecycleSp;
	/// <summary>
	/// Recycle, sell and exchange SP are kept separate.
	/// </summary>
	public int PassSp;
	public int ChangeSp;
}
