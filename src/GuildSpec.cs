using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Guild.Specクラス 
/// </summary>
[System.Serializable]
public class GuildSpec 
{
	/// <summary>
	/// 同盟の最大所属ギルド数
	/// </summary>
	public int  MaxMember ;
	/// <summary>
	/// チャットの最大文字数
	/// </summary>
	public int  ChatMaxChar ;
	/// <summary>
	/// チャット1の最大行数
	/// </summary>
	public int  ChatMaxLine ;
	/// <summary>
	/// チャットの送信間隔（秒）
	/// </summary>
	public int  ChatSendInterval ;
	/// <summary>
	/// ①の表示数
	/// </summary>
	public int  ChatVisibleCount ;
	/// <summary>
	/// 削除された旨のコメント
	/// </summary>
	public string  ChatDeleteComment ;
}

/// <summary>
/// Guild.Specながーいリスト 
/// </summary>
public class GuildSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the guild setting rows.
	/// </summary>
	public List<GuildSpec> list = new List<GuildSpec>();
}
