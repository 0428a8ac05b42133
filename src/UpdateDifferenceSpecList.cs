/*
 * Stores a ScriptableObject list of rows with an UpdateDate string, an AssetbundleName string and
 * an int Type.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UpdateDifferenceSpec
{
	public string UpdateDate;
	public string AssetbundleName;
	public int Type;
}

public class UpdateDifferenceSpecList : ScriptableObject
{
	public List<UpdateDifferenceSpec> list = new List<UpdateDifferenceSpec> ();

}
