using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// GuildActiveTimeText.Specクラス 
/// </summary>
[System.Serializable]
public class GuildActiveTimeTextSpec 
{
	/// <summary>
	/// プレイ時間（分）
	/// </summary>
	public int  Activetime ;
	/// <summary>
	/// プレイ状況
	/// </summary>
	public string  Activetimetext ;
}

/// <summary>
/// GuildActiveTimeText.Specながーいリスト 
/// </summary>
public class GuildActiveTimeTextSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container linking each play time in minutes to a status text.
	/// </summary>
	public List<GuildActiveTimeTextSpec> list = new List<GuildActiveTimeTextSpec>();
}
