/*
 * Serializable row type and ScriptableObject list for skill material type groups, each with an id,
 * a name and five material type numbers held in separate fields.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// SkillMaterialTypeGroup.Specクラス 
/// </summary>
[System.Serializable]
public class SkillMaterialTypeGroupSpec 
{
	public int  GroupId ;
	public string  Name ;
	public int  MaterialType1 ;
	public int  MaterialType2 ;
	public int  MaterialType3 ;
	public int  MaterialType4 ;
	public int  MaterialType5 ;
}

/// <summary>
/// SkillMaterialTypeGroup.Specながーいリスト 
/// </summary>
public class SkillMaterialTypeGroupSpecList : ScriptableObject
{
	public List<SkillMaterialTypeGroupSpec> list = new List<SkillMaterialTypeGroupSpec>();
}
