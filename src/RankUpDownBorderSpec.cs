using System;

///<summary>
///ランクアップ　ダウンボーダー
///バッジランク別各ランクごとの昇格点・降格点のボーダー
///</summary>
[Serializable]
//<summary>
//B級ランクの昇格ボーダー
//</summary>
//<summary>
//A級ランクの昇格ボーダー
//</summary>
//<summary>
//A級ランクのダウンボーダー
//</summary>
//<summary>
//S級ランクの昇格ボーダー
//</summary>
//<summary>
//S級ランクのダウンボーダー
//</summary>
//<summary>
//SS級ランクのダウンボーダー
//</summary>
public class RankUpDownBorderSpec
{
	/// <summary>
	/// B class has only an up border and SS only a down border, so the end ranks each get one
	/// border.
	/// </summary>
	public int BclassUpBorder;
	public int AclassUpBorder;
	/// <summary>
	/// A and S classes each have both an up and a down border.
	/// </summary>
	public int AclassDownBorder;
	public int SclassUpBorder;
	public int SclassDownBorder;
	public int SsclassDownBorder;
}
