using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// FanPlanningList.Specクラス 
/// </summary>
[System.Serializable]
public class FanPlanningListSpec 
{
	/// <summary>
	/// プランID
	/// </summary>
	public int  PlanId ;
	/// <summary>
	/// 名称
	/// </summary>
	public string  Name ;
	/// <summary>
	/// カテゴリ
	/// </summary>
	public int  Category ;
	/// <summary>
	/// プランレベル値
	/// </summary>
	public int  Level ;
	/// <summary>
	/// 所要時間
	/// </summary>
	public int  InstLevel ;
	/// <summary>
	/// 勝利時、YP増減値
	/// </summary>
	public int  WinYp ;
	/// <summary>
	/// 勝利時、ファンクラブ増減値
	/// </summary>
	public int  WinFanClub ;
	/// <summary>
	/// 勝利時、プレイヤー人気増減数
	/// </summary>
	public int  WinPlayerPopularityNum ;
	/// <summary>
	/// 勝利時、プレイヤー人気増減が起きる確率
	/// </summary>
	public int  WinPlayerPopularity ;
	/// <summary>
	/// 勝利時、アイテムID増減値
	/// </summary>
	public int  WinItemId ;
	/// <summary>
	/// 勝利時、アイテム増減数
	/// </summary>
	public int  WinItem ;
	/// <summary>
	/// 敗北時、YP増減値
	/// </summary>
	public int  LoseYp ;
	/// <summary>
	/// 敗北時、ファンクラブ増減値
	/// </summary>
	public int  LoseFanClub ;
	/// <summary>
	/// 敗北時、プレイヤー人気増減数
	/// </summary>
	public int  LosePlayerPopularityNum ;
	/// <summary>
	/// 敗北時、プレイヤー人気増減が起きる確率
	/// </summary>
	public int  LosePlayerPopularity ;
	/// <summary>
	/// 敗北時、アイテムID増減値
	/// </summary>
	public int  LoseItemId ;
	/// <summary>
	/// 敗北時、アイテム増減数
	/// </summary>
	public int  LoseItem ;
	/// <summary>
	/// プラン選択時画像ID
	/// </summary>
	public string  ImageId ;
}

/// <summary>
/// FanPlanningList.Specながーいリスト 
/// </summary>
public class FanPlanningListSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the fan plan rows, keyed by plan ID and level.
	/// </summary>
	public List<FanPlanningListSpec> list = new List<FanPlanningListSpec>();
}
