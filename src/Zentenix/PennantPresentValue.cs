/*
 * Shows one reward tier: a rank badge for placements 1 to 9, and up to PresentLabels.Count reward
 * item names.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;

namespace Zentenix
{
/// <summary>
/// パネル 順位(景品枠)
/// </summary>
public class PennantPresentValue : MonoBehaviourExtends
{
	public UISprite RankSprite;
	public List<UILabel> PresentLabels;

	Dictionary<int, string> RankSpriteNameList = new Dictionary<int, string>(){
		{ 1, "Get_1st" },
		{ 2, "Get_2nd" },
		{ 3, "Get_3rd" },
		{ 4, "Get_4th" },
		{ 5, "Get_5th" },
		{ 6, "Get_6th" },
		{ 7, "Get_7th" },
		{ 8, "Get_8th" },
		{ 9, "Get_9th" },
	};

	/// <summary>
	/// スタート処理
	/// </summary>
	void Start ()
	{
	}
	
	/// <summary>
	/// アップデート処理
	/// </summary>
	void Update ()
	{
	}

	public bool SetValue(Zentenix.ProtocolService.Param.RewardItemInfo info)
	{
		// A rank outside 1–9 returns false before anything is written, so the sprite and labels
		// keep their previous content.
		if( !RankSpriteNameList.ContainsKey(info.no)){return false;}
		RankSprite.spriteName = RankSpriteNameList[info.no];
		// 表示
		int i = 0;
		foreach(var x in PresentLabels)
		{
			x.text = string.Empty;
			// Labels beyond the item count are left empty because i stops advancing here; items
			// beyond the label count are never shown.
			if(info.item.Count <= i){ continue; }
			x.text = MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName( (Zentenix.Define.CommonDefine.PresentType)info.item[i].type,
			                                                                          info.item[i].id,
			                                                                          info.item[i].num
			                                                                        );
			i++;
		}

		return true;
	}
}
}
