/*
 * Lets the player spend experience on six ability parameters of one selected player in a training
 * camp window. Open keeps the caller's ExpAllocationParam and requests the player's parameter-up
 * info. OnReceiveResponse then resets every row through PanelSet, which either asks the
 * onBigCardOpen handler to build a big card or refreshes the card that already exists. The up and
 * down repeat buttons go through ButtonClick, which keeps pending step counts in UpParamList and
 * remaining experience in OwnPointList, then redraws the row with WidgetUpdate. Deciding opens a
 * confirmation dialog, sends the scaled points, plays the effects and requests the info again, so
 * Update can reload the player and call the caller's updateAction.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;
using Zentenix.Define.BigCard;
using Zentenix.Define.Player;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
    /// <summary>
    /// Update advances this window each frame through m_state, which decides whether it waits for
    /// the big card to appear or for a refreshed player record to arrive.
    /// </summary>
    public class TrainingCampExpAllocationWindow : AppUIWindow
    {
        /// <summary>
        /// Holds one parameter row's labels, rank sprite, two gauges and repeat up/down buttons;
        /// InitializeUI fills one for each Parameter_N child it finds.
        /// </summary>
        public class ExpWidget
        {
            // パラメータ差分
            public UILabel PossessionExp;
            public UILabel NeedExp;
            public UILabel UpExp;
            public UILabel BaseValue;
            public UILabel TrainingValue;
            public UILabel CaptionLabel;
            public UISprite RankSprite;
            public UISprite NormlGauge;
            public UISprite TrainingGauge;
            public UIButtonRepeat UpButton;
            public UIButtonRepeat DownButton;
        }

        /// <summary>
        /// Passed in as the Open argument and kept for the window's lifetime. selectPlayer's type
        /// picks which experience list is used. Both lists are replaced with server values after a
        /// successful power-up, and updateAction is called from Update once the refreshed player
        /// arrives.
        /// </summary>
        public class ExpAllocationParam
        {
            public List<int> fielderExpList;
            public List<int> pitcherExpList;
            public PlayerInfo selectPlayer;
            public TrainingCampExpAllocationWindow.UpdateAction updateAction;
        }
        public delegate void UpdateAction(ExpAllocationParam p);

        /// <summary>
        /// Experience available per parameter index for the current player category; PanelSet
        /// points it at one of the two lists in m_expAllocationParam and copies each entry into
        /// OwnPointList.
        /// </summary>
        public List<int> expList = new List<int>();

        //能力項目
        private enum Param
        {
            /// <summary>
            /// Values 0 to 5 double as indexes into widget, effectList, UpParamList, OwnPointList
            /// and the response's parameters list, so their order must match the
            /// Parameter_1..Parameter_6 rows.
            /// </summary>
            LeftHit,
            LongHit,
            Running,
            Bunt,
            FirstReaction,
            EmotionalStrength,
        }

        private enum State
        {
            Idle,
            Sleep,
            /// <summary>
            /// Set by PanelSet on the first load; Update polls until a BigCardValues child exists
            /// under the card area, then calls Open() and returns to Idle.
            /// </summary>
            WaitingResponseBigCard,
            /// <summary>
            /// Set after a repeated info response; Update waits here until the GetPlayersList
            /// callback fills selectPlayer.
            /// </summary>
            SelectPlayerInfoUpdate,
        }

        private AppUIButton m_cancelButton = null;
        private AppUIButton m_decideButton = null;

        private GameObject m_bigCardArea = null;
        private GameObject m_fielderCaption = null;
        private GameObject m_pitcherCaption = null;
        private TrainingCampExpAllocationWindow.State m_state = TrainingCampExpAllocationWindow.State.Idle;

        //ゲージ
        public List<ExpWidget> widget = null;

        //演出オブジェクト群
        public List<GameObject> effectList = null;

        /// <summary>
        /// Pending step count per parameter. Each step adds upValue points, so 3 steps with upValue
        /// 2 are sent as 6 in pointList.
        /// </summary>
        private List<int> UpParamList = new List<int>();
        /// <summary>
        /// Experience still left per parameter after the pending steps; each row spends from its
        /// own entry, not from a shared pool.
        /// </summary>
        private List<int> OwnPointList = new List<int>();
        private ExpAllocationParam m_expAllocationParam = null;
        /// <summary>
        /// Refreshed player record from GetPlayersList; it is cleared before the request so Update
        /// can tell when the callback has run.
        /// </summary>
        private PlayerInfo selectPlayer = null;
        private PlayerInfoExtends playerEx = null;

        // パラメータUP開始情報
        private GetTrainingCampParameterUpInfo.Response m_getTrainingCampParameterUpInfo;
        /// <summary>
        /// Step count of the row being edited. ButtonClick loads it from UpParamList, changes it
        /// and stores it back, and WidgetUpdate reads it for the up-amount label.
        /// </summary>
        private int assignmentValue = 0;

        //色設定
        private Color32 colorUp = new Color32(255, 219, 77, 255);
        private Color32 colorNormal = new Color32(240, 240, 240, 255);

        public event AppUIEventHandler onBigCardOpen;

        /// <summary>
        /// True from Open until the first info response, so only that response takes the big-card
        /// creation path; later responses take the refresh path.
        /// </summary>
        private bool panelOpen = false;

        public TrainingCampExpAllocationWindow(AppUIControl parent, GameObject go)
            : base(parent, go, Type.None, true, true)
        {
            InitializeUI();
        }

        public override void Update(float elapsedTime)
        {
            switch (m_state)
            {
                case State.WaitingResponseBigCard:
                    // The card is built by the onBigCardOpen handler, so its arrival is detected
                    // by looking for BigCardValues children rather than through a callback.
                    BigCardValues[] cardValues = m_bigCardArea.GetComponentsInChildren<BigCardValues>();
                    int childCount = cardValues.Length;
                    if (childCount > 0)
                    {
                        Open();
                        m_state = TrainingCampExpAllocationWindow.State.Idle;
                    }
                    break;
                case State.SelectPlayerInfoUpdate:
                    if( selectPlayer != null )
                    {
                        // The refreshed record goes into the caller's param before PanelSet, so
                        // the rows and the card use the new abilities; the caller is then notified
                        // through updateAction.
                        m_expAllocationParam.selectPlayer = selectPlayer;
                        m_state = TrainingCampExpAllocationWindow.State.Idle;
                        PanelSet( m_state );
                        m_expAllocationParam.updateAction(m_expAllocationParam);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Looks up the buttons, card area and captions by fixed hierarchy paths and skips any that
        /// are missing, then builds one ExpWidget per Parameter_N row it finds.
        /// </summary>
        public void InitializeUI()
        {
            UILayeredWindow lw = this.PanelRoot.GetComponent<UILayeredWindow>();
            if (lw != null)
            {
                // Blurしない
                lw.IsBlur = false;
            }

            m_cancelButton = GetButton("Panel_Exp_Allocation/Button_Cancel");
            if (m_cancelButton != null)
            {
                m_cancelButton.onClick += OnClickCancel;
            }

            m_decideButton = GetButton("Panel_Exp_Allocation/Button_Decide");
            if (m_decideButton != null)
            {
                m_decideButton.onClick += OnClickDecide;
            }

            GameObject go;
            if ((go = gameObject.FindChildPath("Panel_Exp_Allocation/Big_Card_Containa")) != null)
            {
                m_bigCardArea = go;
            }

            if ((go = gameObject.FindChildPath("Panel_Exp_Allocation/Parameter_Up/Caption_Fielder")) != null)
            {
                m_fielderCaption = go;
            }
            if ((go = gameObject.FindChildPath("Panel_Exp_Allocation/Parameter_Up/Caption_Pitcher")) != null)
            {
                m_pitcherCaption = go;
            }

            widget = new List<ExpWidget>();
            effectList = new List<GameObject>();
            // N runs from 1 to 6. The child names are 1-based while list indexes are 0-based, so
            // row N lands at index N-1 when all rows are present.
            int i = 1;
            for (; i <= 6; ++i)
            {
                ExpWidget ew = new ExpWidget();
                if ((go = gameObject.FindChildPath("Panel_Exp_Allocation/Parameter_Up/Parameter_" + i)) != null)
                {
                    ew.PossessionExp = GetNGUILabel("Panel_Exp_Allocation/Parameter_Up/Parameter_" + i + "/Label_Exp_Possession");
                    ew.NeedExp = GetNGUILabel("Panel_Exp_Allocation/Parameter_Up/Parameter_" + i + "/Label_Exp_Need");
                    ew.UpExp = GetNGUILabel("Panel_Exp_Allocation/Parameter_Up/Parameter_" + i + "/Label_Exp_Up");
                    ew.BaseValue = GetNGUILabel("Panel_Exp_Allocation/Parameter_Up/Parameter_" + i + "/Label_Value");
                    ew.TrainingValue = GetNGUILabel("Panel_Exp_Allocation/Parameter_Up/Parameter_" + i + "/Label_Plus");
                    ew.CaptionLabel = GetNGUILabel("Panel_Exp_Allocation/Parameter_Up/Parameter_" + i + "/Label_Caption");

                    ew.RankSprite = go.FindChildPath("Rank").GetComponent<UISprite>();

                    ew.NormlGauge = go.FindChildPath("Parameter_Gauge/Gauge_Norml").GetComponent<UISprite>();
                    ew.TrainingGauge = go.FindChildPath("Parameter_Gauge/Gauge_Training").GetComponent<UISprite>();

                    ew.UpButton = go.FindChildPath("Button_Up").GetComponent<UIButtonRepeat>();
                    ew.UpButton.NoWait = true;
                    ew.DownButton = go.FindChildPath("Button_Down").GetComponent<UIButtonRepeat>();
                    ew.DownButton.NoWait = true;

                    widget.Add(ew);

                    // The effect object is added in the same step as its widget, which keeps
                    // effectList aligned with widget by index.
                    effectList.Add(gameObject.FindChildPath("Panel_Exp_Allocation/Parameter_Up_Effect/Effect_" + i));
                }

                AppUIButton btn;
                // The AppUIButton wrappers on the same up/down objects get Type.None, so the rows
                // are driven by the UIButtonRepeat onRepeat delegates registered below.
                if ((btn = GetButton("Panel_Exp_Allocation/Parameter_Up/Parameter_" + i + "/Button_Up")) != null)
                {
                    // タップ処理を無しにする
                    btn.SetType(AppUIButton.Type.None);
                }

                AppUIButton btn2;
                if ((btn2 = GetButton("Panel_Exp_Allocation/Parameter_Up/Parameter_" + i + "/Button_Down")) != null)
                {
                    // タップ処理を無しにする
                    btn2.SetType(AppUIButton.Type.None);
                }
            }

            // ボタンにデリゲートを設定
            if (i > 6)
            {
                // 上
                EventDelegate.Add(widget[0].UpButton.onRepeat, () => { OnPointUp(Param.LeftHit); });
                EventDelegate.Add(widget[1].UpButton.onRepeat, () => { OnPointUp(Param.LongHit); });
                EventDelegate.Add(widget[2].UpButton.onRepeat, () => { OnPointUp(Param.Running); });
                EventDelegate.Add(widget[3].UpButton.onRepeat, () => { OnPointUp(Param.Bunt); });
                EventDelegate.Add(widget[4].UpButton.onRepeat, () => { OnPointUp(Param.FirstReaction); });
                EventDelegate.Add(widget[5].UpButton.onRepeat, () => { OnPointUp(Param.EmotionalStrength); });

                // 下
                EventDelegate.Add(widget[0].DownButton.onRepeat, () => { OnPointDown(Param.LeftHit); });
                EventDelegate.Add(widget[1].DownButton.onRepeat, () => { OnPointDown(Param.LongHit); });
                EventDelegate.Add(widget[2].DownButton.onRepeat, () => { OnPointDown(Param.Running); });
                EventDelegate.Add(widget[3].DownButton.onRepeat, () => { OnPointDown(Param.Bunt); });
                EventDelegate.Add(widget[4].DownButton.onRepeat, () => { OnPointDown(Param.FirstReaction); });
                EventDelegate.Add(widget[5].DownButton.onRepeat, () => { OnPointDown(Param.EmotionalStrength); });
            }
        }

        /// <summary>
        /// Returns the experience cost of the next step at total points assign, meaning
        /// already-used plus pending. Zero uses the first condition, and otherwise the first range
        /// with rangeStart &lt;= assign &lt;= rangeEnd wins. A value outside every range uses the
        /// last condition. Example: with ranges 1–10 costing 5 and 11–20 costing 8, assign 12 costs
        /// 8 and assign 25 falls back to the last entry, also 8.
        /// </summary>
        private int OneUpParamCheck(int idx, int assign)
        {
            int useExp = 0;
            List<TrainingCampParameterUpCondition> conditions = m_getTrainingCampParameterUpInfo.parameters[idx].conditions;
            var checkCondition = conditions.Where(
                c => c.rangeStart <= assign && c.rangeEnd >= assign ).Count();
            if (assign == 0)
            {
                useExp = conditions[0].requireExp;
            }
            else if (checkCondition > 0)
            {
                var checkedCondition = conditions.Where(
                    c => c.rangeStart <= assign && c.rangeEnd >= assign).First();
                useExp = checkedCondition.requireExp;
            }
            else
            {
                useExp = conditions[conditions.Count - 1].requireExp;
            }

            return useExp;
        }

        private void OnPointUp(Param p)
        {
            ButtonClick(true, (int)p);
        }

        private void OnPointDown(Param p)
        {
            ButtonClick(false, (int)p);
        }

        /// <summary>
        /// Up computes the cost at the current total before incrementing, so it charges the price
        /// of the step being bought. Down decrements first and then computes the cost at the new
        /// total, which refunds that same price. Example: usedPoint 10, upValue 2, 1 pending step:
        /// up charges cost(12) and goes to 2 steps; down from 2 goes back to 1 and refunds
        /// cost(12).
        /// </summary>
        private void ButtonClick(bool up, int idx)
        {
            // SEをならす
            SeHandler.Instance.Play(199);

            // usedPoint is the points already applied on the server; pending points are
            // assignmentValue * upValue on top of it.
            int usedPoint = m_getTrainingCampParameterUpInfo.parameters[idx].usedPoint;
            assignmentValue = UpParamList[idx];
            int checkExp = 0;

            if (up)
            {
                //UI計算:割り振りに必要な経験値をはじき出す
                checkExp = OneUpParamCheck(idx, usedPoint + assignmentValue * m_getTrainingCampParameterUpInfo.upValue);

                assignmentValue++;

                //UI計算:割り振りに必要な経験値を所持経験値から減らす
                OwnPointList[idx] -= checkExp;
            }
            else
            {
                assignmentValue--;

                // At zero steps the down press clamps and returns before any UI change, so nothing
                // is refunded.
                if (assignmentValue < 0)
                {
                    assignmentValue = 0;
                    return;
                }

                //UI計算:割り振りに必要な経験値をはじき出す
                checkExp = OneUpParamCheck(idx, usedPoint + assignmentValue * m_getTrainingCampParameterUpInfo.upValue);

                //UI計算:割り振りに必要な経験値を所持経験値に戻す
                OwnPointList[idx] += checkExp;
            }

            // ボタンの有効無効
            if (assignmentValue > 0)
            {
                widget[idx].DownButton.isEnabled = true;
            }
            else
            {
                widget[idx].DownButton.isEnabled = false;
            }

            // UI計算: 次の表示に使うので必要経験値だけ再計算
            checkExp = OneUpParamCheck(idx, usedPoint + assignmentValue * m_getTrainingCampParameterUpInfo.upValue);

            // Up stays enabled only while the total is below maxPoint and this row's remaining
            // experience covers the next step. Example: maxPoint 100, usedPoint 96, upValue 2 and
            // 2 steps gives 100 >= 100, which disables it.
            if (assignmentValue * m_getTrainingCampParameterUpInfo.upValue + usedPoint >= m_getTrainingCampParameterUpInfo.maxPoint ||
                checkExp > OwnPointList[idx])
            {
                widget[idx].UpButton.isEnabled = false;
            }
            else
            {
                widget[idx].UpButton.isEnabled = true;
            }

            // UI計算: 最終調整
            UpParamList[idx] = assignmentValue;

            // Decide is enabled as soon as any row has at least one pending step.
            if(UpParamList.Where(u=>u>0).Count() == 0)
            {
                //すべての項目で１以上が入っていなかったら（ボタンが無効になる）
                m_decideButton.Enabled = false;
            }
            else
            {
                m_decideButton.Enabled = true;
            }

            // Widget の Update
            WidgetUpdate(idx, usedPoint, assignmentValue, checkExp);
        }

        /// <summary>
        /// Moves each row's buttons onto the NGUI UITop layer, marks the first-load path and
        /// requests parameter info for the given player; the rows are filled only when the response
        /// arrives.
        /// </summary>
        public override void Open(object args)
        {
            // ボタンをUITopにする
            foreach (var ew in widget)
            {
                NGUITools.SetLayer(ew.UpButton.gameObject, LayerMask.NameToLayer("NGUI : UITop"));
                NGUITools.SetLayer(ew.DownButton.gameObject, LayerMask.NameToLayer("NGUI : UITop"));
            }

            panelOpen = true;

            // args must be an ExpAllocationParam, or this cast throws.
            m_expAllocationParam = (ExpAllocationParam)args;

            // 選択中のプレイヤー情報を取得する
            GetTrainingCampParameterUpInfo request = new GetTrainingCampParameterUpInfo();
            request.onReceiveResponse += OnReceiveResponse;
            request.request.playerId = m_expAllocationParam.selectPlayer.playerId;
            ProtocolManager.Request( request );


        }

        /// <summary>
        /// Shared by Open and by the request in OnClickDecideEffect; panelOpen decides which of the
        /// two paths runs.
        /// </summary>
        private void OnReceiveResponse(ProtocolService.ProtocolServiceBase res)
        {
            var response = res.responseObject as GetTrainingCampParameterUpInfo.Response;

            StatusCode status = (StatusCode)response.status;
            if (status != StatusCode.SUCCESS)
            {
                // Any non-success status closes this window and the related windows through
                // FinishedEventWindow.
                FinishedEventWindow(status);
                return;
            }

            m_getTrainingCampParameterUpInfo = response;

            if( panelOpen )
            {
                // 初回のみアニメーションを呼ぶ
                // 呼びなおすと直前の姿になる。
                PanelSet(State.WaitingResponseBigCard);
                panelOpen = false;
            }
            else
            {
                // 値を破棄しておかないと動作しない
                selectPlayer = null;
                
                // タッチ無効化される直前の値に設定する
                m_state = TrainingCampExpAllocationWindow.State.SelectPlayerInfoUpdate;
                // Requests the fresh player record. The callback only stores players[0], and
                // Update picks it up while in the SelectPlayerInfoUpdate state.
                ProtocolCommon.GetPlayersList(
                    new List<long>(){m_expAllocationParam.selectPlayer.playerId},
                    delegate(GetPlayersList.Response playerList)
                    {
                        // ここで値をつめる
                        selectPlayer = playerList.players[0];
                    });

                // Cancel is enabled again here because OnParameterUpReceiveResponse disabled it.
                m_cancelButton.Enabled = true;
            }
        }

        /// <summary>
        /// Resets every row to zero pending steps with its full experience entry, sets the starting
        /// button states, and assigns m_state to the given state at the end. Player type SECOND
        /// selects the pitcher caption and list; every other type selects the fielder ones.
        /// </summary>
        private void PanelSet(State state)
        {
            // カテゴリごとに必要な経験値を切り替える
            if (m_expAllocationParam.selectPlayer.type == (int)PlayerType.SECOND)
            {
                //投手
                m_pitcherCaption.SetActive(true);
                m_fielderCaption.SetActive(false);
                expList = m_expAllocationParam.pitcherExpList;
            }
            else
            {
                //野手
                m_pitcherCaption.SetActive(false);
                m_fielderCaption.SetActive(true);
                expList = m_expAllocationParam.fielderExpList;
            }

            UpParamList.Clear();
            OwnPointList.Clear();

            int idx = 0;
            // Zeroed so the up-amount label, which WidgetUpdate reads from this field, shows 0 for
            // every row.
            assignmentValue = 0;

            // playerEx wraps selectPlayer and supplies both the base values in WidgetUpdate and
            // the card refresh.
            playerEx = new PlayerInfoExtends(m_expAllocationParam.selectPlayer);
            foreach (var ew in widget)
            {
                UpParamList.Add(0);
                OwnPointList.Add(expList[idx]);

                // 演出物を消しておく
                effectList[idx].SetActive(false);

                // 経験値を消費した能力UP量
                int usedPoint = m_getTrainingCampParameterUpInfo.parameters[idx].usedPoint;

                // 1ポイント増やすために必要な経験値
                int checkExp = OneUpParamCheck(idx, usedPoint);

                // Down starts disabled because no step is pending yet.
                ew.DownButton.isEnabled = false;
                if (usedPoint >= m_getTrainingCampParameterUpInfo.maxPoint ||
                    checkExp > expList[idx])
                {
                    ew.UpButton.isEnabled = false;
                }
                else
                {
                    ew.UpButton.isEnabled = true;
                }

                // Widgetの設定
                WidgetUpdate(idx, usedPoint, 0, checkExp);

                ++idx;
            }

            m_decideButton.Enabled = false;

            // 強化前のプレイヤーのみビッグカードを表示
            if (state == State.WaitingResponseBigCard)
            {
                // ビッグカードの生成
                onBigCardOpen(m_expAllocationParam.selectPlayer, m_bigCardArea);
            }
            else
            {
                // ビッグカードのアップデート(再生成ができない)
                BigCardValues[] cardValues = m_bigCardArea.GetComponentsInChildren<BigCardValues>();
                // On the refresh path the existing card is updated in place through the first
                // BigCardValues found under the card area.
                cardValues[0].SetViewData(playerEx, null, BigCardDispType.Full, false);
            }

            m_state = state;
        }

        /// <summary>
        /// Redraws one row, where normal is the current capability sum and assignPoint is the
        /// pending step count. Example: normal 450, upValue 2 and 3 steps give a value label of
        /// 456, gauges of 0.45 and 0.456, and a rank taken from 456.
        /// </summary>
        private void WidgetUpdate(int idx, int usedPoint, int assignPoint, int checkExp)
        {
            // 元のパラメータ
            int normal = playerEx.playerCapabilities[idx].CapabilitySum;

            //必要経験値
            widget[idx].NeedExp.text = checkExp.ToString();

            //所持経験値
            widget[idx].PossessionExp.text = OwnPointList[idx].ToString();

            //アップ量
            widget[idx].UpExp.text = (assignmentValue * m_getTrainingCampParameterUpInfo.upValue).ToString();
            // The up amount is highlighted only while steps are pending.
            if (assignmentValue * m_getTrainingCampParameterUpInfo.upValue > 0)
            {
                widget[idx].UpExp.color = colorUp;
            }
            else
            {
                widget[idx].UpExp.color = colorNormal;
            }

            //アップ後の値
            widget[idx].BaseValue.text = (normal + assignPoint * m_getTrainingCampParameterUpInfo.upValue).ToString();
            // メンバー個別の最大値補正
            CardDefines.SetLabelValue(widget[idx].BaseValue, normal + (assignPoint * m_getTrainingCampParameterUpInfo.upValue));

            // アップ前のゲージ
            widget[idx].NormlGauge.fillAmount = normal / 1000f;
            // アップ後のゲージ
            int upValue = normal + assignPoint * m_getTrainingCampParameterUpInfo.upValue;
            // Gauges treat 1000 as full, so the after-gauge overlays the before-gauge by the
            // pending increase.
            widget[idx].TrainingGauge.fillAmount = upValue / 1000f;

            //アップ後の強化ランク
            widget[idx].RankSprite.spriteName = PlayerDefines.rankSpriteSelector.Rank(CardDefines.GetBasicParamerterRank(upValue));

            //アップ後の合計強化トレーニング値
            widget[idx].TrainingValue.text = GetText(TextId.COMM_ADDITION) + (usedPoint + assignPoint * m_getTrainingCampParameterUpInfo.upValue).ToString();
            // The training total and caption are highlighted when the row has used points or
            // pending steps.
            if (usedPoint + assignPoint > 0)
            {
                widget[idx].TrainingValue.color = colorUp;
                widget[idx].CaptionLabel.color = colorUp;
            }
            else
            {
                widget[idx].TrainingValue.color = colorNormal;
                widget[idx].CaptionLabel.color = colorNormal;
            }
        }

        /// <summary>
        /// Destroys the card so that the next Open builds a new one through onBigCardOpen.
        /// </summary>
        private void OnClickCancel(object sender, object args)
        {
            // 生成したビッグカードを破棄する
            BigCardValues[] cardValues = m_bigCardArea.GetComponentsInChildren<BigCardValues>();
            foreach( BigCardValues bcv in cardValues )
            {
                GameObject.Destroy(bcv.gameObject);
            }

            // とじる
            Close();
        }
        /// <summary>
        /// Only shows the confirmation dialog; the choice is handled in OnClickPowerUp.
        /// </summary>
        private void OnClickDecide(object sender, object args)
        {
            // 強化しますがよろしいですか？
            string title = GetText(TextId.EVENT_TRAINING_STRENGTHENING_CONFIRM);
            string message = GetText(TextId.EVENT_TRAINING_STRENGTHENING_CONFIRM_MESSAGE);
            string yes = GetText( TextId.EVENT_TRAINING_STRENGTHENING_LIST_DECIDE );
            string no = GetText( TextId.COMM_CANCEL );
            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message, yes, no, new System.Action<SystemDialogManager.Button>(OnClickPowerUp), false, false );
        }

        private void OnClickPowerUp( SystemDialogManager.Button btn )
        {
            // キャンセルなら何もしない
            if( btn == SystemDialogManager.Button.Right )
            {
                return;
            }

            // パラメータUPを送る
            ExecuteTrainingCampParameterUp req = new ExecuteTrainingCampParameterUp();
            req.onReceiveResponse += OnParameterUpReceiveResponse;
            req.request.playerId = m_expAllocationParam.selectPlayer.playerId;
            // pointList carries points, not steps: each pending count is multiplied by upValue, in
            // row order.
            var UpValue = new List<int>();
            foreach( var upp in UpParamList )
            {
                UpValue.Add( upp * m_getTrainingCampParameterUpInfo.upValue );
            }
            req.request.pointList = UpValue;
            ProtocolManager.Request( req );

        }

        /// <summary>
        /// On success, stores the new per-category experience lists, turns on the effects for rows
        /// with pending steps and plays the Button_Effect animation, whose end triggers
        /// OnClickDecideEffect.
        /// </summary>
        private void OnParameterUpReceiveResponse(ProtocolService.ProtocolServiceBase res)
        {
            // サーバーから返答が帰ってくるまで処理が出来ない
            m_decideButton.Enabled = false;
            m_cancelButton.Enabled = false;

            // Unlike OnReceiveResponse, this casts the protocol object itself and reads its
            // response field.
            var response = (ExecuteTrainingCampParameterUp)res;
            
            StatusCode status = (StatusCode)response.response.status;
            if (status != StatusCode.SUCCESS)
            {
                FinishedEventWindow(status);
                return;
            }
        
            m_expAllocationParam.fielderExpList = response.response.fielderExpList;
            m_expAllocationParam.pitcherExpList = response.response.pitcherExpList;

            // アップエフェクトを表示する
            int idx = 0;
            foreach( int n in UpParamList )
            {
                if( n > 0 )
                {
                    effectList[idx].SetActive(true);
                }
                ++idx;
            }

            AppUIButton btn = GetAnimationControlButton("Button_Effect");
            // Removing before adding keeps a single subscription when the decision is made more
            // than once.
            btn.onPlayAnimationFinished -= OnClickDecideEffect;
            btn.onPlayAnimationFinished += OnClickDecideEffect;
            btn.PlayAnimation(AnimationOrTween.Trigger.OnClick);

            SeHandler.Instance.Play(200);
        }

        // 現在開いているイベントウインドウをすべて閉じる
        private void FinishedEventWindow(StatusCode st)
        {
            // If there is no parent scene, this returns without closing anything.
            TrainingCampSceneManager scene = (TrainingCampSceneManager)ParentScene;
            if (scene == null)
            {
                return;
            }

            // とじるのは自分自身
            Close();

            // PlayerSelectをとじる
            AppUIWindow pw = null;
            pw = scene.GetWindow(TrainingCampSceneManager.WindowType.PlayerSelect);
            if (pw != null)
            {
                pw.Close();
            }

            //Topをとじる
            TrainingCampTopWindow tw = null;
            tw = (TrainingCampTopWindow)scene.GetWindow(TrainingCampSceneManager.WindowType.Top);
            if (tw != null)
            {
                // A retired player shows a specific message, a closed event ends the event, and
                // any other status shows the server error; all three happen only when the Top
                // window exists.
                if ((int)st == (int)Define.ErrorCode.StatusCode.PLAYER_ALREADY_RETIRE)
                {
                    tw.FinishedEventWindow(GetText(TextId.EVENT_TRAINING_TRAINING_PLAYER_ALREADY_RETIRE));
                }
                else if ((int)st == (int)Define.ErrorCode.StatusCode.EVENT_CLOSE)
                {
                    tw.FinishedEventWindow(true);
                }
                else
                {
                    // サーバーエラーを表示する
                    SystemDialogManager.Instance.ShowServerError((int)st);
                }
            }

        }

        /// <summary>
        /// Requests the info again; panelOpen is already false, so OnReceiveResponse takes the
        /// refresh path.
        /// </summary>
        private void OnClickDecideEffect(object sender, object args)
        {
            // UI更新のために情報を取得しなおす
            GetTrainingCampParameterUpInfo uiCheck = new GetTrainingCampParameterUpInfo();
            uiCheck.onReceiveResponse += OnReceiveResponse;
            uiCheck.request.playerId = m_expAllocationParam.selectPlayer.playerId;
            ProtocolManager.Request( uiCheck );
        }

    }
}
