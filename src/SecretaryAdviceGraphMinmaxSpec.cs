using System;

///<summary>
///秘書のアドバイスモノサシ設定
///秘書のアドバイスのモノサシ用最大値・最小値を管理するマスターデータ
///</summary>
[Serializable]
//<summary>
//エリアタイプ
//※追加したらコード要修正です
//</summary>
public class SecretaryAdviceGraphMinmaxSpec
{
	/// <summary>
	/// Per the comment above, adding a new type needs matching code elsewhere.
	/// </summary>
	public int Type;
	/// <summary>
	/// Integer bounds for the scale of one area type.
	/// </summary>
	public int MinValue;
	public int MaxValue;
}
