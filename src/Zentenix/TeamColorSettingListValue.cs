/*
 * Fills one frame slot of the team color settings screen and opens the selection panel when the
 * slot is tapped. SettingListSet hides every part, then shows one of three states. An empty frame
 * shows the setting button, a locked frame shows a disabled setting button with a condition icon
 * chosen by frame type, and a set frame shows its color icon with the change button. Both buttons
 * post OpenSelectPanel carrying the slot's frame data, which the select list panel takes as the
 * frame it edits.
 */
using System;
using UnityEngine;
namespace Zentenix {
    public class TeamColorSettingListValue : MonoBehaviourExtends {

        [Serializable]
        public class WidgetCollection {
            public UISprite BG;
            public GameObject TicketIcon;
            public GameObject PlatinumIcon;
            public GameObject ConditionObj;
            public GameObject Empty;
            public GameObject ColorObj;
            public UIButton SettingButton;
            public UIButton ChangeButton;
        }

        public WidgetCollection Widget;
        public TeamColor.FrameData frameData;

        /// <summary>
        /// count is the zero-based slot index; slot 0 uses the background sprite ending in 1.
        /// </summary>
        public void SettingListSet(TeamColor.FrameData data, int count) {
            // The handlers are added, not replaced, each time this is called.
            EventDelegate.Add(Widget.SettingButton.onClick, OnClickSelectPanelOpen);
            EventDelegate.Add(Widget.ChangeButton.onClick, OnClickSelectPanelOpen);

            frameData = data;
            Widget.BG.spriteName = "UIParts_text_teamcolor_" + (count + 1);

            // Everything is hidden first, so only the parts of the chosen state are shown.
            TeamColorObjectOff();
            
            // 枠が設定されていないもの
            if (data.teamColorNo == 0)
            {
                Widget.SettingButton.gameObject.SetActive(true);
                
                // 枠が空いているのか、または条件を満たせていないか
                if (data.status == 0)
                {
                    Widget.Empty.SetActive(true);
                }
                else
                {
                    // A nonzero status on an unset frame means its condition is unmet, so the
                    // button stays visible but disabled.
                    TeamColorConditionSet(data.frameType);
                }
            }
            // 枠が設定済みなもの
            else
            {
                Widget.ChangeButton.gameObject.SetActive(true);
                Widget.ColorObj.SetActive(true);
                Widget.ColorObj.GetComponent<TeamColorListValue>().IconSet(data.teamColorNo);
            }
        }

        protected void TeamColorConditionSet(Zentenix.TeamColor.TeamColorFrameType type)
        {
            Widget.SettingButton.isEnabled = false;
            Widget.ConditionObj.SetActive(true);

            // A frame type other than Ticket or Platinum shows the condition object and leaves
            // both icons as they were.
            if (type == TeamColor.TeamColorFrameType.Ticket)
            {
                Widget.TicketIcon.SetActive(true);
                Widget.PlatinumIcon.SetActive(false);
            }
            else if (type == TeamColor.TeamColorFrameType.Platinum)
            {
                Widget.PlatinumIcon.SetActive(true);
                Widget.TicketIcon.SetActive(false);
            }
        }

        protected void TeamColorObjectOff()
        {
            Widget.ConditionObj.SetActive(false);
            Widget.ColorObj.SetActive(false);
            Widget.Empty.SetActive(false);
            Widget.ChangeButton.gameObject.SetActive(false);
            Widget.SettingButton.gameObject.SetActive(false);
        }

        protected void OnClickSelectPanelOpen()
        {
            SeHandler.Instance.Play(SoundResourcesSE.Tap);
            // frameData goes out as the cue parameter, and the select panel casts it back to
            // FrameData.
            PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.OpenSelectPanel).With(frameData));
        }
    }
}
