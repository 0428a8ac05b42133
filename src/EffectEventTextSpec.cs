using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// EffectEventText.Specクラス 
/// </summary>
[System.Serializable]
public class EffectEventTextSpec 
{
	/// <summary>
	/// 演出イベントID
	/// </summary>
	public int  EventEffectId ;
	/// <summary>
	/// テキストID
	/// </summary>
	public string  TextId ;
}

/// <summary>
/// EffectEventText.Specながーいリスト 
/// </summary>
public class EffectEventTextSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container linking each effect event ID to a text ID.
	/// </summary>
	public List<EffectEventTextSpec> list = new List<EffectEventTextSpec>();
}
