using System;

///<summary>
///1日クエスト
///１日クエストで取得できる報酬データを管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//クエストランク
//</summary>
//<summary>
//ガシャ引きが出来る回数
//</summary>
//<summary>
//獲得YP
//</summary>
//<summary>
//獲得スキルポイント
//</summary>
//<summary>
//獲得道具ガシャポイント
//</summary>
//<summary>
//獲得選手ガシャポイント
//</summary>
//<summary>
//獲得監督ガシャポイント
//</summary>
public class QuestLimitDataSpec
{
	/// <summary>
	/// One row per quest rank.
	/// </summary>
	public int QuestLv;
	/// <summary>
	/// The number of draws allowed per day at this rank.
	/// </summary>
	public int LotDailyNum;
	/// <summary>
	/// Long, while the other rewards are int.
	/// </summary>
	public long RewardYp;
	public int RewardSp;
	/// <summary>
	/// Gacha points for items, players and managers come in three separate fields.
	/// </summary>
	public int RewardItem;
	public int RewardPlayer;
	public int RewardManager;
}
