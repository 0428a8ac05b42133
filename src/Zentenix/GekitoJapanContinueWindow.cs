/*
 * Drives the chain of system dialogs shown when a victory-road match run can be continued or
 * ended. Open unpacks six arguments and calls Setup. Setup first corrects the dialog type against
 * the current and needed ball counts, then shows one dialog. Each button callback either sets a
 * new type and calls Setup again, or ends in OnClickContinueCancel. A successful continue request
 * builds a six-game all-win result and hands it to the onVictoryRoadContinueMatch subscribers.
 * Ending sends a confirm request and then closes the match result window, or opens the top screen
 * when the final match is being retried. m_gameResponse and the ball counts are shared between
 * these callbacks.
 */
using System;
using System.Collections.Generic;
using ProtocolGetPointInfo = Zentenix.ProtocolService.GetPointInfo;
using ProtocolStartExciteMatchEventContinue = Zentenix.ProtocolService.StartExciteMatchEventContinue;
using ProtocolStartExciteMatchEventGame = Zentenix.ProtocolService.StartExciteMatchEventGame;
using ProtocolConfirmExciteMatchEvent = Zentenix.ProtocolService.ConfirmExciteMatchEvent;

namespace Zentenix
{
    /// <summary>
    /// The window shows no widgets of its own, because InitializeUI is empty and all user
    /// interaction goes through SystemDialogManager dialogs. Open must be called before any dialog
    /// appears.
    /// </summary>
    public class GekitoJapanContinueWindow : AppUIWindow
    {
        /// <summary>
        /// The type passed to Open is only a request. Setup can swap CoutinueCheck or
        /// TsukudamaUseCheck for TsukudamaBuyCheck, and the reverse, depending on the ball counts.
        /// </summary>
        public enum ContinueWindowType
        {
            CoutinueCheck,      // 現在のチュクタマに残りチュクタマを考慮して確認ダイアログを表示する
            TsukudamaUseCheck,  // チュクタマ使用確認ダイアログを表示する
            TsukudamaBuyCheck,  // 残りチュクタマを増やすための選択肢を表示する
            WinAfter,           // 勝利後の確認ダイアログを表示する
        }

        /// <summary>
        /// Raised only after a successful continue response, with sender this and an object[] of
        /// the synthetic game response, the opponent team number and true. If no handler is
        /// attached, a successful response causes no further action, and this window and the match
        /// result window stay open.
        /// </summary>
        public AppUIEventHandler onVictoryRoadContinueMatch;            // ビクトリーロードでの「コンティニュー」実行時に呼び出されるイベント

        private int                     m_eventID;                      // 激闘イベントのID
        private ContinueWindowType      m_windowType;                   // 表示する種類
        private int                     m_currentBallNum;               // 現在のチュクタマ量
        private int                     m_needBallNum;                  // 必要なチュクタマ量
        private bool                    m_isCease;                      // 最終戦を再挑戦するかどうか
        /// <summary>
        /// Filled by both exits. The continue path stores a synthetic six-win result, and the end
        /// path stores bonus data from the confirm response, which is passed to MatchResult.Close.
        /// </summary>
        private ProtocolStartExciteMatchEventGame.Response m_gameResponse;  // 擬似的に作った試合結果
        private GekitoJapanSceneManager m_gekitoSceneManager;           // シーンマネージャ
        private ExciteMatchSceneWorker  m_exciteMatchSceneWorker;       // シーンワーカ

        /// <summary>
        /// Kept at 1 until Open overwrites it, and used only as text for the TSUKUTAMA_POWERUPPED
        /// wildcard.
        /// </summary>
        private double                  m_powerupRate = 1;              // 現在の次のチュクタマ比率

