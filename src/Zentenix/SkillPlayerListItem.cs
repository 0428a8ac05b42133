/*
 * Builds one selectable player row: besides the base item setup, it marks the player's status and
 * whether the row can be clicked, and it lays out the player's skill slots. SetItemProperty stores
 * the player id and panel type, fills the base item, and sets the status flags. It then fills the
 * slots and finally reapplies the stored display mode. The slot layout runs in three passes:
 * normal slots opened by rarity, extended slots from the player's own list, then equipped skill
 * icons placed by list position.
 */
using Define = Zentenix.Define;
using ProtParam = Zentenix.ProtocolService.Param;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    public class SkillPlayerListItem : SelectPlayerListItem
    {
        /// <summary>
        /// Serializable so Unity can show and assign each slot's widgets in the inspector inside
        /// the EquipSkills list.
        /// </summary>
        [Serializable]
        public class SkillPanel
        {
            public GameObject EmptyObj;
            public GameObject LockObj;
            public UISprite SkillIcon;
            public UISprite LevelIcon;
        }

        /// <summary>
        /// Indexed by slot position; the first NormalSkillMax entries are normal slots, and
        /// extended slots are touched only when the list holds exactly AllSkillMax entries.
        /// </summary>
        public List<SkillPanel> EquipSkills;
        public GameObject SkillSlotObj;
        public long PlayerId;

        /// <summary>
        /// Only the value 6 matters here: it turns on the study-abroad checks in SetUpChangeStatus.
        /// </summary>
        int panelType;

        /// <summary>
        /// Starts at the enum's default value and is kept between calls, so SetItemProperty
        /// reapplies whatever mode was last chosen.
        /// </summary>
        SelectPlayerListPanel.ItemDisplayMode displayMode;

        /// <summary>
        /// panelType must be stored before SetUpChangeStatus reads it, and the display mode is
        /// applied last, after the slot data has been filled in.
        /// </summary>
        public void SetItemProperty(PlayerListItemProperty prop, int type)
        {
            PlayerId = prop.Info.playerId;
            panelType = type;
            SetItemPropertyInner(prop);
            SetUpChangeStatus(prop.Info);
            SetSkillSlotInfo(prop);
            ChangeDisplayMode(displayMode);
        }

        /// <summary>
        /// For the four listed modes exactly one of the parameter drawer and the skill slot object
        /// is active; any other value is stored but changes no visibility. Only the parameter modes
        /// are forwarded to the drawer.
        /// </summary>
        public void ChangeDisplayMode(SelectPlayerListPanel.ItemDisplayMode mode)
        {
            displayMode = mode;
            switch (displayMode)
            {
                case SelectPlayerListPanel.ItemDisplayMode.ParameterRank:
                    NGUITools.SetActive(Widgets.ParameterDrawer.gameObject, true);
                    NGUITools.SetActive(SkillSlotObj, false);
                    Widgets.ParameterDrawer.ChangeDisplayMode(displayMode);
                    break;
                case SelectPlayerListPanel.ItemDisplayMode.ParameterValue:
                    NGUITools.SetActive(Widgets.ParameterDrawer.gameObject, true);
                    NGUITools.SetActive(SkillSlotObj, false);
                    Widgets.ParameterDrawer.ChangeDisplayMode(displayMode);
                    break;
                case SelectPlayerListPanel.ItemDisplayMode.SkillSlot:
                    NGUITools.SetActive(Widgets.ParameterDrawer.gameObject, false);
                    NGUITools.SetActive(SkillSlotObj, true);
                    break;
                case SelectPlayerListPanel.ItemDisplayMode.ParameterTotalValue:
                    NGUITools.SetActive(Widgets.ParameterDrawer.gameObject, true);
                    NGUITools.SetActive(SkillSlotObj, false);
                    Widgets.ParameterDrawer.ChangeDisplayMode(displayMode);
                    break;
            }
        }

        /// <summary>
        /// Clickable is reset first so that an earlier false does not stick. The checks form an
        /// else-if chain, so at most one status branch applies. Example on panel type 6: a Gd
        /// player with orverlapCount 5 and rebirthSpSoulMax 5 is Exempt; with orverlapCount 4 and
        /// remaining 0 they get the shortage flag instead.
        /// </summary>
        void SetUpChangeStatus(ProtParam.PlayerInfo playerInfo)
        {
            Clickable = true;
            bool studyAbroad = (panelType == 6);
            if ((playerInfo.rare == (int)Define.PlayerRare.LVRate_Lo
                 || playerInfo.rare == (int)Define.PlayerRare.LVRate_Le
                 || playerInfo.rare == (int)Define.PlayerRare.LVRate_Ls
                 || (playerInfo.rare == (int)Define.PlayerRare.LVRate_Gd
                     && playerInfo.orverlapCount >= playerInfo.rebirthSpSoulMax)) && studyAbroad)
            {
                Widgets.MiniCard.Param.Status.Exempt = true;
                Clickable = false;
            }
            else if (playerInfo.remaining <= 0 && studyAbroad)
            {
                Widgets.MiniCard.Param.Status.StudyAbroadConstractShortage = true;
                Clickable = false;
            }
            else if (ProtParam.ProtocolExtension.IsStartingMember(playerInfo))
            {
                Widgets.MiniCard.Param.Status.FirstTeam = true;
                Widgets.MiniCard.Param.Status.FirstTeamClear = true;
            }
            else if (playerInfo.studyInfoList != null)
            {
                if (playerInfo.studyInfoList.Exists((ProtParam.StudyInfo a) => { return a.status == 0; }))
                {
                    Widgets.MiniCard.Param.Status.Overseas = true;
                    Clickable = false;
                }
            }
            // Drag scrolling is turned off whichever branch ran.
            EnableDragScroll(false);
        }

        void SetSkillSlotInfo(PlayerListItemProperty prop)
        {
            SkillRaritySlotNumSpec slotNumSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillRaritySlotNumSpec(prop.Info.rare);
            int openNum = slotNumSpec.OpenNum;
            // This loop assumes EquipSkills has at least NormalSkillMax entries. If OpenNum is 2,
            // slots 0 and 1 show as empty and the rest show as locked; all icons are hidden.
            for (int i = 0; i < Define.Skill.SkillDefines.NormalSkillMax; ++i)
            {
                if (i < openNum)
                {
                    EquipSkills[i].EmptyObj.SetActive(true);
                    EquipSkills[i].LockObj.SetActive(false);
                }
                else
                {
                    EquipSkills[i].EmptyObj.SetActive(false);
                    EquipSkills[i].LockObj.SetActive(true);
                }
                EquipSkills[i].SkillIcon.gameObject.SetActive(false);
            }

            // Extended entry i maps to slot NormalSkillMax + i.
            if (prop.Info.extendSkillList != null
                && EquipSkills.Count == (int)(Define.Skill.SkillDefines.AllSkillMax))
            {
                for (int i = 0; i < prop.Info.extendSkillList.Count; ++i)
                {
                    int index = (int)Define.Skill.SkillDefines.NormalSkillMax + i;
                    if (EquipSkills[index].LockObj == null)
                    {
                        continue;
                    }
                    // The lock object's parent is treated as the slot root, so hiding it hides the
                    // whole slot.
                    GameObject slot = EquipSkills[index].LockObj.transform.parent.gameObject;
                    Define.SkillSlotType.Type type = (Define.SkillSlotType.Type)prop.Info.extendSkillList[i].condition;

                    //解放不可のスロットは非表示にしておく
                    if (type == Define.SkillSlotType.Type.LockRarityLeaderses)
                    {
                        slot.SetActive(false);
                    }
                    else
                    {
                        slot.SetActive(true);
                        EquipSkills[i].SkillIcon.gameObject.SetActive(false);
                        // An openSlot value of 1 shows an empty slot. Any other value shows a lock
                        // sprite chosen from the slot's condition.
                        if (prop.Info.extendSkillList[i].openSlot == 1)
                        {
                            EquipSkills[index].EmptyObj.SetActive(true);
                            EquipSkills[index].LockObj.SetActive(false);
                        }
                        else
                        {
                            EquipSkills[index].EmptyObj.SetActive(false);
                            UISprite uiSprite = EquipSkills[index].LockObj.GetComponent<UISprite>();
                            // The sprite is swapped only when the lock object carries a UISprite;
                            // the lock object is shown either way.
                            if (uiSprite!=null)
                            {
                                uiSprite.spriteName = SkillSlotUtility.GetSkillLockSpriteName((Define.SkillSlotType.Type)prop.Info.extendSkillList[i].condition);
                            }
                            EquipSkills[index].LockObj.SetActive(true);
                        }
                        EquipSkills[index].SkillIcon.gameObject.SetActive(false);
                    }
                }
            }

            // An unknown id still adds a default entry, which keeps each later skill at its own
            // slot position.
            List<Define.Skill.SkillDataProperty> skillList = new List<Define.Skill.SkillDataProperty>();
            foreach (int id in prop.Info.skillList)
            {
                SkillInfoSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec(id);
                if (spec != null)
                {
                    skillList.Add(Define.Skill.SkillDefines.CreateSkillDataProperty(spec));
                }
                else
                {
                    skillList.Add(new Define.Skill.SkillDataProperty());
                }
            }

            // count advances for every entry, including those with id 0, so skill n lands in slot
            // n. Indices past the end clamp to the last slot, so any overflow skills overwrite
            // that slot.
            int count = 0;
            foreach (Define.Skill.SkillDataProperty prope in skillList)
            {
                if (prope.id > 0)
                {
                    ItemSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(prope.itemId);
                    if (count >= EquipSkills.Count)
                    {
                        count = EquipSkills.Count - 1;
                    }
                    // This shows the skill icon and level and hides both the empty and lock
                    // markers for an equipped slot.
                    EquipSkills[count].SkillIcon.spriteName = spec.ImageName;
                    Define.Skill.SkillDefines.SetLevelIcon(EquipSkills[count].LevelIcon, prope.level);
                    EquipSkills[count].SkillIcon.gameObject.SetActive(true);
                    EquipSkills[count].EmptyObj.SetActive(false);
                    EquipSkills[count].LockObj.SetActive(false);
                }
                count++;
            }
        }
    }
}
