using System;

///<summary>
///潜在能力情報
///潜在能力情報を管理するマスターデータ
///規定数に満たない
///</summary>
[Serializable]
//<summary>
//潜在能力ごとの一意の値
//</summary>
//<summary>
//潜在能力のレベル
//</summary>
//<summary>
//表示に関わるオプション
//000：（通常生成時に出現しない）
//001：候補、保有潜在能力に載る場合がある
//002：ドラフトのみ
//003：ドラフトのみ
//004：課金宇野独占
//005：（現在は対象なし）
//006：特殊陽仁天井
//255：（未サポート）
//</summary>
//<summary>
//ソート順の指定
//</summary>
//<summary>
//名前のTextID
//</summary>
//<summary>
//説明文のTextID
//</summary>
public class PotentialInfoSpec
{
	/// <summary>
	/// A potential can appear once per level, so PotentialId alone is not unique across rows.
	/// </summary>
	public int PotentialId;
	public int Level;
	/// <summary>
	/// The codes are listed in the comment above; codes missing from that list have no listed
	/// meaning.
	/// </summary>
	public int DispOption;
	/// <summary>
	/// Only orders the display and does not affect generation.
	/// </summary>
	public int Sort;
	/// <summary>
	/// Both name fields are text ids resolved elsewhere, not text to display.
	/// </summary>
	public string TextIdName;
	public string TextIdDescription;
}
