/*
 * Static helpers for a player's skill slots: they build skill data from the player's skill ids,
 * pick a slot type from rarity flags, map slot types to lock sprites, and lay out the slot UI.
 * SetSkillSlotInfo works in three passes. First it sets lock and empty markers on the four normal
 * slots from the rarity's open count. Next it sets the extended slots from extendSkillList. Last
 * it shows each equipped skill in the slot matching its list position. All state lives in the
 * caller's SkillItem objects and their GameObjects.
 */
using UnityEngine;
using System.Collections.Generic;

using Zentenix.Define;
using Zentenix.Define.Skill;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class SkillSlotUtility : MonoBehaviourExtends
	{
		private void Start()
		{
		}

		private void Update()
		{
		}

		// pi.skillList のスペック情報からスキルデータを作成.
		public static List<SkillDataProperty> GetSkillDataProperty(PlayerInfoExtends piEx)
		{
			List<SkillDataProperty> pe = new List<SkillDataProperty>();
			// Adds one entry per skill id, with a blank property for unknown ids, so positions
			// stay aligned with skillList.
			foreach (int id in piEx.playerInfo.skillList)
			{
				SkillInfoSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec(id);
				if (spec != null)
				{
					pe.Add(SkillDefines.CreateSkillDataProperty(spec));
				}
				else
				{
					pe.Add(new SkillDataProperty());
				}
			}
			return pe;
		}

		//	類稀性からスキルスロットのスペック情報を取り出す.
		public static int GetSkillSlotType(PlayerInfo info)
		{
			// Checks run in priority order: legend, then revival, then rare 7, then an original
			// player id. For example, legend set together with rare 7 gives LEGEND.
			int skillSlotType = (int) SkillSlotType.Type.DEFAULT;
			if (info.legend != 0)
			{
				skillSlotType = (int) SkillSlotType.Type.LEGEND;
			}
			else if (info.revival != 0)
			{
				//	レジェンドと被ることは無いので、elseで記述.
				skillSlotType = (int) SkillSlotType.Type.REVIVAL;
			}
			else if (info.rare == 7)
			{
				skillSlotType = (int) SkillSlotType.Type.OPB;
			}
			else if (info.originalPlayerId != 0)
			{
				skillSlotType = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalSkillSlotType();
			}
			return skillSlotType;
		}

		//	スキルのロック画像を取り出す.
		public static string GetSkillLockSpriteName(SkillSlotType.Type slotType)
		{
			if (slotType == SkillSlotType.Type.DEFAULT)
			{
				return "UIparts_button_icon_lock_4";
			}
			if (slotType == SkillSlotType.Type.LEGEND)
			{
				return "UIparts_button_icon_lock_5";
			}
			if (slotType == SkillSlotType.Type.REVIVAL)
			{
				return "UIparts_button_icon_lock_4_2";
			}
			if (slotType == SkillSlotType.Type.OPB)
			{
				return "UIparts_button_icon_lock_6";
			}
			if (slotType == SkillSlotType.Type.ORIGINALCARD)
			{
				return "UIparts_button_icon_lock_7";
			}
			// Types without a sprite here, such as NORMAL, get an empty name.
			return string.Empty;
		}

		[System.Serializable]
		public class SkillItem
		{
			public GameObject EmptyObj;

			public GameObject LockObj;

			public UISprite SkillIcon;

			public UISprite LevelIcon;
		}


		public static void SetSkillSlotInfo(PlayerInfo info, List<SkillDataProperty> skills, List<SkillItem> EquipSkills)
		{
			SkillRaritySlotNumSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillRaritySlotNumSpec(info.rare);
			// Example: an openNum of 2 shows the empty marker on slots 0 and 1 and the lock on
			// slots 2 and 3. Every icon in slots 0 to 3 is hidden first.
			int openNum = spec.OpenNum;
			// 通常スキル.
			for (int i = 0; i < 4; i++)
			{
				if (i < openNum)
				{
					if (EquipSkills[i].LockObj != null)
					{
						EquipSkills[i].LockObj.SetActive(false);
					}
					if (EquipSkills[i].EmptyObj != null)
					{
						EquipSkills[i].EmptyObj.SetActive(true);
					}
				}
				else
				{
					if (EquipSkills[i].LockObj != null)
					{
						EquipSkills[i].LockObj.SetActive(true);
					}
					if (EquipSkills[i].EmptyObj != null)
					{
						EquipSkills[i].EmptyObj.SetActive(false);
					}
				}
				// 設定されていない場合は外す.
				if (EquipSkills[i].SkillIcon != null)
				{
					EquipSkills[i].SkillIcon.gameObject.SetActive(false);
				}
			}
			// 特別スロットに表示されるスキルの連動表示.
			if (info.extendSkillList != null)
			{
				for (int k = 0; k < info.extendSkillList.Count; k++)
				{
					// Extended entry k drives slot 4+k, so EquipSkills must hold at least 4 plus
					// the list's count.
					int index = 4 + k;
					// Slots without a lock object are skipped, since the parent to show or hide is
					// reached through it.
					if (EquipSkills[index].LockObj == null)
					{
						continue;
					}
					GameObject slotParent = EquipSkills[index].LockObj.transform.parent.gameObject;
					SkillSlotType.Type opneType = (SkillSlotType.Type) info.extendSkillList[k].condition;
					// 通常なのにEXTENDのhackチェック.
					if (opneType == SkillSlotType.Type.NORMAL)
					{
						// A NORMAL condition hides the whole slot, including its parent.
						slotParent.SetActive(false);
						continue;
					}
					// 表示に設定.
					slotParent.SetActive(true);
					// スキルスロットが開いているスペックになっているかチェック.
					if (info.extendSkillList[k].openSlot == 1)
					{
						// 装備が解放されている状態.
						EquipSkills[index].LockObj.SetActive(false);
						if (EquipSkills[index].EmptyObj != null)
						{
							EquipSkills[index].EmptyObj.SetActive(true);
						}
					}
					else
					{
						// 特殊スキルスロットがロックされている状態.
						// ロック画像を特殊スキルスロットにあわせて調整.
						UISprite sprit = EquipSkills[index].LockObj.GetComponent<UISprite>();
						if (sprit != null)
						{
							// The lock art depends on the condition type; for example, LEGEND uses
							// lock_5.
							sprit.spriteName = GetSkillLockSpriteName(opneType);
						}
						// それぞれ表示・非表示.
						EquipSkills[index].LockObj.SetActive(true);
						if (EquipSkills[index].EmptyObj != null)
						{
							EquipSkills[index].EmptyObj.SetActive(false);
						}
					}
					// 装備スキルは非表示.
					if (EquipSkills[index].SkillIcon != null)
					{
						EquipSkills[index].SkillIcon.gameObject.SetActive(false);
					}
				}
			}
			else
			{
				// With no extended list, slots 4 to 7 are all shown locked, so at least eight slot
				// entries are needed.
				for (int l = 4; l < 8; l++)
				{
					if (EquipSkills[l].LockObj != null)
					{
						EquipSkills[l].LockObj.SetActive(true);
					}
					if (EquipSkills[l].EmptyObj != null)
					{
						EquipSkills[l].EmptyObj.SetActive(false);
					}
					// 設定されていない場合は外す.
					if (EquipSkills[l].SkillIcon != null)
					{
						EquipSkills[l].SkillIcon.gameObject.SetActive(false);
					}
				}
			}
			// それぞれのスキルスロットに表示.
			int count = 0;
			foreach (SkillDataProperty equipSkill in skills)
			{
				// count advances for every skill, including ids of 0 or below, so skill i always
				// lands in slot i. Slots that are skipped keep the state set above.
				if (equipSkill.id > 0 && count < EquipSkills.Count)
				{
					ItemSpec itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(equipSkill.itemId);
					if (EquipSkills[count].SkillIcon != null)
					{
						EquipSkills[count].SkillIcon.spriteName = itemSpec.ImageName;
					}
					if (EquipSkills[count].LevelIcon != null)
					{
						SkillDefines.SetLevelIcon(EquipSkills[count].LevelIcon, equipSkill.level);
					}
					// スキルアイコンの表示.
					if (EquipSkills[count].SkillIcon != null)
					{
						EquipSkills[count].SkillIcon.gameObject.SetActive(true);
					}
					// 装備スキルが表示されているときは対応するロック画像は非表示.
					if (EquipSkills[count].EmptyObj != null)
					{
						EquipSkills[count].EmptyObj.SetActive(false);
					}
					if (EquipSkills[count].LockObj != null)
					{
						// A shown skill clears both the empty marker and the lock, even on a slot
						// that was marked locked above.
						EquipSkills[count].LockObj.SetActive(false);
					}
				}
				count++;
			}
		}
	}
}
