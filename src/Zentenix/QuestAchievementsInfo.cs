/*
 * Holds the quest lists per quest type and the related flags. SetQuestInfo stores a list by type
 * (for Daily it also formats the end time), and GetQuestInfoType returns the list for a type and
 * also caches it in questInfomations. GetNoClearRookieQuestInfo counts uncleared rookie quests per
 * category using the quest specs from ApplicationModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Quest;

namespace Zentenix
{
	/// <summary>
	/// クエスト情報
	/// </summary>
	public class QuestAchievementsInfo
	{
		public bool isRookieClear { get; private set; }
		public List<QuestInfo> rookieQuestInfo { get; private set; }
		public List<QuestInfo> dailyQuestInfo { get; private set; }
		public List<QuestInfo> pennantQuestInfo { get; private set; }
		public List<QuestInfo> achievementsQuestInfo { get; private set; }
		public string dailyQuestEndTime { get; private set; }
		/// <summary>
		/// Holds whichever list GetQuestInfoType returned last; any type not in the switch leaves
		/// it unchanged.
		/// </summary>
		public List<QuestInfo> questInfomations;
		public bool shortCut { get; private set; }

		public QuestAchievementsInfo()
		{
			ResetQuestInfo();
		}

		/// <summary>
		/// Reset
		/// </summary>
		public void ResetQuestInfo()
		{
			isRookieClear = false;
			rookieQuestInfo = null;
			dailyQuestInfo = null;
			pennantQuestInfo = null;
			achievementsQuestInfo = null;
			questInfomations = null;
			shortCut = false;
		}

		/// <summary>
		/// Set
		/// </summary>
		public void SetQuestInfo(List<QuestInfo> infos, QuestType type, string timer = null)
		{
			switch (type) {
			case QuestType.Rookie:
				rookieQuestInfo = infos;
				break;
			case QuestType.Daily:
				// timer must be a non-null "HH:mm:ss" string or ParseExact throws. For example
				// "14:30:00" is stored as "14:30".
				var dateString = timer;
				string format = "HH:mm:ss";
				var dateTime = System.DateTime.ParseExact(dateString, format, null);
				dailyQuestEndTime = dateTime.ToString("HH:mm");
				dailyQuestInfo = infos;
				break;
			case QuestType.Pennant:
				pennantQuestInfo = infos;
				break;
			case QuestType.Achievements:
				achievementsQuestInfo = infos;
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// GetQuestInfoType
		/// </summary>
		/// <param name="type">Type.</param>
		public List<QuestInfo> GetQuestInfoType(QuestType type)
		{
			switch (type) {
			case QuestType.Rookie:
				questInfomations = rookieQuestInfo;
				break;
			case QuestType.Daily:
				questInfomations = dailyQuestInfo;
				break;
			case QuestType.Pennant:
				questInfomations = pennantQuestInfo;
				break;
			case QuestType.Achievements:
				questInfomations = achievementsQuestInfo;
				break;
			default:

				break;
			}
			return questInfomations;
		}

		/// <summary>
		/// SetRookie
		/// </summary>
		/// <param name="response">Response.</param>
		public void SetRookieCheck(GetQuestInfo.Response response)
		{
			//ルーキークエスト終了チェック
			if (response.rookieQuestClear > 0) {
				isRookieClear = true;
			} else {
				isRookieClear = false;
			}
		}

		/// <summary>
		/// 未クリアの新人クエスト結果を受け取る
		/// </summary>
		public List<int> GetNoClearRookieQuestInfo()
		{
			//未クリアの新人クエスト探索
			var noClearQuestCategory = new List<int>();
			// This call also overwrites questInfomations with the rookie list.
			var rookieQuestList = GetQuestInfoType(QuestType.Rookie);
			if (rookieQuestList == null) {
				//新人クエストを取得しない画面はnull返す
				return noClearQuestCategory;
			}
			int cnt = 0;
			// Yields one count per category index from 0 to COUNT - 1. With COUNT 4 and rookie
			// quests of category 0 (uncleared), 0 (cleared) and 2 (uncleared), the result is [1,
			// 0, 1, 0].
			for (int i = 0; i < (int)RookieQuestCategory.COUNT; i++) {

				foreach (var info in rookieQuestList) {
					//クエストマスタの取得 t_quest_category_rookie
					var questRookieSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetQuestRookieSpec(info.questId);
					//１種ずつリストに追加する（４種）
					if (questRookieSpec.QuestCategory != i) {
						continue;
					}

					//クエスト情報リストから指定idのデータを取得  t_quest_rookie_section
					//未クリアの数を数える
					if (info.clear < 1) {
						cnt++;
						continue;
					}
				}
				noClearQuestCategory.Add(cnt);
				cnt = 0;
			}
			return noClearQuestCategory;
		}

		/// <summary>
		/// ショートカットした
		/// </summary>
		public void SetShortCut()
		{
			shortCut = true;
		}


	}
}
