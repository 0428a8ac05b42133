using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 建物のプレハブを保持するクラス
	/// </summary>
	public class BuildingPrefabManager : PrefabStocker  
	{
	}
}
