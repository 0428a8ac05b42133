/*
 * Plain option-screen data: a static map from option list position to the text id of that entry's
 * title, a push setting pair, and a property bag. The property bag's constructor sets every field
 * to zero, an empty string or an empty list, so none of them starts out null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Zentenix.Define.Option
{
	/// <summary>
	/// Keys 0 to 7 are the positions that OptionListItem.SetData looks up. Any other index throws
	/// KeyNotFoundException there.
	/// </summary>
	public class OptionDefines
	{
		// オプション一覧のタイトルリスト
		public static Dictionary<int, string> OptionListTitleDic = new Dictionary<int, string>
		{
			{ 0, TextId.OPTION_BUTTON_SOUND },
			{ 1, TextId.OPTION_BUTTON_SUPPORT },
			{ 2, TextId.OPTION_BUTTON_PUSHNOTICE },
			{ 3, TextId.OPTION_BUTTON_PASSWORD },
			{ 4, TextId.OPTION_BUTTON_LICENSE },
			{ 5, TextId.OPTION_BUTTON_ACCEPTANCE },
			{ 6, TextId.OPTION_BUTTON_GRAPHICS },
			{ 7, TextId.OPTION_CUSTOMERCODE_CODE },
		};
	}

	public class PushInfo
	{
		public int Type;
		public int Enable;
	}

	public class OptionDataProperty
	{
		public long customerCode;
		public string pcSupportUrl;
		public string mobileSupportUrl;
		public string takeOverPassword;
		public List<int> pushInfos;
		public int passwordButtonEnable;
		public int campaignButtonEnable;
		public int isYto2ItemStatus;
		public int isYtsItemStatus;
		public int consumptionYc;
		public int acquisitionYc;
		
		public OptionDataProperty()
		{
			customerCode = 0;
			pcSupportUrl = string.Empty;
			mobileSupportUrl = string.Empty;
			takeOverPassword = string.Empty;
			pushInfos = new List<int>();
			passwordButtonEnable = 0;
			campaignButtonEnable = 0;
			isYto2ItemStatus = 0;
			isYtsItemStatus = 0;
			consumptionYc = 0;
			acquisitionYc = 0;
		}
	}
}
