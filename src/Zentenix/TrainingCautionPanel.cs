/*
 * Shows the warning popup of the training screen and routes its buttons. On a panel-open cue it
 * hides every sub-panel, stores the error type, player id and point cost from the cue, activates
 * the one sub-panel matching that type, and opens the window after a short delay. Retry and
 * encourage buttons post cues back using the stored values. Special (paid) encouragement runs as a
 * coroutine: it may first fetch the player from the server and show a slump dialog or popup. It
 * then fills a cost confirmation panel, choosing a normal or shortage window by comparing the cost
 * with the current point balance. A shortage leads to the shop, after which the panel is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Zentenix;
using Zentenix.ProtocolService.Param;
using UnityEngine;

namespace Zentenix
{
    public class TrainingCautionPanel : UIElement, ICueReceiver<TrainingCue>
    {
        public GameObject retryObj;                     //通常の練習リトライ
        public GameObject retrySpecialObj;              //特練事前練習リトライ
        public GameObject encourageObj;                 //応援リトライ
        public GameObject encourageSpecialCoution;      //特練リトライ

        public UILabel SpecialEncourageCaptionLabel;    //特練リトライ（応援）のキャプション文言
        public UIButton SpecialEncourageStartButton;    //特練リトライ（応援）のボタン

        public UIButton StartButton;                    //通常の練習リトライ開始
        public UIButton SpecialStartButton;             //特練事前練習リトライ
        public UIButton CancelButton;                   //通常の練習リトライキャンセル
        public UIButton SpecialCancelButton;            //特練事前練習キャンセル
        public UIButton ReturnButton;                   //応援リトライキャンセル
        public UIButton EncourageConfirmCancelButton;   //応援リトライ（特練実行済み）キャンセル

        public UILabel EncourageErrorLabel;             //応援リトライの文言

        public CommonSpecialEncouragementPanel encouragementPanel;  //つくたま確認画面

        /// <summary>
        /// These are child object names that Start uses to find the special-encouragement popup and
        /// its cancel, start and caption parts.
        /// </summary>
        private readonly string ENCOURAGE_SPECIAL_COUTION_NAME = "EncourageConfirm_2";
        private readonly string ENCOURAGE_SPECIAL_COUTION_CANCEL_NAME = "Button_Cancel";
        private readonly string ENCOURAGE_SPECIAL_COUTION_START_NAME = "Button_Start";
        private readonly string ENCOURAGE_SPECIAL_COUTION_CAPTION_NAME = "Label_Caption_1";

        /// <summary>
        /// Built lazily by OnReceivedCue on the first cue and reused afterwards.
        /// </summary>
        Cue.CallBackTable<TrainingCue> callBackTable;

        /// <summary>
        /// Set only by the NG_CONDITION and SpecialExecuted branches; OnClickRetryButton sends
        /// whatever value was stored last.
        /// </summary>
        Zentenix.Training.TrainingType type;                //通常の練習リトライ、特練事前練習リトライの保持
        TrainingCue.ErrorType errorType;                //応援とリトライエラーのエラータイプ保持
        /// <summary>
        /// Written by each encouragement branch and read later by the button handlers, the server
        /// pre-check and the confirmation callback, so it always reflects the most recent open cue.
        /// </summary>
        private long selectId;                          //応援のエラーで何選手を応援するか
        /// <summary>
        /// Copied from every open cue and compared with the current point balance in
        /// SetEncouragementPanel.
        /// </summary>
        private int specialEncourageCost;               //特練応援にかかるツクタマの保持

        /// <summary>
        /// 初期化
        /// </summary>
        private void Start()
        {
            // Registers on the training cue stream; OnDestroy removes this registration.
            AddCueReceiver(Cue.Stream.Training, this);
            //特練事前練習リトライ
            retrySpecialObj = UnityExtention.FindChildPath(gameObject, "Retry_Special");
            GameObject obj;
            // retrySpecialObj is replaced by the child named Retry_Special. Each of its buttons is
            // wired only if that child exists.
            if (null != (obj = UnityExtention.FindChildPath(retrySpecialObj, "Button_Start")))
            {
                SpecialStartButton = obj.GetComponent<UIButton>();
                EventDelegate.Add(SpecialStartButton.onClick, OnClickRetryButton);
            }
            if (null != (obj = UnityExtention.FindChildPath(retrySpecialObj, "Button_Cancel")))
            {
                SpecialCancelButton = obj.GetComponent<UIButton>();
                EventDelegate.Add(SpecialCancelButton.onClick, () => SeHandler.Instance.Play(SeInfo.SE_CANCEL1));
            }
            //通常の練習リトライ
            EventDelegate.Add(StartButton.onClick, OnClickRetryButton);
            // These cancel handlers only play the cancel sound.
            EventDelegate.Add(CancelButton.onClick, () => SeHandler.Instance.Play(SeInfo.SE_CANCEL1));
            //応援リトライ
            EventDelegate.Add(ReturnButton.onClick, () => SeHandler.Instance.Play(SeInfo.SE_CANCEL1));
            //特別練習リトライ
            EventDelegate.Add(EncourageConfirmCancelButton.onClick, () => SeHandler.Instance.Play(SeInfo.SE_CANCEL1));

            // The confirmation panel is searched under the training scene worker's root at
            // CommonSpecialEncouragementPanel.ROOT_PATH. Its component is added at runtime and
            // initialised here. If the worker or the child is missing, encouragementPanel keeps
            // whatever value it already had.
            TrainingSceneWorker trainingWorker = SceneManager.FindWorker<TrainingSceneWorker>();
            if (trainingWorker != null)
            {
                Transform childObjTransform = trainingWorker.Root.gameObject.transform.FindChild(CommonSpecialEncouragementPanel.ROOT_PATH);

                if (childObjTransform != null)
                {
                    encouragementPanel = childObjTransform.gameObject.AddComponent<CommonSpecialEncouragementPanel>();
                    if (encouragementPanel != null)
                    {
                        encouragementPanel.Init();
                    }
                }
            }

            //特練応援リトライ
            encourageSpecialCoution = UnityExtention.FindChildPath(gameObject, ENCOURAGE_SPECIAL_COUTION_NAME);
            // The special popup is optional. When it is absent, its cancel button and caption
            // label are not looked up, and the open handler skips it.
            if (encourageSpecialCoution != null)
            {
                //キャンセルボタン
                GameObject cancelObj = UnityExtention.FindChildPath(encourageSpecialCoution, ENCOURAGE_SPECIAL_COUTION_CANCEL_NAME);
                if (cancelObj != null)
                {
                    UIButton cancelButton = cancelObj.GetComponent<UIButton>();
                    if (cancelButton != null)
                    {
                        EventDelegate.Add(cancelButton.onClick, () => SeHandler.Play(SeInfo.SE_CANCEL1));
                    }
                }

                //キャプションラベル
                SpecialEncourageCaptionLabel = UnityExtention.FindChild<UILabel>(encourageSpecialCoution, ENCOURAGE_SPECIAL_COUTION_CAPTION_NAME, true);
            }

            //特練リトライボタン（応援）
            GameObject startObj = UnityExtention.FindChildPath(encourageSpecialCoution, ENCOURAGE_SPECIAL_COUTION_START_NAME);
            // Only the button reference is stored here. Its click handler is bound with
            // EventDelegate.Set each time the popup is used, which replaces any earlier handler.
            if (startObj != null)
            {
                SpecialEncourageStartButton = startObj.GetComponent<UIButton>();
            }
        }

        /// <summary>
        /// 破棄
        /// </summary>
        public override void OnDestroy()
        {
            // Unregisters from the cue stream joined in Start.
            RemoveCueReceiver(this);
            base.OnDestroy();
        }

        /// <summary>
        /// キュー
        /// </summary>
        /// <param name="cue">キュー</param>
        public void OnReceivedCue(TrainingCue cue)
        {
            // TrainingCautionPanelOpen selects a sub-panel. SpecialEncouragementOpen goes straight
            // to the confirmation flow, using the errorType and selectId left by the last open
            // cue.
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<TrainingCue>
                {
                    { TrainingCue.Id.TrainingCautionPanelOpen, OnReceivedCue_TrainingCautionPanelOpen },
                    { TrainingCue.Id.SpecialEncouragementOpen, x => StartCoroutine(StartSpecialEncouragement())}
                };
            }
            callBackTable.Execute(cue);
        }

        private void OnReceivedCue_TrainingCautionPanelOpen(TrainingCue cue)
        {
            // The cast assumes the cue parameter is an ErrorPanel; any other type throws
            // InvalidCastException.
            TrainingCue.ErrorPanel request = (TrainingCue.ErrorPanel)cue.parameter;
             
            // All sub-panels are hidden first, so that only the one chosen below is visible,
            // whatever was shown before.
            retryObj.SetActive(false);
            retrySpecialObj.SetActive(false);
            encourageObj.SetActive(false);
            if (encourageSpecialCoution != null)
            {
                encourageSpecialCoution.SetActive(false);
            }

            // 各画面パネル
            this.errorType = request.errorType;
            // errorType and the cost are stored on every open, because the click handlers and
            // SetEncouragementPanel read them later rather than the cue.
            specialEncourageCost = request.specialEncourageCost;

            //応援の上限ステート判定
            if (this.errorType == TrainingCue.ErrorType.ConditionsMax)
            {
                // This uses the same label and panel as the special-limit case below. The two
                // differ only in OnClickEncourageRetryButton, where ConditionsMaxSpecial leads to
                // the paid confirmation flow.
                this.selectId = request.selectPlayerId;
                EncourageErrorLabel.text = GetText(TextId.TRAINING_TRAINING_ALERT_MAX);
                encourageObj.SetActive(true);
            }
            //応援の上限ステート判定（特練済みの場合）
            else if (this.errorType == TrainingCue.ErrorType.ConditionsMaxSpecial)
            {
                this.selectId = request.selectPlayerId;
                EncourageErrorLabel.text = GetText(TextId.TRAINING_TRAINING_ALERT_MAX);
                encourageObj.SetActive(true);
            }
            // 不調プレイヤーの場合
            else if (this.errorType == TrainingCue.ErrorType.ConditionsSlump
                    || this.errorType == TrainingCue.ErrorType.ConditionsSlumpSpecial)
            {
                // Both slump types show the same text. ConditionsSlumpSpecial additionally
                // triggers the server pre-check in StartSpecialEncouragement.
                this.selectId = request.selectPlayerId;
                EncourageErrorLabel.text = GetText(TextId.TRAINING_TRAINING_ALERT_SLUMP);
                encourageObj.SetActive(true);
            }
            //応援の特練判定
            else if (this.errorType == TrainingCue.ErrorType.ConditionsRemaining)
            {
                //特練応援の時だけ上書きする
                this.selectId = request.selectPlayerId;
                // Any UILocalizeCustom on the caption is switched off before the text is assigned
                // here. PreCheckSpecialEncourageTraining does the same before setting the slump
                // caption.
                if (SpecialEncourageCaptionLabel != null)
                {
                    UILocalizeCustom localize = SpecialEncourageCaptionLabel.gameObject.GetComponent<UILocalizeCustom>();
                    if (localize != null)
                    {
                        localize.enabled = false;
                    }
                    SpecialEncourageCaptionLabel.text = GetText(TextId.TRAINING_SPECIAL_CHEER_ALERT_1);
                }
                if (encourageSpecialCoution != null)
                {
                    encourageSpecialCoution.SetActive(true);
                }
                if (this.SpecialEncourageStartButton != null)
                {
                    // Set replaces the button's handlers, so repeated opens do not stack them. It
                    // also restores this handler after PreCheckSpecialEncourageTraining has
                    // swapped in its wait handler.
                    EventDelegate.Set(this.SpecialEncourageStartButton.onClick, () =>
                    {
                        SeHandler.Instance.Play(SeInfo.SE_SELECT);
                        StartCoroutine(StartSpecialEncouragement());
                    });
                }
            }
            // 練習のリトライの時
            else if (errorType == TrainingCue.ErrorType.NG_CONDITION)
            {
                // type を上書きする
                this.type = request.trainingType;
                // The retry and special-retry branches are the only places that store type.
                retryObj.SetActive(true);
            }
            //強化練習実施数のリトライ
            else if (errorType == TrainingCue.ErrorType.SpecialExecuted)
            {
                // type を上書きする
                this.type = request.trainingType;
                retrySpecialObj.SetActive(true);
            }
            //特練の応援
            else if (errorType == TrainingCue.ErrorType.SpecialEncouragementExec)
            {
                // This branch starts the confirmation flow at once and returns before WindowOpen,
                // so Open is not called in this case.
                selectId = request.selectPlayerId;
                StartCoroutine(StartSpecialEncouragement());
                encourageObj.SetActive(true);
                return;
            }
           // Every branch except SpecialEncouragementExec reaches this line. An unmatched
           // errorType still opens the panel, with all sub-panels hidden.
           StartCoroutine(WindowOpen());
        }
        private IEnumerator WindowOpen()
        {
            // Input is blocked for the 0.2 second delay and released only after Open has run.
            WindowManager.InputGuard(true);
            yield return new WaitForSeconds(0.2f);
            SeHandler.Instance.Play(SeInfo.SE_WINDOW);
            Open();
            WindowManager.InputGuard(false);
        }
        /// <summary>
        /// リトライボタン
        /// </summary>
        public void OnClickRetryButton()
        {
            SeHandler.Instance.Play(SeInfo.SE_SELECT);
            // type comes from the last NG_CONDITION or SpecialExecuted cue.
            PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingStartRequest).With(type));
        }

        /// <summary>
        /// 応援リトライボタン
        /// </summary>
        public void OnClickEncourageRetryButton()
        {
            SeHandler.Instance.Play(SeInfo.SE_SELECT);

            // The three special types go through the paid confirmation panel. Any other type, such
            // as ConditionsMax or ConditionsSlump, requests an ordinary ENCOURAGE choice for
            // selectId at once.
            if (this.errorType == TrainingCue.ErrorType.ConditionsMaxSpecial
                    || this.errorType == TrainingCue.ErrorType.ConditionsRemaining
                    || this.errorType == TrainingCue.ErrorType.ConditionsSlumpSpecial)
            {
                StartCoroutine(StartSpecialEncouragement());
            }
            else
            {
                PostCue(
                    new TrainingCue(Cue.Category.Data, TrainingCue.Id.StartEncourageTrainingChoice)
                        .With(new TrainingCue.EncouragementChoicesParam { playerId = this.selectId, type = Zentenix.Training.TrainingType.ENCOURAGE }));
            }
        }

        /// <summary>
        /// ツクタマ確認画面表示
        /// </summary>
        public System.Collections.IEnumerator StartSpecialEncouragement()
        {
            //不調からの特練応援の場合の事前チェック
            if (errorType == TrainingCue.ErrorType.ConditionsSlumpSpecial)
            {
                // Only ConditionsSlumpSpecial needs the pre-check. A true result means the dialog
                // has diverted the flow, so the confirmation panel must not open.
                bool isSlumpExecute = false;

                //不調からの特練応援の事前チェック
                yield return StartCoroutine(this.PreCheckSpecialEncourageTraining((result) => isSlumpExecute = result));

                //不調からの特練応援処理に変わるのでtrue
                if (isSlumpExecute) { yield break; }
            }

            //ツクタマ確認画面の実体がおかしいときはreturn
            if (!SetEncouragementPanel()) { yield break; }

            //ツクタマ確認画面を表示
            OpenEncouragementPanel();
        }

        /// <summary>
        /// つくたま確認画面の設定
        /// </summary>
        private bool SetEncouragementPanel()
        {
            //実体がおかしいときはreturn false
            if (encouragementPanel == null) { return false; }

            // Worked case: a cost of 30 with 50 points gives Normal; 30 with 30 also gives Normal,
            // because the test is >=; 30 with 20 gives Shortage.
            int needP = specialEncourageCost;
            // The balance is read afresh on every call, which is why GoToBuyTsukutama calls this
            // method again after the shop closes.
            int haveP = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
            //不足かどうか
            CommonSpecialEncouragementPanel.WindowType type = (haveP >= needP) ?
                                        CommonSpecialEncouragementPanel.WindowType.Normal : CommonSpecialEncouragementPanel.WindowType.Shortage;

            //不足の場合は補給、通常の場合は特練応援を設定
            encouragementPanel.SetViewAction(type
                                            , haveP
                                            , needP
                                            , () =>
                                            {
                                                // type is captured at setup time. An OK press
                                                // therefore opens the shop when points are short,
                                                // and otherwise posts a SPECIAL_ENCOURAGE choice for
                                                // selectId and closes the panel.
                                                if (type == CommonSpecialEncouragementPanel.WindowType.Shortage)
                                                {
                                                    GoToBuyTsukutama();
                                                }
                                                else
                                                {
                                                    PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.StartEncourageTrainingChoice)
                                                    .With(new TrainingCue.EncouragementChoicesParam { playerId = this.selectId, type = Zentenix.Training.TrainingType.SPECIAL_ENCOURAGE }));
                                                    CloseEncouragementPanel();
                                                }
                                            }
                                            , () =>
                                            {
                                                // Cancel only closes the confirmation panel;
                                                // errorType and selectId are kept.
                                                CloseEncouragementPanel();
                                            }
            );

            return true;
        }

        private IEnumerator PreCheckSpecialEncourageTraining(Action<bool> result)
        {
            // Set by the GetPlayersList callback. The loop below polls it once per frame until the
            // response arrives.
            bool isFinish = false;

            // 選手情報取得
            Zentenix.ProtocolService.Param.PlayerInfo player = new Zentenix.ProtocolService.Param.PlayerInfo();
            // Only the first returned player and the first entry of its currentConditions are
            // examined below.
            ProtocolCommon.GetPlayersList(new List<long> { this.selectId },
                response =>
                {
                    isFinish = true;
                    player = response.players[0];
                });

            //終わるまで待つ
            while (!isFinish) { yield return null; }

            //連続での特練応援だった場合
            if (player.currentConditions[0] == 4)
            {
                //ポップアップを出す
                bool waitFlag = true; //表示待ちフラグ
                // A value of 4 shows a one-button dialog and waits for its press. It then reports
                // true, so StartSpecialEncouragement stops without opening the confirmation panel.
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
                    MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_CONFIRM),
                    MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TRAINING_SPECIAL_CHEER_ALERT_MAX_SLUMP),
                    MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OK),
                    (button) => { waitFlag = false; });

                while (waitFlag) { yield return null; }

                //不調からの特練応援の処理に変わるのでtrue
                result(true); yield break;
            }
            //不調
            else if (player.currentConditions[0] == 3)
            {
                // A value of 3 swaps in the special popup with the slump caption, opens the
                // window, and waits for the start press. It then reports false, so the
                // confirmation panel follows.
                this.retryObj.SetActive(false);
                this.encourageObj.SetActive(false);
                if (SpecialEncourageCaptionLabel != null)
                {
                    UILocalizeCustom localize = SpecialEncourageCaptionLabel.gameObject.GetComponent<UILocalizeCustom>();
                    if (localize != null)
                    {
                        localize.enabled = false;
                    }
                    SpecialEncourageCaptionLabel.text = GetText(TextId.TRAINING_SPECIAL_CHEER_ALERT_1_SLUMP);
                }
                if (encourageSpecialCoution != null)
                {
                    encourageSpecialCoution.SetActive(true);
                }

                //微妙にフリッカする&ボタン押すまで強制表示なので、ポップアップにしないとでUI崩れる
                StartCoroutine(WindowOpen());

                //ボタン
                if (this.SpecialEncourageStartButton != null)
                {
                    bool waitFlag = true; //表示待ちフラグ
                    // This replaces the start button's handlers so that a press only ends the
                    // wait. With no start button, the wait is skipped.
                    EventDelegate.Set(this.SpecialEncourageStartButton.onClick, () =>
                    {
                        SeHandler.Instance.Play(SeInfo.SE_SELECT);
                        waitFlag = false;
                    });

                    while (waitFlag) { yield return null; }
                }
            }

            // Reached for a value of 3 after the press, and for any value other than 3 or 4
            // without showing anything.
            result(false);
        }

        public void GoToBuyTsukutama()
        {
            // The callback's resultOk is not read. Whatever the outcome, the top bar is refreshed
            // and the confirmation panel is rebuilt with the current balance, which may switch it
            // from Shortage to Normal.
            MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open(
                resultOk =>
                {
                    TopBarSceneWorker topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
                    if (topBarWorker != null)
                    {
                        topBarWorker.UpdateWidgets();
                    }

                    SetEncouragementPanel();
                });
        }

        /// <summary>
        /// ツクタマ確認画面表示
        /// </summary>
        public void OpenEncouragementPanel()
        {
            // Blocks input until the group 3 tween on the confirmation panel and its children
            // finishes. encouragementPanel must be set, since its gameObject is read directly.
            WindowManager.InputGuard(true);
            Tween tween = new Tween();
            tween.Group = 3;
            tween.TargetIfExternal = encouragementPanel.gameObject;
            tween.Direction = AnimationOrTween.Direction.Forward;
            tween.IncludeChildren = true;
            // Tween group 3 is first reset to its beginning, so each reopening replays it from the
            // start.
            NGUIExtensions.ResetToBeginning(tween.TargetIfExternal != null ? tween.TargetIfExternal : gameObject, tween.Group);//表示に最も近い段階に戻す
            List<Tween> tween_open = new List<Tween>();
            tween_open.Add(tween);
            StartCoroutine(ExecTween(tween_open, () =>
            {
                WindowManager.InputGuard(false);
            }));
        }

        /// <summary>
        /// ツクタマ確認画面非表示
        /// </summary>
        public void CloseEncouragementPanel()
        {
            // Closing mirrors opening but uses tween group 4 with no reset, and releases input
            // when the tween ends.
            WindowManager.InputGuard(true);
            Tween tween = new Tween();
            tween.Group = 4;
            tween.TargetIfExternal = encouragementPanel.gameObject;
            tween.Direction = AnimationOrTween.Direction.Forward;
            tween.IncludeChildren = true;
            List<Tween> tween_open = new List<Tween>();
            tween_open.Add(tween);
            StartCoroutine(ExecTween(tween_open, () =>
            {
                WindowManager.InputGuard(false);
            }));
        }

        /// <summary>
        /// ツリーンのスタート演出
        /// </summary>
        /// <param name="action"></param>
        private IEnumerator ExecTween(List<Tween> tween, Action action)
        {
            // The callback runs only after CoActionTween has finished.
            yield return StartCoroutine(CoActionTween(tween));
            action.Call();
        }

        /// <summary>
        /// つくたま確認のパネル、各設定を行う場所
        /// </summary>
        public class CommonSpecialEncouragementPanel : MonoBehaviourExtends
        {
            /// <summary>
            /// TrainingCautionPanel.Start reads ROOT_PATH to find the object this component is
            /// added to. Children named by the two paths below hold the normal and shortage
            /// windows.
            /// </summary>
            public static readonly string ROOT_PATH = "Panel_Common_Special_Encouragement";
            private readonly string SHORTAGE_TSUKUTAMA_WINDOW_PATH = "2";
            private readonly string TSUKUTAMA_WINDOW_PATH = "1";

            private UIPlayTween tweenClose;
            private UIPlayTween tweenOpen;

            public enum WindowType
            {
                Normal,//通常
                Shortage,//不足
            }

            /// <summary>
            /// Filled by Init. A window whose child is missing has no entry, and SetViewAction
            /// needs Init to have run first.
            /// </summary>
            Dictionary<WindowType, DisplayParts> Windows;

            [System.Serializable]
            public class DisplayParts
            {
                /// <summary>
                /// Unity　エディタで設定するもの
                /// </summary>
                public GameObject root;
                public UILabel captionLabel;
                public UILabel countLabel;
                public UIButton execButton;
                public UIButton cancelButton;

                /// <summary>
                /// プログラム側
                /// </summary>
                public System.Action execAct;
                public System.Action cancelAct;

                private readonly string CAPTION_PATH = "Label_Caption_1";
                private readonly string COUNT_PATH = "Label_Count";
                private readonly string EXEX_BTN_PATH = "Button_OK";
                private readonly string CANCEL_BTN_PATH = "Button_Cancel";

                ///<summary>
                /// コンストラクタ
                /// </summary>
                public DisplayParts(GameObject _root)
                {
                    this.root = _root;

                    // A null root leaves every part null. Each part is optional and is looked up
                    // by name directly under root.
                    if (root == null) { return; }
                    Transform captionTransform = this.root.transform.FindChild(CAPTION_PATH);
                    if (captionTransform != null)
                    {
                        captionLabel = captionTransform.GetComponent<UILabel>();
                    }
                    Transform countTransform = this.root.transform.FindChild(COUNT_PATH);
                    if (countTransform != null)
                    {
                        countLabel = countTransform.GetComponent<UILabel>();
                    }
                    Transform execButtonTransform = this.root.transform.FindChild(EXEX_BTN_PATH);
                    if (execButtonTransform != null)
                    {
                        execButton = execButtonTransform.GetComponent<UIButton>();
                        // The handler reads execAct at click time, so SetViewAction can replace
                        // the action without rebinding the button.
                        EventDelegate.Add(execButton.onClick, () =>
                        {
                            SeHandler.Play(SeInfo.SE_SELECT);

                            if (this.execAct != null)
                            {
                                this.execAct();
                            }
                        });
                        UIPlayTween tween = execButtonTransform.GetComponent<UIPlayTween>();
                        // Any UIPlayTween on the OK and cancel buttons is destroyed, so a press
                        // runs only the handlers bound here.
                        if (tween != null) { GameObject.Destroy(tween); }
                    }
                    Transform cancelButtonTransform = this.root.transform.FindChild(CANCEL_BTN_PATH);
                    if (cancelButtonTransform != null)
                    {
                        cancelButton = cancelButtonTransform.GetComponent<UIButton>();
                        EventDelegate.Add(cancelButton.onClick, () =>
                        {
                            SeHandler.Play(SeInfo.SE_CANCEL1);
                            if (this.cancelAct != null)
                            {
                                this.cancelAct();
                            }
                        });
                        UIPlayTween tween = cancelButtonTransform.GetComponent<UIPlayTween>();
                        if (tween != null) { GameObject.Destroy(tween); }
                    }
                }

                /// <summary>
                /// The caption shows the cost and the count label shows the current balance, both
                /// formatted as YC game parameters. The two actions replace any that were set
                /// earlier.
                /// </summary>
                public void SetViewAction(int haveTsukutama, int needTsukutama, System.Action OkAct, System.Action CancelAct)
                {
                    if (captionLabel != null)
                    {
                        captionLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TRAINING_SPECIAL_CHEER_CAPTION, new Dictionary<TextWildCard, string>() { { TextWildCard.BALL, TextManager.GetGameParamterText(TextManager.GameParameterType.YC, needTsukutama) } });
                    }
                    if (countLabel != null)
                    {
                        countLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TRAINING_SPECIAL_CHEER_CAPTION_BALL_NUM, new Dictionary<TextWildCard, string>() { { TextWildCard.NUM, TextManager.GetGameParamterText(TextManager.GameParameterType.YC, haveTsukutama) } });
                    }

                    execAct = OkAct;
                    cancelAct = CancelAct;
                }

                public void ChangeActive(bool active)
                {
                    if (this.root == null) { return; }
                    NGUITools.SetActive(this.root, active);
                }
            }

            /// <summary>
            /// 初期化
            /// </summary>
            public void Init()
            {
                // The panel object is activated, but its UIPanel alpha is set to 0, so it stays
                // invisible until the open tween changes it.
                NGUITools.SetActive(this.gameObject, true);
                UIPanel selfPanel = this.gameObject.GetComponent<UIPanel>();
                if (selfPanel != null)
                {
                    selfPanel.alpha = 0f;
                }

                this.Windows = new Dictionary<WindowType, DisplayParts>();
                //通常のつくたま確認画面
                Transform wintransform = this.gameObject.transform.FindChild(TSUKUTAMA_WINDOW_PATH);
                if (wintransform != null)
                {
                    this.Windows[WindowType.Normal] = new DisplayParts(wintransform.gameObject);
                    // Both windows start active; SetViewAction later leaves only the requested one
                    // active.
                    this.Windows[WindowType.Normal].ChangeActive(true);
                }
                //不足つくたま確認画面
                wintransform = this.gameObject.transform.FindChild(SHORTAGE_TSUKUTAMA_WINDOW_PATH);
                if (wintransform != null)
                {
                    this.Windows[WindowType.Shortage] = new DisplayParts(wintransform.gameObject);
                    this.Windows[WindowType.Shortage].ChangeActive(true);
                }
            }

            public void SetViewAction(WindowType type, int haveTsukutama, int needTsukutama, System.Action OkAct, System.Action CancelAct)
            {
                // Every window is updated: the requested type is shown and filled, and the others
                // are hidden. If the requested type has no entry, all windows end up hidden and no
                // action is set.
                foreach (var pair in this.Windows)
                {
                    if (pair.Value == null) { continue; }

                    //指定のタイプかどうか
                    bool isExec = (pair.Key == type);
                    pair.Value.ChangeActive(isExec);
                    if (!isExec) { continue; }

                    pair.Value.SetViewAction(haveTsukutama, needTsukutama, OkAct, CancelAct);
                }
            }
        }
    }
}
