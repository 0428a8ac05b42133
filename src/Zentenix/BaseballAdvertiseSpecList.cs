/*
 * ScriptableObject holding advertise data per owner level. Both lookups scan from the last entry
 * backward and take the first whose ownerLevel is at or below the given level. With entries at
 * levels 1, 3 and 5, level 4 selects the level-3 entry, and level 0 selects none.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	// 野球場広告データリスト
	public class BaseballAdvertiseSpecList : ScriptableObject
	{
		public List<Data> companyDataList = new List<Data>();

		/// <summary>企業IDテクスチャーを取得: スタジアムレベルに対応した値を取得に切り替え</summary>
		public string GetTextureName(int level)
		{
			for (int i = companyDataList.Count - 1; i >= 0; i--)
			{
				if (companyDataList[i].ownerLevel <= level)
				{
					return companyDataList[i].atlasTextureName;
				}
			}

			return string.Empty;
		}

		/// <summary>企業IDリスト取得</summary>
		public List<int> GetCompanyIdList(int level)
		{
			for (int i = companyDataList.Count - 1; i >= 0; i--)
			{
				if (companyDataList[i].ownerLevel <= level)
				{
					return companyDataList[i].companyIdList;
				}
			}
			// The no-match case returns a new empty list, which the importer treats as nothing to
			// do.
			return new List<int>();
		}
	
		/// <summary>データクラス</summary>
		[System.Serializable]
		public class Data
		{
			public int ownerLevel;

			//モバイル版で用いる企業IDから作られたテクスチャ用
			public string atlasTextureName;

			public List<int> companyIdList;
		}
	} // class BaseballAdvertiseSpecList

} // namespace Zentenix
