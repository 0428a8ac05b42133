using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// ItemCategory.Specクラス 
/// </summary>
[System.Serializable]
public class ItemCategorySpec 
{
	/// <summary>
	/// カテゴリ
	/// </summary>
	public int  Category ;
	/// <summary>
	/// 表示順番
	/// </summary>
	public int  OrderNo ;
	/// <summary>
	/// 名称
	/// </summary>
	public string  Name ;
}

/// <summary>
/// ItemCategory.Specながーいリスト 
/// </summary>
public class ItemCategorySpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the item category rows; OrderNo sets the display order.
	/// </summary>
	public List<ItemCategorySpec> list = new List<ItemCategorySpec>();
}
