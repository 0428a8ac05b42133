/*
 * Shows one of several caution panels in the skill screens, chosen by PanelType. The enum value is
 * used directly as an index into the inspector lists Panels and Explanations, so both lists must
 * be filled in enum order. An optional message can replace the localized explanation. Open plays
 * an error sound and restarts the alpha and scale tweens of group 3.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
    public class SkillCautionPanel : UIElement
    {
        /// <summary>
        /// The ordinal is the list index. For example, SlotNotOpen is 4 and selects Panels[4] and
        /// Explanations[4].
        /// </summary>
        public enum PanelType
        {
            YPLack = 0,
            MaterialLack,
            SkillNotHave,
            SkillCategory,
            SlotNotOpen,
            OwnerLvLack
        }
        public List<GameObject> Panels;
        public List<UILabel> Explanations;
        public UIButtonCustom GoToMainButton;

        GameObject warningIconGameObject;

        void Start()
        {
            EventDelegate.Add(GoToMainButton.onClick, GoToMain);
            Basic.AllowInput = true;
            // The warning icon is found once here and used by SetPanelType, so SetPanelType must
            // not run before Start.
            warningIconGameObject = UnityExtention.FindChildPath(gameObject, "Icon_Caution");
        }

        void GoToShop()
        {
            var worker = SceneManager.FindWorker<SkillSceneWorker>();
            if (worker != null)
                worker.GoToShop();
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        void GoToMain()
        {
            var worker = SceneManager.FindWorker<SkillSceneWorker>();
            if (worker != null)
                worker.GoToMain();
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        public void SetPanelType(PanelType type,string msg = null)
        {
            // Only YPLack (value 0) hides the warning icon; every other type shows it.
            if(type == 0)
            {
                warningIconGameObject.SetActive(false);
            }
            else
            {
                warningIconGameObject.SetActive(true);
            }
            // Every panel is hidden before the chosen one is shown, so after this call only the
            // selected panel is active. A type beyond the list's length throws.
            foreach (var item in Panels)
            {
                item.SetActive(false);
            }
            Panels[(int)type].SetActive(true);
            // With no message the panel keeps its localized text. With a message the localizer is
            // disabled first so it cannot overwrite the custom text.
            if (msg != null)
            {
                var custom = Explanations[(int)type].gameObject.GetComponent<UILocalizeCustom>();
                if (custom != null)
                {
                    custom.enabled = false;
                }
                Explanations[(int)type].text = msg;
            }
        }

        /// <summary>
        /// Only tweens on this object with tweenGroup 3 are reset to their start and played
        /// forward, so a second Open replays the appearance from the beginning.
        /// </summary>
        public void Open()
        {
            SeHandler.Instance.Play(SystemSeID.ErrorDialogOpen);
            var alphas = gameObject.GetComponents<TweenAlpha>();
            foreach (var item in alphas)
            {
                if (item.tweenGroup == 3)
                {
                    item.ResetToBeginning();
                    item.PlayForward();
                }
            }
            var scales = gameObject.GetComponents<TweenScale>();
            foreach (var item in scales)
            {
                if (item.tweenGroup == 3)
                {
                    item.ResetToBeginning();
                    item.PlayForward();
                }
            }
        }
    }
}
