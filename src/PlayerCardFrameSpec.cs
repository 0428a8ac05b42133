using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// PlayerCardFrame.Specクラス 
/// </summary>
[System.Serializable]
public class PlayerCardFrameSpec 
{
	/// <summary>
	/// サービス区分
	/// </summary>
	public int  Category ;
	/// <summary>
	/// タイプ
	/// </summary>
	public int  PlayerType ;
	/// <summary>
	/// チームNo
	/// </summary>
	public int  TeamNo ;
	/// <summary>
	/// 大サイズ枠（1段用）
	/// </summary>
	public string  BigCardFrame1 ;
	/// <summary>
	/// 大サイズ枠（2段用）
	/// </summary>
	public string  BigCardFrame2 ;
}

/// <summary>
/// PlayerCardFrame.Specながーいリスト 
/// </summary>
public class PlayerCardFrameSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the card frame rows, keyed by category, type and team.
	/// </summary>
	public List<PlayerCardFrameSpec> list = new List<PlayerCardFrameSpec>();
}
