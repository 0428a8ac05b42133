/*
 * Side panel of the support screen. Start resolves optional labels and buttons, routes every
 * button to one OnClick that dispatches on UIButton.current, and sets the initial tab state with
 * the active-player button disabled as the open tab. Opening the active-player tab or the revival
 * tab swaps which of the two buttons is enabled and points the top bar's help button at that tab.
 * The soul counters are capped at MAX_6BYTE_NUM before being formatted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.Define.Support;
using Zentenix.Define;

namespace Zentenix
{
    public class SupportSidePanel : UIElement
    {
        public UIButtonCustom ActivePlayerButton;
        public UIButtonCustom RevivalPlayerButton;
        public UIButtonCustom SupportCenterButton;
        public UIButtonCustom SupportOrderButton;
        public UIButtonCustom GoToMainButton;
        public UILabel SoulCount;
        public UILabel SpSoulCount;
        public UILabel SupportCenterLevel;
        public GameObject CenterDetailPanel;
        public SupportActivePlayerPanel ActivePanel;

        void Start()
        {
            GameObject obj;

            // SpSoulCount may be left unassigned in the inspector; it is then looked up by path,
            // and it stays null if that path is missing.
            if (SpSoulCount == null)
            {
                if ((obj = UnityExtention.FindChildPath(gameObject, "Soul_SP/Label_Soul")) != null)
                {
                    SpSoulCount = obj.GetComponent<UILabel>();
                }
            }

            // Registers the two tab buttons with a color controller, starting with the
            // active-player button.
            ButtonColorController button_ctrl = gameObject.AddComponent<ButtonColorController>();
            if (button_ctrl != null)
            {
                List<string> button_list = new List<string>
            {
				"Button_Active_Player",
				"Button_Revival_Player"
			};
                button_ctrl.SetButtonList("Button_Active_Player", button_list);
            }

            // The order button is not wired here, because it may be absent; it is wired below once
            // resolved.
            EventDelegate.Add(ActivePlayerButton.onClick, OnClick);
            EventDelegate.Add(RevivalPlayerButton.onClick, OnClick);
            EventDelegate.Add(SupportCenterButton.onClick, OnClick);
            EventDelegate.Add(GoToMainButton.onClick, OnClick);

            // The disabled button marks the open tab, matching what OpenRarityUpPanelIntarnal
            // sets.
            ActivePlayerButton.isEnabled = false;

            // In the CBT version the revival tab button is hidden entirely; otherwise it is shown
            // and enabled.
            if (SystemSetting.IsCBTVersion == true)
            {
                RevivalPlayerButton.gameObject.SetActive(false);
            }
            else
            {
                RevivalPlayerButton.gameObject.SetActive(true);
                RevivalPlayerButton.isEnabled = true;
            }

            SupportCenterButton.isEnabled = true;
            GoToMainButton.isEnabled = true;

            // The order button is optional. The shortcut menu scene is registered whenever the
            // button is assigned or found, before any click can open that menu.
            if (SupportOrderButton == null)
            {
                if ((obj = UnityExtention.FindChild(gameObject, "Button_Team_Organization")) != null)
                {
                    SupportOrderButton = obj.GetComponent<UIButtonCustom>();
                }
            }

            if (SupportOrderButton != null)
            {
                SceneManager.AddScene(ScenePattern.ShortCutMenu);
                EventDelegate.Add(SupportOrderButton.onClick, OnClick);
            }

            // Input is allowed only after every handler has been attached.
            Basic.AllowInput = true;
        }

        void OnClick()
        {
            // All buttons share this handler; the button that fired is identified by reference
            // through UIButton.current.
            if (UIButton.current == this.ActivePlayerButton)
            {
                // For the tab buttons the panel switches first and the click sound plays
                // afterwards.
                this.OpenRarityUpPanelIntarnal();
                SeHandler.Instance.Play(SystemSeID.Click);
            }
            else if (UIButton.current == this.RevivalPlayerButton)
            {
                this.OpenRevivalPanelInternal();
                SeHandler.Instance.Play(SystemSeID.Click);
            }
            else if (UIButton.current == this.SupportCenterButton)
            {
                // The support center button only plays two sounds here.
                SeHandler.Instance.Play(SystemSeID.Click);
                SeHandler.Instance.Play(SystemSeID.DialogOpen);
            }
            else if (UIButton.current == this.SupportOrderButton)
            {
                // Relies on the ShortCutMenu scene added in Start, which happens only when this
                // button exists.
                SeHandler.Instance.Play(SystemSeID.ListTouch);
                ShortcutMenuSceneWorker.OpenShortCutMenu();
            }
            else if (UIButton.current == this.GoToMainButton)
            {
                SeHandler.Instance.Play(SystemSeID.Cancel);
                this.Close();
            }
        }

        public void SetSupportCenterInfomation(SupportCenterInfo info)
        {
            // Repeats Start's lookup, so this method also works if it is called before Start has
            // resolved the label.
            if (SpSoulCount == null)
            {
                GameObject obj;

                if ((obj = UnityExtention.FindChildPath(gameObject, "Soul_SP/Label_Soul")) != null)
                {
                    SpSoulCount = obj.GetComponent<UILabel>();
                }
            }

            int normal_soul = ApplicationModel.Instance.pointInfo.baseballsoul;
            int sp_soul     = ApplicationModel.Instance.pointInfo.spbaseballsoul;

            // Each count is clamped to MAX_6BYTE_NUM before formatting, so larger values show the
            // cap.
            SoulCount.text = StringConversion.CommaStyle( Math.Min( normal_soul, StringConversion.MAX_6BYTE_NUM ) );
            SpSoulCount.text = StringConversion.CommaStyle( Math.Min( sp_soul, StringConversion.MAX_6BYTE_NUM ) );
            // Level label text followed by the center's level number.
            SupportCenterLevel.text = GetText(TextId.COMM_PARAMETER_LEVEL) + info.spec.Level.ToString();
            // CenterDetailPanel must carry a SupportDetailPanel component.
            CenterDetailPanel.GetComponent<SupportDetailPanel>().SetDetails(info);
        }

        public void UpdateBaseballSoulNum(int soul)
        {
            SoulCount.text = StringConversion.CommaStyle( Math.Min( soul, StringConversion.MAX_6BYTE_NUM ) );
        }

        public void UpdateSpBaseballSoulNum(int sp_soul)
        {
            SpSoulCount.text = StringConversion.CommaStyle( Math.Min( sp_soul, StringConversion.MAX_6BYTE_NUM ) );
        }

        public void OpenRevivalPanel()
        {
            this.OpenRevivalPanelInternal();

            // Unlike the click path, this also updates the button color controller, so it relies
            // on Start having added that component.
            this.GetComponent<ButtonColorController>().SetEnable(1);
        }

        private void OpenRarityUpPanelIntarnal()
        {
            TopBarSceneWorker topBarSceneWorker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (topBarSceneWorker != null)
            {
                // Points the help button at this tab's help id; this is skipped if the top bar
                // worker is not found.
                topBarSceneWorker.HelpButton.SetSceneId(UnifiedUrl.Id.已保有OB限界突破);
            }

            // The open tab's button is disabled and the other tab's button enabled; the revival
            // tab does the reverse.
            ActivePlayerButton.isEnabled = false;
            RevivalPlayerButton.isEnabled = true;

            // Rebuilds the active-player list every time this tab opens.
            ActivePanel.RefleshActiveList();
        }

        private void OpenRevivalPanelInternal()
        {
            TopBarSceneWorker topBarSceneWorker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (topBarSceneWorker != null)
            {
                topBarSceneWorker.HelpButton.SetSceneId(UnifiedUrl.Id.休養Players);
            }

            ActivePlayerButton.isEnabled = true;
            RevivalPlayerButton.isEnabled = false;

            SupportSceneWorker supportSceneWorker = SceneManager.FindWorker<SupportSceneWorker>();
            if (supportSceneWorker != null)
            {
                // The revival list coroutine runs on this panel and receives the revival button
                // object; nothing starts if the support worker is not found.
                StartCoroutine(supportSceneWorker.OnRevivalListIn( RevivalPlayerButton.gameObject ));
            }
        }
    }
}
