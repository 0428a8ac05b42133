using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// ErrorCode.Specクラス 
/// </summary>
[System.Serializable]
public class ErrorCodeSpec 
{
	/// <summary>
	/// ステータスID
	/// </summary>
	public int  StatusId ;
	/// <summary>
	/// テキストID
	/// </summary>
	public string  TextId ;
	/// <summary>
	/// ダイアログ番号
	/// </summary>
	public int  Dialog ;
	/// <summary>
	/// ステータス毎の処理
	/// </summary>
	public int  SpecificOperation ;
}

/// <summary>
/// ErrorCode.Specながーいリスト 
/// </summary>
public class ErrorCodeSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the error code rows, keyed by status ID.
	/// </summary>
	public List<ErrorCodeSpec> list = new List<ErrorCodeSpec>();
}
