/*
 * Fills one pennant quest's icon set from its spec and the player's progress. It looks up the spec
 * by quest id, shows the title and category, and picks the category sprite from its own table.
 * That table uses different sprite names from QuestDefines. The result flag decides whether clear
 * and reward objects are switched.
 */
using System.Collections.Generic;
using Zentenix.Quest;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class QuestEventPennantIconSet : MonoBehaviourExtends
	{
		[System.Serializable]
		public class PennantItem
		{
			public UILabel CategoryLabel;

			public UISprite CategoryIcon;

			public UILabel QuestTitle;

			public UnityEngine.GameObject ClearObj;

			public UnityEngine.GameObject NotClearObj;

			public UnityEngine.GameObject RewardObj;

			public UILabel RewardLabel;
		}

		private const int NoClear = 0;

		public PennantItem pennantItem;

		private readonly Dictionary<PennantQuestCategory, string> getPennantCategorySprite = new Dictionary<PennantQuestCategory, string>
		{
			{
				Zentenix.Quest.PennantQuestCategory.Record,
				"Icon_1"
			},
			{
				Zentenix.Quest.PennantQuestCategory.Ranking,
				"Icon_2"
			},
			{
				Zentenix.Quest.PennantQuestCategory.VictoryNum,
				"Icon_3"
			}
		};

		/// <summary>
		/// The spec lookup by info.questId happens first, and every following line depends on it.
		/// The category index casts the spec's numeric category to the enum, so it must be a key in
		/// the local sprite table.
		/// </summary>
		public void IconSet(bool result, QuestInfo info)
		{
			QuestPennantSpec questPennantSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetQuestPennantSpec(info.questId);
			pennantItem.QuestTitle.text = this.GetText(questPennantSpec.QuestTitle);
			pennantItem.CategoryLabel.text = Zentenix.Quest.QuestDefines.GetPennantCategoryText((Zentenix.Quest.PennantQuestCategory)questPennantSpec.QuestCategory);
			pennantItem.CategoryIcon.spriteName = getPennantCategorySprite[(Zentenix.Quest.PennantQuestCategory)questPennantSpec.QuestCategory];
			// When result is true, any nonzero clear counts as cleared: the reward text is set and
			// ClearObj is shown. Otherwise NotClearObj is shown and RewardObj is hidden. These
			// branches only switch objects one way, so reusing an instance keeps whatever was
			// switched before.
			if (result)
			{
				if (info.clear != 0)
				{
					pennantItem.RewardLabel.text = Zentenix.Quest.QuestDefines.GetQuestPresentText(info.presents);
					pennantItem.ClearObj.SetActive(true);
				}
				else
				{
					pennantItem.NotClearObj.SetActive(true);
					pennantItem.RewardObj.SetActive(false);
				}
			}
			else
			{
				// When result is false, only the reward text is refreshed and no objects are
				// toggled.
				pennantItem.RewardLabel.text = Zentenix.Quest.QuestDefines.GetQuestPresentText(info.presents);
			}
		}
	}
}
