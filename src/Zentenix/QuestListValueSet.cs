/*
 * Fills one row of a quest list and reports the row's detail and shortcut button presses through
 * two delegates. The three type-specific setters (pennant, rookie, achievement) prepare their
 * extra fields and then call ListParamSet for the shared fields. ListParamSet handles the reward
 * text, title, progress counter and clear icon. For Rookie and Daily rows it also sets up the
 * buttons.
 */
using System;
using Zentenix.Quest;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class QuestListValueSet : MonoBehaviourExtends
	{
		[System.Serializable]
		public class Widget
		{
			public UILabel QuestLabel;

			public UILabel PresentNum;

			public UISprite PresentIcon;

			public UnityEngine.GameObject ClearIcon;

			public UILabel CounterLabel;

			public UIButton Detail;

			public UIButton Shortcut;

			public UILabel ShortcutLabel;
		}

		[System.Serializable]
		public class PennantItem
		{
			public UILabel CategoryLabel;

			public UISprite CategoryIcon;

			public UILabel QuestDetail;
		}

		public Widget questItem;

		public PennantItem pennantItem;

		public UnityEngine.GameObject[] categorys;

		public QuestType listItemType;

		public FacilityType facilityType;

		public UILabel achieveDetailLabel;

		private string questDetai;

		public Action<QuestType, string, string> PanelDetailButtonAct;

		public Action<FacilityType> ShortcutButtonAct;

		/// <summary>
		/// Wildcards are set before the matching GetText calls so the templates can use the values.
		/// The detail text is kept in questDetai for DetailButtonClick. The progress counter is
		/// written only for non-pennant rows.
		/// </summary>
		public void ListParamSet(QuestInfo info, string detail, string title, int shortcutId = 0)
		{
			SetWildCard(TextWildCard.ALPH_257, info.achievementMax.ToString());
			questDetai = this.GetText(detail);
			questItem.PresentNum.text = Zentenix.Quest.QuestDefines.GetQuestPresentText(info.presents);
			questItem.QuestLabel.text = this.GetText(title);
			if (listItemType != QuestType.Pennant)
			{
				SetWildCard(TextWildCard.ALPH_255, info.currentAchievement.ToString());
				SetWildCard(TextWildCard.ALPH_256, info.achievementMax.ToString());
				questItem.CounterLabel.text = this.GetText(TextId.QUEST_PROGRESS_WC);
			}
			if (info.clear > 0)
			{
				questItem.ClearIcon.SetActive(true);
			}
			else
			{
				questItem.ClearIcon.SetActive(false);
			}
			// Only Rookie and Daily rows wire their buttons, and a cleared row hides its shortcut.
			// shortcutId must be a FacilityType key in QuestDefines.getFacilityName, or the lookup
			// throws. With the default of 0, FacilityType value 0 must also be in that table.
			if (listItemType == QuestType.Rookie || listItemType == QuestType.Daily)
			{
				if (info.clear > 0)
				{
					questItem.Shortcut.gameObject.SetActive(false);
				}
				EventDelegate.Add(questItem.Detail.onClick, DetailButtonClick);
				EventDelegate.Add(questItem.Shortcut.onClick, ShortcutButtonClick);
				facilityType = (FacilityType)shortcutId;
				MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.RANK_NAME, Zentenix.Quest.QuestDefines.getFacilityName[(FacilityType)shortcutId]);
				questItem.ShortcutLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.QUEST_LINK);
			}
		}

		public void PennantListSet(QuestInfo info, QuestPennantSpec spec)
		{
			pennantItem.QuestDetail.text = this.GetText(spec.QuestDetail);
			pennantItem.CategoryLabel.text = Zentenix.Quest.QuestDefines.GetPennantCategoryText((Zentenix.Quest.PennantQuestCategory)spec.QuestCategory);
			pennantItem.CategoryIcon.spriteName = Zentenix.Quest.QuestDefines.GetPennantCategoryMark((Zentenix.Quest.PennantQuestCategory)spec.QuestCategory);
			// The pennant row passes an empty detail and the default shortcut id.
			ListParamSet(info, string.Empty, spec.QuestTitle);
		}

		public void RookieListSet(QuestInfo info, QuestRookieSpec spec)
		{
			// spec.QuestCategory indexes categorys directly, so it must lie within the array's
			// bounds.
			categorys[spec.QuestCategory].SetActive(true);
			ListParamSet(info, spec.QuestDetail, spec.QuestTitle, spec.ShortcutLink);
		}

		public void AchievementListSet(QuestInfo info, QuestAchievementsSpec spec)
		{
			categorys[spec.QuestCategory].SetActive(true);
			SetWildCard(TextWildCard.ALPH_257, info.achievementMax.ToString());
			// ListParamSet runs with an empty title first. The label is then overwritten with the
			// title, the level text and info.questLv joined together, so this order must be kept.
			ListParamSet(info, spec.QuestDetail, string.Empty);
			achieveDetailLabel.text = this.GetText(spec.QuestDetail);
			questItem.QuestLabel.text = this.GetText(spec.QuestTitle) + " " + this.GetText(TextId.COMM_PARAMETER_LEVEL) + info.questLv;
		}

		private void DetailButtonClick()
		{
			// Reports the label text as currently shown, which for achievement rows includes the
			// level. The delegate must be assigned before any click.
			PanelDetailButtonAct(listItemType, questItem.QuestLabel.text, questDetai);
		}

		private void ShortcutButtonClick()
		{
			ShortcutButtonAct(facilityType);
		}
	}
}
