using System;

///<summary>
///POIN出現確率設定
///POIN出現確率値を管理するマスターデータ
///</summary>
[Serializable]
//<summary>
//出現ID
//</summary>
//<summary>
//0POIN
//</summary>
//<summary>
//1POIN
//</summary>
//<summary>
//2POIN
//</summary>
//<summary>
//3POIN
//</summary>
//<summary>
//4POIN
//</summary>
//<summary>
//デバッグ用説明
//</summary>
public class ScoutPerAppearProbabilitySpec
{
	/// <summary>
	/// The key for one distribution of outcomes.
	/// </summary>
	public int AppearId;
	/// <summary>
	/// Appear0 to Appear4 are int weights for outcomes 0 to 4; their sum is not fixed by this
	/// class.
	/// </summary>
	public int Appear0;
	public int Appear1;
	public int Appear2;
	public int Appear3;
	public int Appear4;
	/// <summary>
	/// A label only, not used as a key.
	/// </summary>
	public string AppearName;
}
