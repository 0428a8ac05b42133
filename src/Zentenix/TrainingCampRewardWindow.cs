/*
 * Lists training-camp rewards with an exp value, a reward name, an icon and a clear mark, plus
 * total exp and exp to the next level. Open fetches reward info from the server only when nothing
 * is cached or the total exp differs from the previous open, and otherwise reuses the cached
 * response. OpenStart either builds the view through Setup and SetupListItems or shows a server
 * error and closes. The window is shown only at the end of SetupListItems, and its onOpenStart
 * event opens the scroll view just before display.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using static Zentenix.Define.ErrorCode;
using Zentenix.ProtocolService.Param;
using static Zentenix.Define.CommonDefine;
using Zentenix.network.json.ProtocolDefine;

namespace Zentenix
{
    /////////////////////////
    // イベント報酬一覧ウインドウ
    /////////////////////////
    public class TrainingCampRewardWindow : AppUIWindow
    {
        AppUIButton m_closeButton;			// クローズボタン
        AppUIScrollViewController m_scrollViewController;
        TrainingCampSceneManager m_trainingCampSceneManager;

        /// <summary>
        /// Copied from the RewardParam in Open; totalExp also decides whether the cached response
        /// can be reused.
        /// </summary>
        int nextExp;
        int totalExp;
        /// <summary>
        /// Kept across opens whatever its status, so an error response is reused too when totalExp
        /// is unchanged.
        /// </summary>
        GetTrainingCampRewardInfo.Response m_getTrainingCampRewardInfo;

        /////////////////////////////
        // ウィンドウ共通処理ゾーン
        /////////////////////////////

        // コンストラクタ
        public TrainingCampRewardWindow(AppUIControl parent, GameObject go) :
                               base(parent, go, AppUIWindow.Type.None, true, true)
        {
            InitializeUI();
        }

        /// <summary>
        /// The scroll view controller is released before the base window is disposed.
        /// </summary>
        public override void Dispose()
        {
            if (m_scrollViewController != null)
            {
                m_scrollViewController.Dispose();
                m_scrollViewController = null;
            }
            base.Dispose();
        }

        // UIの初期化
        public void InitializeUI()
        {
            m_getTrainingCampRewardInfo = null;
            m_closeButton = GetButton("Panel_Reward/Button_Close");	// Closeボタン

            if (m_closeButton != null)
            {
                m_closeButton.onClick += OnClickCloseButton;
            }

            // Both paths feed one AppUIScrollViewController, which SetupListItems clears and
            // refills on each build.
            GameObject scrollView = UnityExtention.FindChildPath(gameObject, "Panel_Reward/Scroll View");
            GameObject scrollBar = UnityExtention.FindChildPath(gameObject, "Panel_Reward/Scroll Bar");
            m_scrollViewController = new AppUIScrollViewController(scrollView, scrollBar, false);

            m_trainingCampSceneManager = (TrainingCampSceneManager)ParentScene;

            // ウィンドウが開く直前に値を設定させるようにイベントを登録
            onOpenStart += OnOpenStart;
        }

        void OnReceiveResponse(ProtocolServiceBase res)
        {
            m_getTrainingCampRewardInfo = res.responseObject as GetTrainingCampRewardInfo.Response;
            OpenStart();
        }

        void OpenStart()
        {
            // Status 0 means success; any other value shows the server error dialog and the window
            // closes.
            if (m_getTrainingCampRewardInfo.status == 0)
            {
                Setup(m_getTrainingCampRewardInfo);
            }
            else
            {
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(m_getTrainingCampRewardInfo.status);
                Close();
            }
        }

        public void Setup(GetTrainingCampRewardInfo.Response rewardInfo)
        {
            // 総獲得経験値
            UILabel label;
            // Both labels read the fields set in Open, not values from the response.
            if ((label = GetNGUILabel("Panel_Reward/Label_Exp")) != null)
            {
                label.text = totalExp.ToString();
            }

            // 次のレベルアップまでの経験値
            if ((label = GetNGUILabel("Panel_Reward/Label_Next_Level")) != null)
            {
                // The wildcard is set before GetText so the next-level text is built with the
                // current nextExp.
                MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.TRAINING_CAMP_NEXT_EXP, nextExp.ToString());
                label.text = GetText(TextId.EVENT_TRAINING_ACHIEVEMENT_NEXT);
            }

            SetupListItems(rewardInfo.rewardInfoList);
        }

        void SetupListItems(List<TrainingCampRewardInfo> rewardInfo)
        {
            // Clearing first keeps a rebuild from adding a second copy of every row.
            m_scrollViewController.RemoveAll();

            EventTrainingCampSceneWorker evWorker = SceneManager.FindWorker<EventTrainingCampSceneWorker>();
            if (evWorker == null)
            {
                // Without the worker there is no row prefab, and the method returns before Open,
                // so the window stays hidden.
                return;
            }
            GameObject prefab = evWorker.GetRewardListItemPrefab();

            foreach(var reward in rewardInfo)
            {
                GameObject item = m_scrollViewController.AddItem(prefab, false);

                // A row that could not be created is skipped; the remaining rewards are still
                // added.
                if (item == null) {
                    continue;
                }

                GameObject obj;
                // 経験値
                if ((obj = UnityExtention.FindChildPath(item, "Label_Exp")) != null)
                {
                    UILabel objLabel = obj.GetComponent<UILabel>();
                    if (objLabel != null)
                    {
                        objLabel.text = reward.exp.ToString();
                    }
                }

                // 達成項目
                if ((obj = UnityExtention.FindChildPath(item, "Label_Caption")) != null)
                {
                    UILabel objLabel = obj.GetComponent<UILabel>();
                    if (objLabel != null)
                    {
                        // Unity defers Destroy to the end of the frame, so the component still
                        // exists when the text is set below.
                        UnityEngine.Object.Destroy(obj.GetComponent<UILocalizeCustom>());
                        objLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((PresentType)reward.prizeType, reward.prizeId, reward.prizeNum);
                    }
                }

                // クリアしたかどうか
                if ((obj = UnityExtention.FindChildPath(item, "Icon_Clear")) != null)
                {
                    // The clear icon shows only when the reward's clear value equals
                    // ConditionState.Completed.
                    NGUITools.SetActive(obj, reward.clear == (int)NetDefine.ConditionState.Completed);
                }

                // 報酬アイコン
                if ((obj = UnityExtention.FindChildPath(item, "Icon_Item")) != null)
                {
                    UISprite uiSprite = obj.GetComponent<UISprite>();
                    ItemImageUtility.SetSprite(uiSprite, ApplicationModel.GetRewardIconSpriteName(ScenePattern.TrainingCamp, (PresentType)reward.prizeType, reward.prizeId));
                }
            }
            // Showing the window here triggers onOpenStart, so the scroll view opens after all
            // rows exist.
            Open();
        }

        // 開く
        public override void Open(object args)
        {
            TrainingCampSceneManager.RewardParam param = (TrainingCampSceneManager.RewardParam)args;
            GetTrainingCampRewardInfo request = new GetTrainingCampRewardInfo();
            // The check compares against totalExp from the previous open, which is why both fields
            // are assigned only after it.
            if (m_getTrainingCampRewardInfo == null || totalExp != param.totalExp)
            {
                request.onReceiveResponse += OnReceiveResponse;

                ProtocolManager.Request(request);
            }
            else
            {
                OpenStart();
            }
            // Setup reads these fields; on the cached path OpenStart already ran above, with
            // totalExp equal to param.totalExp and nextExp still from the previous open.
            nextExp = param.nextExp;
            totalExp = param.totalExp;
        }

        // ウィンドウが開く直前に値を設定させるように呼び出されるイベントメソッド
        void OnOpenStart(object sender, object args)
        {
            // Runs on every show, just before the window opens, after SetupListItems has added the
            // rows.
            m_scrollViewController.Open(false);
        }

        // クローズボタンを押されたら閉じる
        void OnClickCloseButton(object sender, object args)
        {
            Close();
        }
    }
}