        public GekitoJapanContinueWindow(AppUIControl parent, UnityEngine.GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
        {
            InitializeUI();
        }

        public void InitializeUI()
        {
        }

        /// <summary>
        /// Args must be an object[] in this order: dialog type, current balls, needed balls, rate
        /// as a double, cease flag and event ID. Any other argument type is silently ignored and no
        /// dialog appears. Each slot is unboxed to its exact type, so a boxed long or float in an
        /// int or double slot throws InvalidCastException.
        /// </summary>
        public override void Open(object args)
        {
            if (args is object[])
            {
                object[] a = (object[])args;
                m_windowType = (ContinueWindowType)a[0];
                m_currentBallNum = (int)a[1];
                m_needBallNum = (int)a[2];
                
                m_powerupRate = (double)a[3];
                m_isCease = (bool)a[4];
                m_eventID = (int)a[5];
                Setup();
            }
        }

        /// <summary>
        /// Re-entered from the dialog callbacks after they change m_windowType, so every transition
        /// passes through the balance checks below before a dialog is shown.
        /// </summary>
        private void Setup()
        {
            if (m_windowType == ContinueWindowType.CoutinueCheck ||
                m_windowType == ContinueWindowType.TsukudamaUseCheck)
            {
                // Example: with 3 balls and 5 needed, a CoutinueCheck or TsukudamaUseCheck request
                // becomes TsukudamaBuyCheck, so the use confirmation is never offered without
                // enough balls.
                if (m_currentBallNum < m_needBallNum)
                {
                    m_windowType = ContinueWindowType.TsukudamaBuyCheck;
                }
            }
            // Example: with 5 balls and 5 needed, a TsukudamaBuyCheck request becomes
            // CoutinueCheck. Equality counts as enough.
            if (m_windowType == ContinueWindowType.TsukudamaBuyCheck && m_currentBallNum >= m_needBallNum)
            {
                m_windowType = ContinueWindowType.CoutinueCheck;
            }
            switch (m_windowType)
            {
                case ContinueWindowType.CoutinueCheck:
                    {
                        Dictionary<TextWildCard, string> param = new Dictionary<TextWildCard, string>() {
                            {TextWildCard.TSUKUTAMA_NEED, m_needBallNum.ToString()},
                            {TextWildCard.TSUKUTAMA_POWERUPPED, m_powerupRate.ToString()},
                            {TextWildCard.TSUKUTAMA_HAVE, m_currentBallNum.ToString()}
                        };
                        // The cease flag chooses the retry-after-final-match text. Both texts
                        // receive the needed, rate and held values.
                        string Text = GetText(m_isCease ? TextId.EVENT_FIGHTING_AFTER_RETRY_TEXT : TextId.EVENT_FIGHTING_RETRY_TEXT, param);
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(GetText(TextId.EVENT_FIGHTING_RETRY_CAPTION), Text, GetText(TextId.EVENT_FIGHTING_RETRY), GetText(TextId.COMM_END),
                            (SystemDialogManager.Button button) =>
                            {
                                // 「コンティニュー」選択
                                if (button == SystemDialogManager.Button.Left)
                                {
                                    // The left button moves to the use confirmation. Calling Setup
                                    // again sends it to the buy dialog if the balance fell short
                                    // in the meantime.
                                    m_windowType = ContinueWindowType.TsukudamaUseCheck;
                                    Setup();
                                }
                                // 「やめる」選択
                                else if (button == SystemDialogManager.Button.Right)
                                {
                                    OnClickContinueCancel();
                                }
                            });
                    }
                    // Each case shows one dialog and returns. Further steps happen only in the
                    // button callbacks.
                    break;
                case ContinueWindowType.TsukudamaBuyCheck:
                    {
                        Dictionary<TextWildCard, string> param = new Dictionary<TextWildCard, string>() {
                            {TextWildCard.TSUKUTAMA_NEED, m_needBallNum.ToString()},
                            {TextWildCard.TSUKUTAMA_POWERUPPED, m_powerupRate.ToString()},
                            {TextWildCard.TSUKUTAMA_HAVE, m_currentBallNum.ToString()},
                        };
                        // Uses the same text choice as CoutinueCheck, but the left button opens
                        // the shop instead of continuing.
                        string Text = GetText(m_isCease ? TextId.EVENT_FIGHTING_AFTER_RETRY_TEXT : TextId.EVENT_FIGHTING_RETRY_TEXT, param);
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(GetText(TextId.EVENT_FIGHTING_RETRY_CAPTION), Text, GetText(TextId.EVENT_FIGHTING_BUY_TSUKUBALL), GetText(TextId.COMM_END),
                            (SystemDialogManager.Button button) =>
                            {
                                // 「チュクタマを購入する」選択
                                if (button == SystemDialogManager.Button.Left)
                                {
                                    // If the shop reports resultOk false, nothing more happens, so
                                    // no dialog is shown again and the window stays open.
                                    MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open((bool resultOk) =>
                                    {
                                        if (resultOk)
                                        {
                                            // After a purchase, the point info is fetched again.
                                            // The new balance is then read from ApplicationModel
                                            // rather than from the callback's response r.
                                            ExciteMatchSceneWorker.GetPointInfo((ProtocolGetPointInfo.Response r) =>
                                            {
                                                m_currentBallNum = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
                                                m_windowType = ContinueWindowType.TsukudamaUseCheck;
                                                // Setup checks the refreshed balance again, so a
                                                // purchase that is still too small leads back to the
                                                // buy dialog.
                                                Setup();
                                            });
                                        }
                                    });
                                }
                                // 「やめる」選択
                                else if (button == SystemDialogManager.Button.Right)
                                {
                                    OnClickContinueCancel();
                                }
                            });
                    }
                    break;
                case ContinueWindowType.TsukudamaUseCheck:
                    {
                        Dictionary<TextWildCard, string> param = new Dictionary<TextWildCard, string>() {
                            {TextWildCard.TSUKUTAMA_NEED, m_needBallNum.ToString()},
                            {TextWildCard.TSUKUTAMA_HAVE, m_currentBallNum.ToString()}
                        };
                        // Only the needed and held counts are shown here. The rate and the cease
                        // flag do not affect this text.
                        string Text = GetText(TextId.EVENT_FIGHTING_RETRY_CONFIRM_TEXT, param);
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(GetText(TextId.EVENT_FIGHTING_RETRY_CAPTION), Text, GetText(TextId.COMM_OK), GetText(TextId.COMM_CANCEL),
                            (SystemDialogManager.Button button) =>
                            {
                                // OK 選択
                                if (button == SystemDialogManager.Button.Left)
                                {
                                    // Requests the continue for m_eventID. Everything afterwards
                                    // runs in the response handler.
                                    ProtocolStartExciteMatchEventContinue protocol = new ProtocolStartExciteMatchEventContinue();
                                    protocol.request.eventId = m_eventID;        // 激闘イベントのID
                                    ProtocolManager.Request(protocol);
                                    protocol.onReceiveResponse += (ProtocolService.ProtocolServiceBase s) =>
                                    {
                                        ProtocolStartExciteMatchEventContinue.Response response = s.responseObject as ProtocolStartExciteMatchEventContinue.Response;
                                        // On failure, only the status error dialog is shown, and
                                        // this window and the match result window stay as they
                                        // are.
                                        if (response.status != (int)Define.ErrorCode.StatusCode.Success)
                                        {
                                            // StartExciteMatchEventContinue 失敗
                                            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status);
                                        }
                                        else
                                        {
                                            // Everything below depends on a subscriber being
                                            // present, including closing both windows and updating
                                            // the top bar.
                                            if (onVictoryRoadContinueMatch != null)
                                            {
                                                // MatchResult画面に試合結果を流し込む

                                                m_gameResponse = new ProtocolStartExciteMatchEventGame.Response()
                                                {
                                                    opponentTeam = response.opponentTeam,
                                                    conditions = response.conditions,
                                                    getEventPoint = response.getEventPoint,
                                                    pointInfo = response.pointInfo,
                                                    victoryWinCount = response.victoryWinCount,
                                                    victoryRoadStatus = response.victoryRoadStatus,
                                                    matchResult = new ProtocolService.Param.ExciteMatchResult()
                                                    {
                                                        winNum = 6,
                                                        loseNum = 0,
                                                        drawNum = 0,
                                                        medalNum = 0,
                                                        medalBoostRate = 0,
                                                        yp = 0,
                                                        ypBoostRate = 0,
                                                        skillMaterials = new List<ProtocolService.Param.DropSkillMaterial>(),
                                                        treasureBoxGauge = 0,
                                                        clearCondition = 0,
                                                    },
                                                };

                                                // 6試合分作る
                                                m_gameResponse.gameResults = new List<Zentenix.ProtocolService.Param.ExciteMatchGameResult>();
                                                // Builds six game entries to match winNum = 6 in
                                                // matchResult, all marked with gameId -1 and result
                                                // 1.
                                                for (var gameIndex = 0; gameIndex < 6; ++gameIndex)
                                                {
                                                    // UnityEngine.Random.Range with int arguments
                                                    // excludes the maximum, so Range(1, 11) gives 1 to
                                                    // 10.
                                                    int hScore = UnityEngine.Random.Range(1, 11);           // 自チーム得点: 1～10 の乱数を得る
                                                    // Because the upper bound is exclusive, the opponent
                                                    // always scores less. Example: hScore 4 gives aScore
                                                    // from 0 to 3, so every game is a win.
                                                    int aScore = UnityEngine.Random.Range(0, hScore);       // 相手チーム得点: 0～x-1 (x は自チーム得点)

                                                    // isHomeGame is 1 for indexes 0 to 2 and 0 for
                                                    // indexes 3 to 5, which gives three home games
                                                    // followed by three away games.
                                                    Zentenix.ProtocolService.Param.ExciteMatchGameResult rg = new Zentenix.ProtocolService.Param.ExciteMatchGameResult()
                                                    {
                                                        gameId = -1,
                                                        result = 1,
                                                        runsScore = hScore,
                                                        runsAgainst = aScore,
                                                        isHomeGame = (gameIndex < 3) ? 1 : 0
                                                    };
                                                    m_gameResponse.gameResults.Add(rg);
                                                }

                                                // The second element casts the opponent's teamLogo
                                                // to Define.Player.TeamNo. The third element is the
                                                // victory road progress flag.
                                                object[] continueArgs =
                                                {
                                                    m_gameResponse,                             // 試合の結果
                                                    (Define.Player.TeamNo)response.opponentTeam.teamLogo,   // 相手チームを記録
                                                    true                                        // ビクトリーロード進展フラグ
                                                };
                                                // Subscribers receive the synthetic result before
                                                // MatchResult is closed below.
                                                onVictoryRoadContinueMatch(this,continueArgs);

                                                // MatchResult画面を閉じる
                                                object[] closeArgs =
                                                {
                                                    false,  // GekitoTopOpen は開かない
                                                    null,
                                                };
                                                // The first closeArgs element being false keeps the
                                                // top screen from opening. The MatchResult window is
                                                // closed only when the parent scene is a
                                                // GekitoJapanSceneManager.
                                                m_gekitoSceneManager = ParentScene as GekitoJapanSceneManager;
                                                if (m_gekitoSceneManager != null)
                                                {
                                                    m_gekitoSceneManager.GetWindow(GekitoJapanSceneManager.WindowType.MatchResult).Close(closeArgs);
                                                }

                                                // After closing, the top bar gets pointInfo.vm minus
                                                // m_needBallNum. For example, vm 12 and need 5 post
                                                // 7.
                                                Close();

                                                // チュクタマ表示を更新する
                                                MonoBehaviourSingleton<CueManager>.Instance.Post(
                                                    new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateTsukuroTama)
                                                    .With(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm - m_needBallNum),
                                                    null
                                                );
                                            }
                                        }
                                    };

                                }
                                // キャンセル選択
                                else if (button == SystemDialogManager.Button.Right)
                                {
                                    // Cancel returns to the first dialog. Setup re-evaluates the
                                    // balance, so a shortfall leads to the buy dialog instead.
                                    m_windowType = ContinueWindowType.CoutinueCheck;
                                    Setup();
                                }
                            });
                    }
                    break;
                case ContinueWindowType.WinAfter:
                    {
                        // Either button on this one-button dialog leads to OnClickContinueCancel.
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(GetText(TextId.EVENT_FIGHTING_AFTER_WIN_CAPTION), GetText(TextId.EVENT_FIGHTING_AFTER_WIN_TEXT), GetText(TextId.COMM_OK),
                            (SystemDialogManager.Button button) =>
                            {
                                OnClickContinueCancel();
                            });
                    }
                    break;
            }
        }

