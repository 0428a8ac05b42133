using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// ProtocolHost.Specクラス 
/// </summary>
[System.Serializable]
public class ProtocolHostSpec 
{
	/// <summary>
	/// プロトコル名
	/// </summary>
	public string  ProtocolName ;
	/// <summary>
	/// パターンJson番号
	/// </summary>
	public int  HostPattern ;
}

/// <summary>
/// ProtocolHost.Specながーいリスト 
/// </summary>
public class ProtocolHostSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container linking each protocol name to a host pattern number.
	/// </summary>
	public List<ProtocolHostSpec> list = new List<ProtocolHostSpec>();
}
