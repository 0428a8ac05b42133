using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// SpecialItemInfo.Specクラス 
/// </summary>
[System.Serializable]
public class SpecialItemInfoSpec 
{
	/// <summary>
	/// アイテムID
	/// </summary>
	public int  ItemId ;
	/// <summary>
	/// 種別
	/// </summary>
	public int  Type ;
	/// <summary>
	/// アイテム名
	/// </summary>
	public string  Name ;
	/// <summary>
	/// プレゼントボックス用画像名
	/// </summary>
	public string  PresentImageFileName ;
	/// <summary>
	/// メダル機能画像名
	/// </summary>
	public string  MedalImageFileName ;
	/// <summary>
	/// ショップ用画像名
	/// </summary>
	public string  ShopImageFileName ;
	/// <summary>
	/// ガチャ用画像名
	/// </summary>
	public string  GachaImageFileName ;
	/// <summary>
	/// ログインボーナス用画像名
	/// </summary>
	public string  LoginBonusImageFileName ;
	/// <summary>
	/// ゲキジャパ用画像名
	/// </summary>
	public string  GekitoJapanImageFileName ;
	/// <summary>
	/// 強化合宿用画像名
	/// </summary>
	public string  TrainingCampImageFileName ;
	/// <summary>
	/// スカウト用画像名
	/// </summary>
	public string  DreamScoutImageFileName ;
	/// <summary>
	/// GVG用画像名
	/// </summary>
	public string  GvgImageFileName ;
	/// <summary>
	/// リスト画像ファイル名
	/// </summary>
	public string  ImageFileName ;
	/// <summary>
	/// アイテム画像ファイル名2
	/// </summary>
	public string  ImageFileName2 ;
}

/// <summary>
/// SpecialItemInfo.Specながーいリスト 
/// </summary>
public class SpecialItemInfoSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the special item rows, keyed by item ID.
	/// </summary>
	public List<SpecialItemInfoSpec> list = new List<SpecialItemInfoSpec>();
}
