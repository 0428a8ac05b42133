using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// AtlasLoadedSetting.Specクラス 
/// </summary>
[System.Serializable]
public class AtlasLoadedSettingSpec 
{
	/// <summary>
	/// 設定ID
	/// </summary>
	public int  Settingid ;
	/// <summary>
	/// PC用
	/// </summary>
	public int  Settingpc ;
	/// <summary>
	/// iOS用
	/// </summary>
	public int  Settingios ;
	/// <summary>
	/// Android用
	/// </summary>
	public int  Settingandroid ;
}

/// <summary>
/// AtlasLoadedSetting.Specながーいリスト 
/// </summary>
public class AtlasLoadedSettingSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the setting rows; each row has one value per platform.
	/// </summary>
	public List<AtlasLoadedSettingSpec> list = new List<AtlasLoadedSettingSpec>();
}