        /// <summary>
        /// Shared exit for the end, cancel and after-win choices. It clears the victory road flags
        /// locally right away, then confirms the event with the server.
        /// </summary>
        private void OnClickContinueCancel()
        {
            // The worker is stored in the field so that the response handler below can use it for
            // GekitoTopOpen.
            m_exciteMatchSceneWorker = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (m_exciteMatchSceneWorker != null )
            {
                // ビクトリーロードを終了する
                m_exciteMatchSceneWorker.EventInfo.isVictoryRoad = 0;
                // Both flags are cleared before the confirm request is sent, so they stay cleared
                // even if the server returns an error.
                m_exciteMatchSceneWorker.EventInfo.isVictoryRoadContinue = 0;
                MonoBehaviourSingleton<CueManager>.Instance.Post(
                    new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.UpdateTeamButton)
                    .With(0),
                    null
                );
            }

            // Sends the confirm request for m_eventID, and the result is handled in the response
            // callback.
            ProtocolConfirmExciteMatchEvent protocol = new ProtocolConfirmExciteMatchEvent();
            protocol.request.eventId = m_eventID;        // 激闘イベントのID
            ProtocolManager.Request(protocol);
            protocol.onReceiveResponse += (ProtocolService.ProtocolServiceBase s) =>
            {
                ProtocolConfirmExciteMatchEvent.Response response =
                    s.responseObject as ProtocolConfirmExciteMatchEvent.Response;
                // On failure, the error dialog is shown and Close is skipped, so the window stays
                // open.
                if (response.status != (int)Define.ErrorCode.StatusCode.Success)
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance
                        .ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status);
                }
                else
                {
                    // When the final match is being retried, the top screen is opened through the
                    // worker, and nothing happens there if no worker was found.
                    if (m_isCease)
                    {
                        // ビクトリーロードトップ画面へ
                        if (m_exciteMatchSceneWorker != null)
                        {
                            m_exciteMatchSceneWorker.GekitoTopOpen(false);
                        }
                    }
                    else
                    {
                        // Otherwise, a response is built with the app's current pointInfo, the
                        // confirm response's bonus data and victoryRoadStatus 1, and it is passed
                        // as MatchResult's close argument.
                        m_gameResponse = new ProtocolStartExciteMatchEventGame.Response()
                        {
                            pointInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo,
                            hitChanceBonuses = response.hitChanceBonuses,
                            getChanceBonusBoxes = response.getChanceBonusBoxes,
                            bonusGauge = response.bonusGauge,
                            bonusGaugeIncrement = response.bonusGaugeIncrement,
                            keyNum = response.keyNum,
                            requireKeyNum = response.requireKeyNum,
                            requireSC = response.requireSC,
                            isBonusTime = response.isBonusTime,
                            bonusTimeSec = response.bonusTimeSec,
                            bonusTimeRate = response.bonusTimeRate,
                            victoryRoadStatus = 1,
                        };


                        m_gekitoSceneManager = ParentScene as GekitoJapanSceneManager;
                        if (m_gekitoSceneManager != null)
                        {
                            m_gekitoSceneManager.GetWindow(GekitoJapanSceneManager.WindowType.MatchResult)
                                .Close(m_gameResponse);
                        }
                    }
                    // Reached only on success, for both branches.
                    Close();
                }
            };
        }
    }
}
