using System;

///<summary>
///秘書表示ページ定義
///秘書にしゃべらせる文章の使用ページデータ
///</summary>
[Serializable]
//<summary>
//秘書台詞ID
//</summary>
//<summary>
//秘書の台詞表示ページ
//</summary>
//<summary>
//使用する秘書の画像ID
//</summary>
//<summary>
//秘書の台詞が埋め込まれる文章テキストID
//</summary>
public class SecretarySerifPageSpec
{
	/// <summary>
	/// One row per page; SerifId together with Page orders the lines.
	/// </summary>
	public int SerifId;
	public int Page;
	/// <summary>
	/// An image id from SecretaryImageSpec.
	/// </summary>
	public int ImageId;
	/// <summary>
	/// A text id, not the text itself.
	/// </summary>
	public string SerifText;
}
