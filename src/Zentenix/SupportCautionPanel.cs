/*
 * Caution dialog for the support screen. One child panel is shown per PanelType, with optional
 * custom text. The dialog replays its group 3 tweens when it opens. Any decide button runs the
 * onClose callback once, and the main button goes back to the main scene through
 * SupportSceneWorker.
 */
using System;
using System.Collections.Generic;

namespace Zentenix
{
    public class SupportCautionPanel : UIElement
    {
        /// <summary>
        /// Each value's position is used as an index into Panels and Explanations, so both lists
        /// must follow this order.
        /// </summary>
        public enum PanelType
        {
           YPLack,
           SoulLack,
           RemainingLack,
           RarityHigher,
           NotCovered,
           RarityLack,
           OwnerLvLack,
           SSPlayerLack,
        }

        public List<UnityEngine.GameObject> Panels;
        public List<UILabel> Explanations;

        public UIButtonCustom GoToMainButton;
        public List<UIButtonCustom> DecideButtons;

        public Action onClose;

        void Start()
        {
            GoToMainButton.onClick.Add(new EventDelegate(GoToMain));
            foreach (var dbtn in DecideButtons)
            {
                dbtn.onClick.Add(new EventDelegate(OnClick));
            }

            Basic.AllowInput = true;
        }

        /// <summary>
        /// Hides every panel and then shows the one for type. A non-null msg replaces that panel's
        /// explanation text. Its UILocalizeCustom is disabled first so it cannot overwrite the
        /// text.
        /// </summary>
        public void SetPanelType(PanelType type, string msg = null)
        {
            foreach (var panel in Panels)
            {
                panel.SetActive(false);
            }
            Panels[(int)type].SetActive(true);
            if (msg != null)
            {
                var localize = Explanations[(int)type].gameObject.GetComponent<UILocalizeCustom>();
                if (localize != null)
                    localize.enabled = false;
                Explanations[(int)type].text = msg;
            }
        }

        private void OnClick()
        {
            foreach (var dbtn in DecideButtons)
            {
                if (UIButton.current == dbtn)
                {
                    SeHandler.Instance.Play(SystemSeID.Click);
                }
            }
            // onClose is cleared after it runs, so a second click does not run it again until a
            // new callback is assigned.
            if (onClose != null)
            {
                onClose();
                onClose = null;
            }
        }

        private void GoToMain()
        {
            var sceneWorker = SceneManager.FindWorker<SupportSceneWorker>();
            if(null != sceneWorker) {
                sceneWorker.GoToMain();
            }
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        /// <summary>
        /// Only tweens in group 3 are restarted from the beginning, so reopening the dialog plays
        /// its fade and scale again.
        /// </summary>
        public void Open()
        {
            SeHandler.Instance.Play(SystemSeID.ErrorDialogOpen);
            foreach (var talpha in gameObject.GetComponents<TweenAlpha>())
            {
                if (talpha.tweenGroup == 3)
                {
                    talpha.ResetToBeginning();
                    talpha.PlayForward();    
                }
            }
            foreach (var ts in gameObject.GetComponents<TweenScale>())
            {
                if (ts.tweenGroup == 3)
                {
                    ts.ResetToBeginning();
                    ts.PlayForward();
                }
            }
        }
    }
}
