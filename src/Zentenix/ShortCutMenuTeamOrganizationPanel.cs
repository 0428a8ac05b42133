/*
 * Drives a small shortcut menu window with three buttons. The team organization and excite buttons
 * each play a click sound and switch scenes through SceneManager. The close button plays a cancel
 * sound and slides the menu shut. Opening and closing share one input lock. Open sets the lock and
 * OnOpen releases it when the open tween finishes. CloseWindow sets the lock again, and a
 * coroutine on the ShortcutMenuSceneWorker hides the panel and releases it after a fixed delay.
 */
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using UnityEngine;

namespace Zentenix
{
    public class ShortCutMenuTeamOrganizationPanel : AppUIWindow
    {
        /// <summary>
        /// Hidden control button whose animation is the open tween; its animation-finished event
        /// calls OnOpen, which releases the input lock taken in Open.
        /// </summary>
        AppUIButton m_openTweenController = null;
        /// <summary>
        /// Plays the close tween; its finish handler does nothing, so the window's end state is set
        /// by CoWaitCloseTween instead.
        /// </summary>
        AppUIButton m_closeTweennController = null;

        AppUIButton m_backButton = null;                    // 戻る
        AppUIButton m_teamOrganizationButton = null;              // 編成
        AppUIButton m_exciteOrganizationButton = null;       // 興奮の渦

        bool isOpened = false;

        PlayerInfo selectedPlayerInfo = null;

        public ShortCutMenuTeamOrganizationPanel(AppUIControl parent, GameObject go) :
            base(parent, go, AppUIWindow.Type.None, true, true)
        {
            InitializeUI();
        }

        public event AppUIEventHandler onBack;
        public event AppUIEventHandler onGotoAnotherScene;

        public void InitializeUI()
        {
            m_teamOrganizationButton = GetButton("Panel_Shortcut_Team_Organization/Menu/Button_Pennant");
            if (m_teamOrganizationButton != null)
            {
                m_teamOrganizationButton.SetType(AppUIButton.Type.Ok);
                var uiButton = m_teamOrganizationButton.gameObject.GetComponent<UIButton>();
                // Clicks are taken from the NGUI UIButton on the same game object; the lambda
                // passes null args, which the handlers ignore.
                EventDelegate.Add(uiButton.onClick, () => { OnClickOrganization(this, null); });
            }

            m_backButton = GetButton("Panel_Shortcut_Team_Organization/Menu/Button_Close");
            if (m_backButton != null)
            {
                m_backButton.SetType(AppUIButton.Type.Cancel);
                var uiButton = m_backButton.gameObject.GetComponent<UIButton>();
                EventDelegate.Add(uiButton.onClick, () => { OnClickBack(this, null); });
            }
            m_exciteOrganizationButton = GetButton("Panel_Shortcut_Team_Organization/Menu/Button_Excite_Match");
            if (m_exciteOrganizationButton != null)
            {
                m_exciteOrganizationButton.SetType(AppUIButton.Type.Ok);
                var uiButton = m_exciteOrganizationButton.gameObject.GetComponent<UIButton>();
                EventDelegate.Add(uiButton.onClick, () => { OnClickExcite(this, null); });
            }

            // Unlike the menu buttons there is no null check here, so Control/Button_Open and
            // Control/Button_Close must exist in the prefab or the subscription throws.
            m_openTweenController = GetButton("Control/Button_Open");
            m_openTweenController.onPlayAnimationFinished += new AppUIEventHandler(OnOpen);

            m_closeTweennController = GetButton("Control/Button_Close");
            m_closeTweennController.onPlayAnimationFinished += new AppUIEventHandler(OnCloseTweenFinished);
            
            // OnOpen is also hooked to the window's inherited onOpen event, so either source
            // clears the input lock.
            onOpen += new AppUIEventHandler(OnOpen);

            // 開いたフラグを初期化
            isOpened = false;

            Setup();
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }

        void OnOpen(object sender, object args)
        {
            WindowManager.InputGuard(false);
        }

        /// <summary>
        /// The steps run in a fixed order: lock input, play the sound, make the panel visible with
        /// alpha 1, then start the open tween. Input stays locked until OnOpen runs after the
        /// tween.
        /// </summary>
        public override void Open(object args)
        {
            var panel = gameObject.FindChild("Panel_Shortcut_Team_Organization");

            // 操作をロック
            WindowManager.InputGuard(true);

            SeHandler.Instance.Play(SystemSeID.ShortcutMenuOpen);               // 開く音
            panel.GetComponent<UIPanel>().alpha = 1.0f;

            m_openTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
        }

        /// <summary>
        /// Locks input and plays the close tween. The unlock comes from CoWaitCloseTween, which
        /// runs on the ShortcutMenuSceneWorker, so that worker must exist when this is called.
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
        /// Waits a fixed 0.4 seconds rather than the tween's finish event. It then hides the panel
        /// with alpha 0, which undoes the alpha 1 from Open, and releases the input lock.
        /// </summary>
        IEnumerator CoWaitCloseTween()
        {
            yield return new WaitForSeconds(0.4f);

            var go = gameObject.FindChild("Panel_Shortcut_Team_Organization");
            go.GetComponent<UIPanel>().alpha = 0.0f;

            // 操作のロックを解除
            WindowManager.InputGuard(false);
        }

        void Setup()
        {
        }

        void OnClickOrganization(object sender, object args)
        {
            SeHandler.Instance.Play(SystemSeID.Click);
            SceneManager.ChangeScene(ScenePattern.TeamOrganization);
        }

        void OnClickExcite(object sender, object args)
        {
            SeHandler.Instance.Play(SystemSeID.Click);
            SceneManager.ChangeScene(ScenePattern.ExciteMatch, true);
        }

        /// <summary>
        /// Cancel sound first, then the same close path used elsewhere.
        /// </summary>
        void OnClickBack(object sender, object args)
        {
            SeHandler.Instance.Play(SystemSeID.Cancel);
            CloseWindow();
        }
    }
}
