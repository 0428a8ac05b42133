using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// CostupTicket.Specクラス 
/// </summary>
[System.Serializable]
public class CostupTicketSpec 
{
	/// <summary>
	/// アイテムID
	/// </summary>
	public int  ItemId ;
	/// <summary>
	/// 上昇値
	/// </summary>
	public int  UpVal ;
	/// <summary>
	/// 効果日数
	/// </summary>
	public int  EffectDays ;
	/// <summary>
	/// 限界日数
	/// </summary>
	public int  LimitDays ;
}

/// <summary>
/// CostupTicket.Specながーいリスト 
/// </summary>
public class CostupTicketSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the cost-up ticket rows, keyed by item ID.
	/// </summary>
	public List<CostupTicketSpec> list = new List<CostupTicketSpec>();
}
