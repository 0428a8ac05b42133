using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// GuildChatStamp.Specクラス 
/// </summary>
[System.Serializable]
public class GuildChatStampSpec 
{
	/// <summary>
	/// スタンプID
	/// </summary>
	public int  StampId ;
	/// <summary>
	/// 並び順
	/// </summary>
	public int  Priority ;
	/// <summary>
	/// 名前
	/// </summary>
	public string  Text ;
	/// <summary>
	/// アセット名
	/// </summary>
	public string  AssetName ;
	/// <summary>
	/// 開始日時
	/// </summary>
	public string  EnableAt ;
	/// <summary>
	/// 終了日時
	/// </summary>
	public string  DisableAt ;
}

/// <summary>
/// GuildChatStamp.Specながーいリスト 
/// </summary>
public class GuildChatStampSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the stamp rows; the start and end times are kept as strings, not parsed
	/// dates.
	/// </summary>
	public List<GuildChatStampSpec> list = new List<GuildChatStampSpec>();
}
