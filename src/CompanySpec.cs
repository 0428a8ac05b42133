using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Company.Specクラス 
/// </summary>
[System.Serializable]
public class CompanySpec 
{
	/// <summary>
	/// 企業ID
	/// </summary>
	public int  CompanyId ;
	/// <summary>
	/// 企業名
	/// </summary>
	public string  Name ;
	/// <summary>
	/// 企業種別
	/// </summary>
	public int  Type ;
	/// <summary>
	/// 企業画像１
	/// </summary>
	public string  Image ;
}

/// <summary>
/// Company.Specながーいリスト 
/// </summary>
public class CompanySpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the company rows, keyed by company ID.
	/// </summary>
	public List<CompanySpec> list = new List<CompanySpec>();
}
