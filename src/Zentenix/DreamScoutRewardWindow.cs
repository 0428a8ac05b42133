/*
 * Shows the player's Dream Scout win-reward list in a popup window. The window is not shown by
 * Open(args) itself: that call sends a GetDreamScoutWinRewardTotal request. The response handler
 * stores the response in a field, fills the labels and the scroll list from it in Setup, and only
 * then calls the parameterless Open. On a non-success status an error dialog appears instead, and
 * its button either sends the parent Dream Scout scene back to main (EVENT_END) or closes this
 * window. The close button and scroll controller are wired once at construction and the controller
 * is released in Dispose.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// ドリームスカウト報酬ウィンドウ.
    /// </summary>
    public class DreamScoutRewardWindow : AppUIWindow
    {
        /// <summary>
        /// 閉じるボタン.
        /// </summary>
        private AppUIButton m_closeButton;

        /// <summary>
        /// 報酬リスト管理.
        /// </summary>
        private AppUIScrollViewController m_scrollViewController;

        /// <summary>
        /// 報酬一覧取得のレスポンス.
        /// </summary>
        private ProtocolService.GetDreamScoutWinRewardTotal.Response m_getDreamScoutWinRewardTotalResponse;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="parent">親.</param>
        /// <param name="go">UIからコピーしてきたゲームオブジェクト.</param>
        public DreamScoutRewardWindow(AppUIControl parent, GameObject go)
            : base(parent, go, AppUIWindow.Type.None, true, true)
        {
            // Controls are looked up and the scroll controller is built during construction, so
            // they exist before the first Open.
            InitializeUI();
        }

        /// <summary>
        /// UIを初期化.
        /// </summary>
        public void InitializeUI()
        {
            // 閉じるボタン.
            m_closeButton = GetButton("Panel_Reward/Button_Close");
            // A missing close button is tolerated; the window then has no close handler of its
            // own.
            if (m_closeButton != null)
            {
                m_closeButton.onClick += OnClickClose;
            }

            // スクロール対象のアタッチポイント.
            GameObject parent = GetGameObjectFromPath("Panel_Reward/Scroll View");
            // スクロールバー.
            GameObject targetScrollBar = GetGameObjectFromPath("Panel_Reward/Scroll Bar");
            // スクロール管理情報を作成.
            m_scrollViewController = new AppUIScrollViewController(parent, targetScrollBar);
        }

        /// <summary>
        /// 破棄.
        /// </summary>
        public override void Dispose()
        {
            // The controller is nulled after disposal so a second Dispose skips it; base disposal
            // runs last.
            if (m_scrollViewController != null)
            {
                m_scrollViewController.Dispose();
                m_scrollViewController = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// The args value is not used. The window becomes visible later, from the response handler,
        /// and only once the reward data has arrived.
        /// </summary>
        public override void Open(object args)
        {
            var request = new ProtocolService.GetDreamScoutWinRewardTotal();
            request.onReceiveResponse += OnDreamScoutWinRewardTotal;
            ProtocolManager.Request(request);
        }

        private void OnDreamScoutWinRewardTotal(ProtocolService.ProtocolServiceBase res)
        {
            // The response is kept in a field because Setup and the error-dialog callback below
            // both read it after this handler has returned.
            m_getDreamScoutWinRewardTotalResponse = res.responseObject as ProtocolService.GetDreamScoutWinRewardTotal.Response;

            if (m_getDreamScoutWinRewardTotalResponse.status == (int)Zentenix.Define.ErrorCode.StatusCode.SUCCESS)
            {
                Setup();
                Open();
            }
            else
            {
                // On failure no list is built. The status is read again when the dialog button is
                // pressed: EVENT_END casts the parent scene to DreamScoutSceneManager and asks it
                // to go to main, and any other status just closes this window.
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)m_getDreamScoutWinRewardTotalResponse.status, (SystemDialogManager.Button s) =>
                {
                    if (m_getDreamScoutWinRewardTotalResponse.status == (int)Zentenix.Define.ErrorCode.StatusCode.EVENT_END)
                    {
                        var scene = (DreamScoutSceneManager)ParentScene;
                        if (scene != null)
                        {
                            scene.GoToMain();
                        }
                    }
                    else
                    {
                        Close();
                    }
                });
            }
        }

        /// <summary>
        /// ドリームスカウト報酬のウィンドウをセットアップ
        /// </summary>
        private void Setup()
        {
            AppUILabel label;
            // Total wins go into Label_Count. The next-reward line is localized text whose
            // DREAM_SCOUT_MEDAL wildcard is replaced by next_win, so a next_win of 30 puts "30"
            // into that text.
            if ((label = GetLabel("Panel_Reward/Label_Count")) != null)
            {
                label.Text = m_getDreamScoutWinRewardTotalResponse.total_win.ToString();
            }
            if ((label = GetLabel("Panel_Reward/Label_Next")) != null)
            {
                Dictionary<TextWildCard, string> replaceDictionary = new Dictionary<TextWildCard, string>
                {
                    { TextWildCard.DREAM_SCOUT_MEDAL, m_getDreamScoutWinRewardTotalResponse.next_win.ToString() },
                };
                label.Text = GetText(TextId.EVENT_DREAMSCOUT_ACHIEVEMENT_DIALOG_NEXT_REWARD, replaceDictionary);
            }
            // スクロールビュー内容をセットアップ.
            m_scrollViewController.ResetScrollPosition();
            // Rows from an earlier opening are removed before refilling, so opening the window
            // again does not add duplicate rows.
            m_scrollViewController.RemoveAll();

            // The row prefab comes from the event scene worker. If the worker or its prefab is
            // missing, the method returns here, leaving the list empty and the scroll controller
            // not opened.
            EventDreamScoutSceneWorker eventPanel = SceneManager.FindWorker<EventDreamScoutSceneWorker>();
            if (eventPanel == null)
            {
                return;
            }
            GameObject prefab = eventPanel.GetRewardItemPrefab();
            if (prefab == null)
            {
                return;
            }
            // Each entry in totalRewards gets one row, in response order. A row the controller
            // fails to create is skipped, and the remaining rows are still added.
            foreach (var report in m_getDreamScoutWinRewardTotalResponse.totalRewards)
            {
                var attachPrefab = m_scrollViewController.AddItem(prefab);
                if (attachPrefab == null)
                {
                    continue;
                }

                GameObject go;
                UILabel labelLabel;
                if ((go = UnityExtention.FindChildPath(attachPrefab, "Label_Count")) != null)
                {
                    if ((labelLabel = go.GetComponent<UILabel>()) != null)
                    {
                        labelLabel.text = report.win.ToString();
                    }
                }
                if ((go = UnityExtention.FindChildPath(attachPrefab, "Icon_Item")) != null)
                {
                    UISprite sprite;
                    if ((sprite = go.GetComponent<UISprite>()) != null)
                    {
                        ItemImageUtility.SetSprite(sprite, ApplicationModel.GetRewardIconSpriteName(ScenePattern.DreamScout, (Zentenix.Define.CommonDefine.PresentType)report.type, report.prize_id));
                    }
                }
                if ((go = UnityExtention.FindChildPath(attachPrefab, "Label_Caption")) != null)
                {
                    if ((labelLabel = go.GetComponent<UILabel>()) != null)
                    {
                        // The caption's UILocalizeCustom component, if present, is disabled, and
                        // the caption then gets the reward name built from type, prize_id and
                        // count.
                        UILocalizeCustom component = go.GetComponent<UILocalizeCustom>();
                        if (component != null)
                        {
                            component.enabled = false;
                        }
                        labelLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((Zentenix.Define.CommonDefine.PresentType)report.type, report.prize_id, report.count);
                    }
                }
                if ((go = UnityExtention.FindChildPath(attachPrefab, "Icon_Clear")) != null)
                {
                    // The clear icon is shown only when clear equals UnderwayStatusType.CLEAR; any
                    // other value hides it.
                    if (report.clear == (int)Zentenix.Define.CommonDefine.UnderwayStatusType.CLEAR)
                    {
                        go.SetActive(true);
                    }
                    else
                    {
                        go.SetActive(false);
                    }
                }
            }

            // The scroll controller is opened only after every row has been added.
            m_scrollViewController.Open();
        }

        /// <summary>
        /// 閉じるボタンを押した時のコールバックです.
        /// </summary>
        /// <param name="sender">送信者.</param>
        /// <param name="args">追加情報.</param>
        private void OnClickClose(System.Object sender, System.Object args)
        {
            Close();
        }
    }
}
