using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Item.Specクラス 
/// </summary>
[System.Serializable]
public class ItemSpec 
{
	/// <summary>
	/// アイテムID
	/// </summary>
	public int  Id ;
	/// <summary>
	/// 種別
	/// </summary>
	public int  Type ;
	/// <summary>
	/// カテゴリ
	/// </summary>
	public int  Category ;
	/// <summary>
	/// 表示順番
	/// </summary>
	public int  ViewOrderNo ;
	/// <summary>
	/// 名前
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
	/// インマク/ゲキジャパ用画像名
	/// </summary>
	public string  GekitoJapanImageFileName ;
	/// <summary>
	/// キャンプ/強化合宿用画像名
	/// </summary>
	public string  TrainingCampImageFileName ;
	/// <summary>
	/// スカウト/ドリスカ用画像名
	/// </summary>
	public string  DreamScoutImageFileName ;
	/// <summary>
	/// GVG用画像名
	/// </summary>
	public string  GvgImageFileName ;
	/// <summary>
	/// アイテム画像ファイル名
	/// </summary>
	public string  ImageName ;
	/// <summary>
	/// アイテム画像ファイル名2
	/// </summary>
	public string  ImageName2 ;
}

/// <summary>
/// Item.Specながーいリスト 
/// </summary>
public class ItemSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the item rows; a single item has several image names, one per screen.
	/// </summary>
	public List<ItemSpec> list = new List<ItemSpec>();
}
