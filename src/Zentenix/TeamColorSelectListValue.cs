/*
 * Fills one row of a team color list in one of two modes. SelectListValueSet serves the selection
 * panel: it shows the icon, marks colors already used on other frames, and passes the row's color
 * number to the given callback on tap. SelectDictionaryListValueSet shows either the obtained or
 * the not-obtained side with its wrapped text, and marks the icon as new only for obtained colors.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix
{
    public class TeamColorSelectListValue : MonoBehaviourExtends
    {
        const int MaxRow = 3;
        const int MaxTextLength = 24;
        public UIToggle selectToggle;
        public UIButtonCustom selectButton;
        public TeamColorListValue listValue;
        public UISprite checkMark;
        public UISprite background;

        public GameObject NoGet;
        public GameObject Get;
        public UILabel NoObtainText;
        public UILabel ObtainText;

        public GameObject Selected;

        /// <summary>
        /// Number handed to the callback; it comes from colorInfo in select mode and from
        /// colorSpec.No in dictionary mode.
        /// </summary>
        private int colorNo;
        private System.Action<int> selectAction;

        public void SelectListValueSet(TeamColor.ExtendTeamColorInfo colorInfo, List<int> selectIds, System.Action<int> buttonAction)
        {
            this.colorNo = colorInfo.colorInfo.teamColorNo;
            this.selectAction = buttonAction;
            var isNew = colorInfo.colorInfo.isNew > 0 ? true : false;
            listValue.IconSet(colorInfo.colorSpec, isNew);

            // The lambda reads colorNo and selectAction at tap time, so a tap reports this row's
            // color number.
            EventDelegate.Add(selectButton.onClick, () =>
            {
                SeHandler.Instance.Play(SoundResourcesSE.Tap);
                selectAction.Invoke(this.colorNo); 
            }
            );
            selectToggle.value = false;
            // Selected is only turned on here, never off; the list panel creates fresh rows on
            // each rebuild.
            if (selectIds.IndexOf(colorNo) >= 0)
            {
                Selected.SetActive(true);
            }
        }

        public void SelectDictionaryListValueSet(TeamColor.ExtendTeamColorInfo colorInfo)
        {
            this.colorNo = colorInfo.colorSpec.No;
            var isNew = false;

            var labelChanger = new HyphenationLabel();
            // A null colorInfo means the color is not obtained: the NoGet side and NoGetText are
            // shown, and the icon is never marked new.
            if (colorInfo.colorInfo == null)
            {
                NoGet.SetActive(true);
                Get.SetActive(false);
                
                // Both branches run their text through the same helper with limits of 24 and 3 and
                // the label that will show it.
                var noGetText = labelChanger.TextGetTest(colorInfo.colorSpec.NoGetText, MaxTextLength, MaxRow, NoObtainText);
                NoObtainText.text = noGetText;
            }
            else
            {
                NoGet.SetActive(false);
                Get.SetActive(true);

                var text = labelChanger.TextGetTest(colorInfo.colorSpec.Text, MaxTextLength, MaxRow, ObtainText);
                ObtainText.text = text;
                if (colorInfo.colorInfo.isNew > 0)
                {
                    isNew = true;
                }
                
            }

            listValue.IconSet(colorInfo.colorSpec, isNew);
        }
    }
}
