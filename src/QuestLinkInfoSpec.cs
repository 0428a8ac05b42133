using System;

///<summary>
///クエストリンク情報
///クエストリンク情報を管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//リンク先ID
//</summary>
//<summary>
//キャプション
//</summary>
public class QuestLinkInfoSpec
{
	/// <summary>
	/// Link ids are ints and captions are strings.
	/// </summary>
	public int QuestLink;
	/// <summary>
	/// The caption is shown for the link id above.
	/// </summary>
	public string Caption;
}
