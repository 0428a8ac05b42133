using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// ExclusionModel.Specクラス 
/// </summary>
[System.Serializable]
public class ExclusionModelSpec 
{
	/// <summary>
	/// モデルID
	/// </summary>
	public int  ModelId ;
	/// <summary>
	/// ファイル名
	/// </summary>
	public string  ModelName ;
}

/// <summary>
/// ExclusionModel.Specながーいリスト 
/// </summary>
public class ExclusionModelSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the excluded model rows, keyed by model ID.
	/// </summary>
	public List<ExclusionModelSpec> list = new List<ExclusionModelSpec>();
}
