using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// AtlasLoadedDevices.Specクラス 
/// </summary>
[System.Serializable]
public class AtlasLoadedDevicesSpec 
{
	/// <summary>
	/// 機種ID
	/// </summary>
	public int  DeviceId ;
	/// <summary>
	/// 機種名
	/// </summary>
	public string  DeviceName ;
}

/// <summary>
/// AtlasLoadedDevices.Specながーいリスト 
/// </summary>
public class AtlasLoadedDevicesSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container filled from master data; rows keep their load order.
	/// </summary>
	public List<AtlasLoadedDevicesSpec> list = new List<AtlasLoadedDevicesSpec>();
}
