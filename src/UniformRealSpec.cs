using System;

///<summary>
///調整用アパレル実体
///調整用アパレル実体
///</summary>
[Serializable]
//<summary>
//アパレル実体ID
//</summary>
//<summary>
//ホームユニフォームに使用するテクスチャ名
//</summary>
//<summary>
//同上
//</summary>
//<summary>
//右腕の上付き帽に使用するテクスチャ名
//</summary>
//<summary>
//左腕の上付き帽に使用するテクスチャ名
//</summary>
//<summary>
//ビジターの上付き帽に使用するテクスチャ名
//</summary>
//<summary>
//同上
//</summary>
//<summary>
//ホームユニフォームの前面背番号の色IDを引くのに使用するID
//</summary>
//<summary>
//ホームユニフォームの前面背番号のX座標の色IDを引くのに使用するID
//</summary>
//<summary>
//ホームユニフォームの前面背番号のY座標の色IDを引くのに使用するID
//</summary>
//<summary>
//ビジターユニフォームの前面背番号のX座標の色IDを引くのに使用するID
//</summary>
//<summary>
//同上
//</summary>
//<summary>
//同上
//</summary>
//<summary>
//1色目のキャッチャー装備の色R
//</summary>
//<summary>
//同上
//</summary>
//<summary>
//同上
//</summary>
//<summary>
//2色目のキャッチャー装備の色R
//</summary>
//<summary>
//同上
//</summary>
//<summary>
//同上
//</summary>
//<summary>
//アンダーシャツの色R
//</summary>
//<summary>
//同上
//</summary>
//<summary>
//同上
//</summary>
//<summary>
//胴ロゴの色R
//</summary>
//<summary>
//同上
//</summary>
//<summary>
//同上
//</summary>
//<summary>
//ホームユニフォームの背面背番号用フォントに使用するテクスチャ名
//</summary>
//<summary>
//ビジターユニフォームの背面背番号用フォントに使用するテクスチャ名
//</summary>
//<summary>
//ホームユニフォームの背面背番号用名前フォントに使用するテクスチャ名
//</summary>
//<summary>
//ビジターユニフォームの背面背番号用名前フォントに使用するテクスチャ名
//</summary>
//<summary>
//背面背番号用フォントかがすめの量
//</summary>
//<summary>
//背面背番号用名前フォントかがすめの量
//</summary>
//<summary>
//光沢の設定
//</summary>
public class UniformRealSpec
{
	/// <summary>
	/// Public fields only: Unity serializes these by name into the list asset, so renaming one
	/// silently loses its stored data.
	/// </summary>
	public int UniformId;
	/// <summary>
	/// Home and Visitor fields come in pairs; keep each pair together when adding a new uniform
	/// part.
	/// </summary>
	public string UniformHome;
	public string UniformVisitor;
	/// <summary>
	/// R and L name the right and left texture, each with a home and a visitor variant.
	/// </summary>
	public string CapRHome;
	public string CapLHome;
	public string CapRVisitor;
	public string CapLVisitor;
	/// <summary>
	/// These are ids used to look up a colour, not colour values themselves.
	/// </summary>
	public int FrontNumberHome;
	public int FrontNumberVisitor;
	/// <summary>
	/// Position fields are whole numbers; any scaling to screen or texture space happens where they
	/// are read.
	/// </summary>
	public int FrontNumberPosxHome;
	public int FrontNumberPosyHome;
	public int FrontNumberPosxVisitor;
	public int FrontNumberPosyVisitor;
	/// <summary>
	/// Each colour is split into separate R, G and B ints in that order, three per colour, with no
	/// alpha channel.
	/// </summary>
	public int CatcherColor1stR;
	public int CatcherColor1stG;
	public int CatcherColor1stB;
	public int CatcherColor2ndR;
	public int CatcherColor2ndG;
	public int CatcherColor2ndB;
	public int UnderColorR;
	public int UnderColorG;
	public int UnderColorB;
	public int LogoColorR;
	public int LogoColorG;
	public int LogoColorB;
	/// <summary>
	/// Font texture names, as distinct from the colour ids stored above.
	/// </summary>
	public string BackfontHome;
	public string BackfontVisitor;
	public string NamefontHome;
	public string NamefontVisitor;
	/// <summary>
	/// Int amount per side, home and visitor, as with the other paired fields.
	/// </summary>
	public int BackfontStraightHome;
	public int BackfontStraightVisitor;
	/// <summary>
	/// A single value shared by home and visitor.
	/// </summary>
	public int HelmetLuster;
}
