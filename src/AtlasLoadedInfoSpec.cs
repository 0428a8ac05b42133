using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// AtlasLoadedInfo.Specクラス 
/// </summary>
[System.Serializable]
public class AtlasLoadedInfoSpec 
{
	/// <summary>
	/// アトラスID
	/// </summary>
	public int  AtlasId ;
	/// <summary>
	/// テクスチャ名
	/// </summary>
	public string  AtlasTextureName ;
}

/// <summary>
/// AtlasLoadedInfo.Specながーいリスト 
/// </summary>
public class AtlasLoadedInfoSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container that holds the loaded rows, one per atlas.
	/// </summary>
	public List<AtlasLoadedInfoSpec> list = new List<AtlasLoadedInfoSpec>();
}
