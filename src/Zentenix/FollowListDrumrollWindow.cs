/*
 * Lets the player pick a sort order for a follow list from a one-column drum roll, and also
 * provides the sort itself. Start fills the drum with four entries whose ids 0 to 3 match the enum
 * values CLASSUP through LVDOWN, so a selected id casts straight back to SortCondition.
 * SetttingDrums stores the caller's PostSetting, moves the drum to the current condition and opens
 * the window; the decide button then passes the selection to the setting's CloseAction. SortList
 * is static and does not depend on the window's state.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace Zentenix
{
    public class FollowListDrumrollWindow : UIElement
    {
        public enum SortCondition
        {
            NONE = -1,
            CLASSUP,
            CLASSDOWN,
            LVUP,
            LVDOWN,
        }

        public class PostSetting
        {
            public Action<SortCondition> CloseAction;
            public SortCondition CurrentSortCondition = SortCondition.NONE;

            public PostSetting(Action<SortCondition> act, SortCondition condition = SortCondition.NONE)
            {
                CloseAction = act;
                CurrentSortCondition = condition;
            }
        }

        public UIDrumrollWindow SortPanel;
        public UIButtonCustom sortDecideButton;
        public UIButtonCustom sortCancelButton;

        SortCondition sortCondition;

        List<DrumrollElementInfo> sortList;
        PostSetting currentSetting;

        void Start()
        {
            EventDelegate.Add(sortDecideButton.onClick, OnClick);
            EventDelegate.Add(sortCancelButton.onClick, OnClick);

            sortCondition = SortCondition.NONE;

            sortList = new List<DrumrollElementInfo>();
            // These ids must stay equal to the SortCondition values, because OnClick casts
            // GetSelectedID straight to the enum.
            sortList.Add(new DrumrollElementInfo(0, GetText(TextId.FRIEND_SORT_CONDITIONS_FOLLOW_CLASSUP)));
            sortList.Add(new DrumrollElementInfo(1, GetText(TextId.FRIEND_SORT_CONDITIONS_FOLLOW_CLASSDOWN)));
            sortList.Add(new DrumrollElementInfo(2, GetText(TextId.FRIEND_SORT_CONDITIONS_FOLLOW_LVUP)));
            sortList.Add(new DrumrollElementInfo(3, GetText(TextId.FRIEND_SORT_CONDITIONS_FOLLOW_LVDOWN)));

            SortPanel.SetDrumrollList(sortList, 0);
        }

        void Update()
        {

        }

        public void SetttingDrums(PostSetting setting)
        {
            currentSetting = setting;

            // NONE (-1) is not a drum id, so it maps to 0 (CLASSUP); LVUP stays at 2.
            var _select = (SortCondition)(setting.CurrentSortCondition == SortCondition.NONE ? 0 : (int)setting.CurrentSortCondition);
            SortPanel.SetTarget((int)_select, 0);

            Open();
        }

        void OnClick()
        {
            if (UIButton.current == sortDecideButton)
            {
                SeHandler.Play(SystemSeID.Click);

                // currentSetting is assigned only in SetttingDrums, so the decide button depends
                // on that method having run first.
                var _selected = (SortCondition)SortPanel.GetSelectedID(0);

                if (currentSetting.CloseAction != null)
                {
                    currentSetting.CloseAction(_selected);
                }

            }
            else if (UIButton.current == sortCancelButton)
            {
                // Cancel only plays a sound and does not call CloseAction.
                SeHandler.Play(SystemSeID.Cancel);
            }
        }

        public static List<Zentenix.ProtocolService.Param.FollowInfo> SortList(List<Zentenix.ProtocolService.Param.FollowInfo> followList, SortCondition condition)
        {
            switch (condition)
            {
                case SortCondition.CLASSUP:
                    // This is the only case that builds a new list, leaving followList's order
                    // untouched. Rank and level sort descending, and remaining ties go to the
                    // smaller lastAccesSec, then the smaller team_id. For example, (rank 3, lv
                    // 10), (3, 20), (1, 50) becomes (3, 20), (3, 10), (1, 50).
                    return
                        followList.OrderByDescending((Zentenix.ProtocolService.Param.FollowInfo f) => { return f.league_rank; })
                                .ThenByDescending((Zentenix.ProtocolService.Param.FollowInfo f) => { return f.owner_level; })
                                .ThenBy((Zentenix.ProtocolService.Param.FollowInfo f) => { return f.lastAccesSec; })
                                .ThenBy((Zentenix.ProtocolService.Param.FollowInfo f) => { return f.team_id; }).ToList();

                case SortCondition.CLASSDOWN:
                    // The remaining cases sort followList in place and return the same instance.
                    // List.Sort is not stable, so entries with equal keys may change order. This
                    // case sorts by league_rank ascending.
                    followList.Sort((Zentenix.ProtocolService.Param.FollowInfo a, Zentenix.ProtocolService.Param.FollowInfo b) => { return a.league_rank - b.league_rank; });
                    break;
                case SortCondition.LVUP:
                    // b minus a sorts owner_level descending, while LVDOWN below uses a minus b to
                    // sort ascending.
                    followList.Sort((Zentenix.ProtocolService.Param.FollowInfo a, Zentenix.ProtocolService.Param.FollowInfo b) => { return b.owner_level - a.owner_level; });
                    break;
                case SortCondition.LVDOWN:
                    followList.Sort((Zentenix.ProtocolService.Param.FollowInfo a, Zentenix.ProtocolService.Param.FollowInfo b) => { return a.owner_level - b.owner_level; });
                    break;
            }

            // NONE matches no case, so the input is returned unsorted.
            return followList;
        }
	}
}
