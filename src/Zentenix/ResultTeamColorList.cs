/*
 * Fills one team color row of a result list from a TeamColorInfo and its looked-up spec, then
 * passes a button click back to the owner through clickAction. ListItemValueSet must run first,
 * because it stores the info that OnClick passes on and hooks OnClick to the button.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class ResultTeamColorList : MonoBehaviourExtends
    {
        private const float MaxTeamColorRank = 8;
        public TeamColorItem item;

        private TeamColorInfo info;

        public Action<TeamColorInfo> clickAction = null;
        readonly Dictionary<int, string> teamColorSprite = new Dictionary<int, string> { { 0, "UIParts_teamcolor_common" }, { 1, "UIParts_teamcolor_fielder" }, { 2, "UIParts_teamcolor_pitcher" }, { 3, "UIParts_teamcolor_manager" } };

        [Serializable]
        public class TeamColorItem
        {
            public UISprite IconBG;
            public UISprite ListBG;
            public UISprite ListCheckBG;
            public UILabel Name;
            public UISlider Bar;
            public UIButton Button;
        }

        public void ListItemValueSet(TeamColorInfo info,int num)
        {
            this.info = info;

            var spec = ApplicationModel.Instance.GetTeamColorSpec(info.teamColorNo);
            UISprite LBG = item.ListBG;
            string LSprite = "UIParts_text_teamcolor_" + num;
            item.ListCheckBG.spriteName = LSprite;
            LBG.spriteName = LSprite;
            // Category must be 0 to 3; any other value has no key in teamColorSprite, and the
            // lookup throws.
            item.IconBG.spriteName = teamColorSprite[spec.Category];
            item.Name.text = spec.Name;
            // Rank is scaled by MaxTeamColorRank, so rank 4 fills the bar to 4 / 8 = 0.5.
            item.Bar.value = (float)spec.Rank / MaxTeamColorRank;

            EventDelegate.Add(item.Button.onClick, new EventDelegate.Callback(OnClick));

        }

        public void OnClick()
        {
            if(SeHandler.Instance != null) { SeHandler.Instance.Play(0); }

            // clickAction starts null, so it must be assigned before the button can be clicked.
            clickAction(info);
            UIToggle[] toggles = gameObject.GetComponents<UIToggle>();
            foreach (var toggle in toggles)
            {
                toggle.value = true;
                toggle.optionCanBeNone = false;
            }
        }
    }
}
