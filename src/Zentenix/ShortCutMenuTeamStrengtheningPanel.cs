/*
 * Runs the team strengthening shortcut menu: a close button plus eight buttons that each lead to a
 * scene. Every click goes through OnClick with a ScenePattern or null. Null closes the window; any
 * other pattern starts ShortcutMenuSceneWorker.CoTransitionScene. Setup runs once during
 * construction and enables, disables and tints the buttons from the parent scene's PlayerInfo and
 * the model's StrengtheningMenuInfo. Opening and closing use the same input lock, alpha and tween
 * sequence as the organization shortcut panel, with the close finishing on a 0.4 second coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using UnityEngine;

namespace Zentenix
{
    public class ShortCutMenuTeamStrengtheningPanel : AppUIWindow
    {
        AppUIButton m_openTweenController = null;
        AppUIButton m_closeTweennController = null;

        /// <summary>
        /// These fields hold NGUI UIButton components taken from the AppUIButton game objects, so
        /// isEnabled and onClick act on NGUI directly.
        /// </summary>
        UIButton m_backButton = null;                    // 戻る
        UIButton m_gachaButton = null;                   // 神引商会
        UIButton m_trainingCampButton = null;            // 強化合宿
        UIButton m_trainingButton = null;                // 練習
        UIButton m_skillButton = null;                   // スキル
        UIButton m_studyAbroadButton = null;             // 海外遠征
        UIButton m_extendButton = null;                  // 契約延長
        UIButton m_supportRarityButton = null;           // 神引センター
        UIButton m_contractFreeButton = null;            // 人減らし
        AppUILabel m_apRecoverTimerLabel = null;          // AP回復タイマー
        AppUILabel m_bonusTimerLabel = null;              // ボーナス更新タイマー

        /// <summary>
        /// Full white, used when a button is enabled.
        /// </summary>
        readonly Color32 m_enableColor = new Color32(255, 255, 255, 255);
        /// <summary>
        /// Mid grey (128 of 255 per channel, opaque), used by SetButtonEnable to tint the Label and
        /// Icon of a disabled button.
        /// </summary>
        readonly Color32 m_disableColor = new Color32(128, 128, 128, 255);

        bool isOpened = false;

        PlayerInfo selectedPlayerInfo = null;

        public ShortCutMenuTeamStrengtheningPanel(AppUIControl parent, GameObject go) :
            base(parent, go, AppUIWindow.Type.None, true, true)
        {
            InitializeUI();
        }

        public event AppUIEventHandler onBack;
        public event AppUIEventHandler onGotoAnotherScene;

        public void InitializeUI()
        {
            // The AppUIButton result is used without a null check, so each of these paths must
            // exist in the prefab.
            AppUIButton button = GetButton("Panel_Shortcut_Team_Strengthening/Shortcut_Menu/Button_CloseSubMenu");
            m_backButton = button.gameObject.GetComponent<UIButton>();
            if (m_backButton != null)
            {
                // A null argument marks this as the close button; OnClick maps null to
                // ScenePattern.BigCard and closes the window.
                EventDelegate.Add(m_backButton.onClick, () => { OnClick(this, null); });
            }

            button = GetButton("Panel_Shortcut_Team_Strengthening/Shortcut_Menu/Menu/Button_Gacha");
            m_gachaButton = button.gameObject.GetComponent<UIButton>();
            if (m_gachaButton != null)
            {
                // Each menu button passes its ScenePattern boxed as object; OnClick unboxes it to
                // choose the transition target.
                EventDelegate.Add(m_gachaButton.onClick, () => { OnClick(this, ScenePattern.Shop); });

                // notification icon
                var icon_info = UnityExtention.FindChild(button.gameObject, "Icon_Info");
                // The Icon_Info notification badge is hidden on every menu button at startup, and
                // nothing here turns it back on.
                NGUITools.SetActive(icon_info, false);
            }

            button = GetButton("Panel_Shortcut_Team_Strengthening/Shortcut_Menu/Menu/Button_Event");
            m_trainingCampButton = button.gameObject.GetComponent<UIButton>();
            if (m_trainingCampButton != null)
            {
                EventDelegate.Add(m_trainingCampButton.onClick, () => { OnClick(this, ScenePattern.TrainingCamp); });

                // notification icon
                var icon_info = UnityExtention.FindChild(button.gameObject, "Icon_Info");
                NGUITools.SetActive(icon_info, false);
            }

            button = GetButton("Panel_Shortcut_Team_Strengthening/Shortcut_Menu/Menu/Button_Training");
            m_trainingButton = button.gameObject.GetComponent<UIButton>();
            if (m_trainingButton != null)
            {
                EventDelegate.Add(m_trainingButton.onClick, () => { OnClick(this, ScenePattern.Training_New); });

                // notification icon
                var icon_info = UnityExtention.FindChild(button.gameObject, "Icon_Info");
                NGUITools.SetActive(icon_info, false);
            }

            button = GetButton("Panel_Shortcut_Team_Strengthening/Shortcut_Menu/Menu/Button_Skill");
            m_skillButton = button.gameObject.GetComponent<UIButton>();
            if (m_skillButton != null)
            {
                EventDelegate.Add(m_skillButton.onClick, () => { OnClick(this, ScenePattern.Skill); });

                // notification icon
                var icon_info = UnityExtention.FindChild(button.gameObject, "Icon_Info");
                NGUITools.SetActive(icon_info, false);
            }

            button = GetButton("Panel_Shortcut_Team_Strengthening/Shortcut_Menu/Menu/Button_Study_Abroad");
            m_studyAbroadButton = button.gameObject.GetComponent<UIButton>();
            if (m_studyAbroadButton != null)
            {
                EventDelegate.Add(m_studyAbroadButton.onClick, () => { OnClick(this, ScenePattern.StudyAbroad_New); });

                // notification icon
                var icon_info = UnityExtention.FindChild(button.gameObject, "Icon_Info");
                NGUITools.SetActive(icon_info, false);
            }

            button = GetButton("Panel_Shortcut_Team_Strengthening/Shortcut_Menu/Menu/Button_Contract");
            m_extendButton = button.gameObject.GetComponent<UIButton>();
            if (m_extendButton != null)
            {
                EventDelegate.Add(m_extendButton.onClick, () => { OnClick(this, ScenePattern.Contract_New); });

                // notification icon
                var icon_info = UnityExtention.FindChild(button.gameObject, "Icon_Info");
                NGUITools.SetActive(icon_info, false);
            }

            button = GetButton("Panel_Shortcut_Team_Strengthening/Shortcut_Menu/Menu/Button_Support");
            m_supportRarityButton = button.gameObject.GetComponent<UIButton>();
            if (m_supportRarityButton != null)
            {
                EventDelegate.Add(m_supportRarityButton.onClick, () => { OnClick(this, ScenePattern.SupportCenter_New); });

                // notification icon
                var icon_info = UnityExtention.FindChild(button.gameObject, "Icon_Info");
                NGUITools.SetActive(icon_info, false);
            }

            button = GetButton("Panel_Shortcut_Team_Strengthening/Shortcut_Menu/Menu/Button_Contract_Free");
            m_contractFreeButton = button.gameObject.GetComponent<UIButton>();
            if (m_contractFreeButton != null)
            {
                EventDelegate.Add(m_contractFreeButton.onClick, () => { OnClick(this, ScenePattern.ContractFree); });

                // notification icon
                var icon_info = UnityExtention.FindChild(button.gameObject, "Icon_Info");
                NGUITools.SetActive(icon_info, false);
            }

            m_openTweenController = GetButton("Control/Button_Open");
            m_openTweenController.onPlayAnimationFinished += new AppUIEventHandler(OnOpen);

            m_closeTweennController = GetButton("Control/Button_Close");
            m_closeTweennController.onPlayAnimationFinished += new AppUIEventHandler(OnCloseTweenFinished);

            // 開いたフラグを初期化
            isOpened = false;

            // Button states are computed once, at construction time; later changes to player or
            // model data are not reflected unless Setup runs again.
            Setup();
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }

        void Setup()
        {
            // A direct cast: Setup returns early only when ParentScene is null, and a parent of
            // another type throws here. An early return leaves every button in its prefab state.
            var scene = (ShortCutMenuSceneManager)ParentScene;
            if (scene == null)
            {
                return;
            }

            var playerInfo = scene.GetPlayerInfo();
            if (playerInfo == null)
            {
                return;
            }

            // The strengthening info is read without a null check; its state fields below gate the
            // menu buttons.
            var strengthening = ApplicationModel.Instance.MainMenu.StrengtheningMenuInfo;

            // 強化合宿
            m_trainingCampButton.isEnabled = ApplicationModel.Instance.trainingCamp;
            var eventOut = UnityExtention.FindChild(m_trainingCampButton.gameObject, "Event_Out");
            NGUITools.SetActive(eventOut, !ApplicationModel.Instance.trainingCamp);

            // 海外遠征
            SetButtonEnable(m_studyAbroadButton, (playerInfo.studyEnableCount > 0 && strengthening.studyAbroadState > 0));

            // たしなみ
            SetButtonEnable(m_trainingButton, (strengthening.practiceState > 0));

            // 契約延長
            SetButtonEnable(m_extendButton, (playerInfo.contractFlag == 0));

            // 神引センター
            bool enable_support = (strengthening.supportRoomState > 0 && !playerInfo.IsOriginal());
            SetButtonEnable(m_supportRarityButton, (enable_support));
            var status = UnityExtention.FindChild(m_supportRarityButton.gameObject, "Label_Status").GetComponentInChildren<UILabel>();
            // The localizer component is turned off so it cannot replace the status text assigned
            // below.
            var custom = status.GetComponent<UILocalizeCustom>();
            if (custom != null)
            {
                custom.enabled = false;
            }

            // When enabled, the status shows the MAIN_MAINMENU_STATUS_SUPPORT text with the
            // SoulGauge wildcard filled from baseballSoul. Otherwise it is set to a single space,
            // which blanks the label.
            status.text = (enable_support) ? GetText(TextId.MAIN_MAINMENU_STATUS_SUPPORT, new Dictionary<TextWildCard, string>{
                    { TextWildCard.SoulGauge, strengthening.baseballSoul.ToString() }
                }) : " ";
        }

        void OnOpen(object sender, object args)
        {
            WindowManager.InputGuard(false);
        }

        /// <summary>
        /// The sound depends only on whether args is null: cancel for the close button, click for
        /// any pattern. An explicit ScenePattern.BigCard would also close the window, but with the
        /// click sound.
        /// </summary>
        void OnClick(object sender, object args)
        {
            if (args == null)
            {
                SeHandler.Instance.Play(SystemSeID.Cancel);
            }
            else
            {
                SeHandler.Instance.Play(SystemSeID.Click);
            }

            var pattern = (args == null) ? ScenePattern.BigCard : (ScenePattern)args;
            if (pattern == ScenePattern.BigCard)
            {
                CloseWindow();
            }
            else
            {
                var worker = SceneManager.FindWorker<ShortcutMenuSceneWorker>();
                // The window is not closed here. CoTransitionScene ends by terminating the whole
                // shortcut scene, and it needs the worker to exist.
                worker.StartCoroutine(worker.CoTransitionScene(pattern));
            }
        }

        /// <summary>
        /// Locks input before the open tween; OnOpen unlocks it when the tween's animation
        /// finishes.
        /// </summary>
        public override void Open(object args)
        {
            var panel = gameObject.FindChild("Panel_Shortcut_Team_Strengthening");

            // 操作をロック
            WindowManager.InputGuard(true);

            SeHandler.Instance.Play(SystemSeID.ShortcutMenuOpen);               // 開く音
            panel.GetComponent<UIPanel>().alpha = 1.0f;

            m_openTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
        }

        /// <summary>
        /// Same close sequence as the organization panel: lock, sound, close tween, then a delayed
        /// unlock run on the scene worker.
        /// </summary>
        public void CloseWindow()
        {
            WindowManager.InputGuard(true);

            SeHandler.Instance.Play(SystemSeID.ShortcutMenuOpen);

            m_closeTweennController.PlayAnimation(AnimationOrTween.Trigger.OnClick);

            var worker = SceneManager.FindWorker<ShortcutMenuSceneWorker>();
            worker.StartCoroutine(CoWaitCloseTween());
        }

        void OnCloseWindow(object sender, object args)
        {
            Close();
        }

        void OnCloseTweenFinished(object sender, object args)
        {
        }

        /// <summary>
        /// Hides the panel after a fixed 0.4 seconds, independent of the real tween length, then
        /// releases the lock taken in CloseWindow.
        /// </summary>
        IEnumerator CoWaitCloseTween()
        {
            yield return new WaitForSeconds(0.4f);

            var go = gameObject.FindChild("Panel_Shortcut_Team_Strengthening");
            go.GetComponent<UIPanel>().alpha = 0.0f;

            // 操作のロックを解除
            WindowManager.InputGuard(false);
        }

        /// <summary>
        /// Sets NGUI isEnabled and tints the Label text and Icon sprite children white or grey. The
        /// tint is skipped for any child without the expected component.
        /// </summary>
        void SetButtonEnable(UIButton target, bool enable)
        {
            var label = UnityExtention.FindChild(target.gameObject, "Label").GetComponent<UILabel>();
            var icon = UnityExtention.FindChild(target.gameObject, "Icon").GetComponent<UISprite>();

            target.isEnabled = enable;

            if (label != null)
            {
                label.color = (enable) ? m_enableColor : m_disableColor;
            }
            if (icon != null)
            {
                icon.color = (enable) ? m_enableColor : m_disableColor;
            }
        }
    }
}
