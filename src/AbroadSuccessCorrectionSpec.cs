using System;

///<summary>
///成功率係数
///留学時の成功率計算で使用する各種係数をまとめたマスターデータ
///</summary>
[Serializable]
//<summary>
//成功率小
//</summary>
//<summary>
//成功率中
//</summary>
//<summary>
//成功率大
//</summary>
//<summary>
//爆発
//</summary>
//<summary>
//成功率計算で用いるランダム係数【最小】
//</summary>
//<summary>
//成功率計算で用いるランダム係数【最大】
//</summary>
public class AbroadSuccessCorrectionSpec
{
	/// <summary>
	/// Three success tiers plus an explosion value.
	/// </summary>
	public double SuccessMin;
	public double SuccessMiddle;
	public double SuccessMax;
	public double SuccessExplosion;
	/// <summary>
	/// RandomLow and RandomHigh bound a random factor in the success calculation; RandomLow is
	/// expected to be at most RandomHigh.
	/// </summary>
	public double RandomLow;
	public double RandomHigh;
}
