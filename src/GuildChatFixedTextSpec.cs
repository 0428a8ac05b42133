using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// GuildChatFixedText.Specクラス 
/// </summary>
[System.Serializable]
public class GuildChatFixedTextSpec 
{
	/// <summary>
	/// 定型文ID
	/// </summary>
	public int  FixedTextId ;
	/// <summary>
	/// 定型文
	/// </summary>
	public string  Text ;
}

/// <summary>
/// GuildChatFixedText.Specながーいリスト 
/// </summary>
public class GuildChatFixedTextSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the fixed chat text rows, keyed by text ID.
	/// </summary>
	public List<GuildChatFixedTextSpec> list = new List<GuildChatFixedTextSpec>();
}
