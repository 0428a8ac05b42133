/*
 * Serializable row pairing a rank and threshold with integer RGB components.
 */
using System;

///<summary>
///選手能力基本ランク適用カラー
///選手能力基本ランク基づくカラーを管理するマスターデータ
///</summary>
[Serializable]
public class PlayerParamBasicRankSpec
{
	public int Rank;
	public int Threshold;
	public int ColorR;
	public int ColorG;
	public int ColorB;
}
