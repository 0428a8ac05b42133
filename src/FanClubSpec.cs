using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// FanClub.Specクラス 
/// </summary>
[System.Serializable]
public class FanClubSpec 
{
	/// <summary>
	/// レべル
	/// </summary>
	public int  Level ;
	/// <summary>
	/// 同時実行プラン数
	/// </summary>
	public int  PracticablePlanNum ;
	/// <summary>
	/// 同時実行プラン種類数
	/// </summary>
	public int  PracticablePlanTypeNum ;
	/// <summary>
	/// プランレベル数
	/// </summary>
	public int  PlanLvNum ;
	/// <summary>
	/// 同時実行グッズプラン数
	/// </summary>
	public int  PracticableGoodsPlanNum ;
	/// <summary>
	/// 同時実行イベントプラン数
	/// </summary>
	public int  PracticableEventPlanNum ;
	/// <summary>
	/// ファン増加上昇具合（インデックス値）
	/// </summary>
	public long  SubscriptionGrownupIndex ;
	/// <summary>
	/// ファン人数上昇値（最低）
	/// </summary>
	public int  SubscriptionMin ;
	/// <summary>
	/// ファン人数上昇値（最高）
	/// </summary>
	public int  SubscriptionMax ;
	/// <summary>
	/// 試合観戦来客長の上昇具合（インデックス値）
	/// </summary>
	public long  FanAttendanceGrownupIndex ;
	/// <summary>
	/// 試合観戦来客長の上限値（最低）
	/// </summary>
	public int  FanAttendanceMin ;
	/// <summary>
	/// 試合観戦来客長の上限値（最高）
	/// </summary>
	public int  FanAttendanceMax ;
	/// <summary>
	/// 収入の上昇具合（インデックス値）
	/// </summary>
	public long  FanIncomeGrownupIndex ;
	/// <summary>
	/// 収入の上昇値（最低）
	/// </summary>
	public int  FanIncomeMin ;
	/// <summary>
	/// 収入の上昇値（最高）
	/// </summary>
	public int  FanIncomeMax ;
}

/// <summary>
/// FanClub.Specながーいリスト 
/// </summary>
public class FanClubSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the fan club rows, one per level; the growth indexes are stored as long.
	/// </summary>
	public List<FanClubSpec> list = new List<FanClubSpec>();
}
