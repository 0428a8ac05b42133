/*
 * Drives the top panel of the original-player screen. SetParameter fills the stamina gauges,
 * chance-time bar, counts, scout position and hometown numbers from one OriginalPlayerInfomation.
 * Update then keeps each training slot's recovery countdown current from the OriginalSceneWorker
 * timers. Input stays blocked from Start until SetParameter finishes. restTimers holds one entry
 * per training slot, appended in slot order by SetTrainingInfo, and Update compares against it so
 * a label is rewritten only when its countdown changes. The scout-position flow runs
 * OnScoutSetting, then OnSearchDrumRollOpened when the open tween ends, then OnDrumrollClose,
 * which sends a changed position to the server through a waiting coroutine.
 */
using Zentenix;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
public class OriginalTopPanel : UIElement
{
    /// <summary>
    /// Widgets of one training slot, indexed like originalInfo.trainingPlayers; gaugeSprite needs
    /// at least three entries because SetTrainingInfo and Update write slots 0 to 2.
    /// </summary>
    [System.Serializable]
    public class StaminaGauge
    {
        public List<UISprite> gaugeSprite;

        /// <summary>
        /// Shows the stamina above three, or is blanked when there is none.
        /// </summary>
        public UILabel overflowGauge;

        public UILabel recoveryTime;

        public GameObject miniCardRoot;

        /// <summary>
        /// Only touched for slot index 1, and only when that slot is empty.
        /// </summary>
        public GameObject platinaLock;

    }

    [System.Serializable]
    public class HomeTownInfo
    {
        public UILabel population;
        public UILabel life;
        public UILabel economy;
        public UILabel traffic;
        public UILabel amusement;

        public UIButtonCustom detailButton;
    }

    public GameObject ChanceTimeBar;
    public UILabel LeftChanceTime;

    public List<StaminaGauge> StaminaGauges;
    public UILabel CandidateNum;
    public UILabel ScoutType;
    public UIButtonCustom ScoutSettingButton;

    public UILabel ActiveRecordNum;
    public UILabel FreeRecordNum;

    public HomeTownInfo HomeTown;

    public UIButtonCustom TrainingButton;
    public UIButtonCustom CandidateButton;
    public UIButtonCustom RecordButton;

    public GameObject ScoutSettingPanel;

    public GameObject HomeTownDetailPanel;

    public GameObject MiniCard;

    /// <summary>
    /// Data last passed to SetParameter; Update does nothing while it is null, and the button
    /// handlers read it without a null check, so they rely on SetParameter having run.
    /// </summary>
    Zentenix.Define.Original.OriginalPlayerInfomation originalInfo;

    /// <summary>
    /// Last countdown in seconds shown per slot, at the same index as the slot; a new list is made
    /// on each SetParameter call.
    /// </summary>
    List<double> restTimers;

    void Start()
    {
        // Button handlers are wired once here and never removed.
        EventDelegate.Add(ScoutSettingButton.onClick, new EventDelegate.Callback(OnScoutSetting));
        EventDelegate.Add(HomeTown.detailButton.onClick, new EventDelegate.Callback(OnDetail));
        EventDelegate.Add(TrainingButton.onClick, new EventDelegate.Callback(OnTraining));
        EventDelegate.Add(CandidateButton.onClick, new EventDelegate.Callback(OnCandidate));
        EventDelegate.Add(RecordButton.onClick, new EventDelegate.Callback(OnRecord));
        // Input is blocked here and reopened at the end of SetParameter, so the buttons only act
        // once the data is in place.
        Basic.AllowInput = false;
    }

    void Update()
    {
        if(originalInfo != null)
        {
            // The worker is looked up every frame; while it is missing, nothing on the panel
            // updates.
            OriginalSceneWorker worker = Zentenix.SceneManager.FindWorker<OriginalSceneWorker>();
            if(worker != null)
            {
                for(int i = 0; i < originalInfo.trainingPlayers.Count; i++)
                {
                    // A slot without a restTimers entry is skipped; entries are only added by
                    // SetTrainingInfo, one per slot, in slot order.
                    if(restTimers.Count < (i + 1))
                    {
                        continue;
                    }

                    var ct1 = worker.GetCountDownTimeSpan(OriginalSceneWorker.TimerType.ChanceTime_1);
                    var ct2 = worker.GetCountDownTimeSpan(OriginalSceneWorker.TimerType.ChanceTime_2);
                    // The bar shows while either chance timer has time left; SetParameter only
                    // checked ChanceTime_1, so ChanceTime_2 can turn the bar on here.
                    if (ct1.TotalSeconds > 0f || ct2.TotalSeconds > 0f)
                    {
                        ChanceTimeBar.SetActive(true);
                    }
                    else
                    {
                        ChanceTimeBar.SetActive(false);
                    }

                    //選手位置によって、タイマーを変える。
                    var type = (i > 0 ? OriginalSceneWorker.TimerType.RecoverStamina_2 : OriginalSceneWorker.TimerType.RecoverStamina_1);
                    var sts = worker.GetCountDownTimeSpan(type);
                    // The label is rewritten only when the countdown moved since it was last shown
                    // and is not negative: with 65.0 stored, a reading of 64.0 writes new text and
                    // stores 64.0, and a repeated 64.0 then skips the work.
                    if (restTimers[i] != sts.TotalSeconds && sts.TotalSeconds >= 0f)
                    {
                        restTimers[i] = sts.TotalSeconds;
                        SetWildCard(TextWildCard.W156, Zentenix.TimeUtility.TimeSpanToStr(sts, forceHour: true, useDayFromat: false));
                        StaminaGauges[i].recoveryTime.text = GetText(TextId.ORIGINAL_RECOVERY_TIME_WC);

                        // When the countdown reaches zero, all three gauge sprites switch to the
                        // key 1 image, the one SetTrainingInfo uses for slots covered by stamina.
                        if(sts.TotalSeconds <= 0f)
                        {
                            for(int indx=0;indx < 3; indx++)
                            {
                                StaminaGauges[i].gaugeSprite[indx].spriteName = Zentenix.Define.Original.OriginalDefines.StaminaGaugeImageNameDict[1];
                            }
                        }
                    }
                }

            }
        }
    }

    //ミニカードシングルクリック
    private void OnSingleClickMiniCard(GameObject obj, Zentenix.ProtocolService.Param.OriginalPlayerInfo player)
    {
        OriginalSceneWorker worker = Zentenix.SceneManager.FindWorker<OriginalSceneWorker>();
        if (worker != null)
        {
            // A single click opens the same Training side panel as the Training button.
            worker.SidePanel.GetComponent<OriginalSidePanel>().SetActivePanel(OriginalSidePanel.PanelType.Training);
            SeHandler.Instance.Play(SystemSeID.Click);
        }
    }

    //ミニカードダブルクリック
    private void OnDoubleClickMiniCard(GameObject obj, Zentenix.ProtocolService.Param.OriginalPlayerInfo player)
    {
        OriginalSceneWorker worker = Zentenix.SceneManager.FindWorker<OriginalSceneWorker>();
        if (worker != null)
        {
            worker.SetBigCardOriginalPlayerInfo(player, false,Zentenix.Define.BigCard.BigCardDispType.Base);
        }
        // The BigCard scene is added even when no worker was found and no card data was set.
        Zentenix.SceneManager.AddScene(ScenePattern.BigCard);
    }

    private void OnScoutSetting()
    {
        List<DrumrollElementInfo> list = new List<DrumrollElementInfo>();
        // Only enum values that have a name in RecuitmentPositionNameDic become drumroll rows; the
        // others are left out.
        foreach(Zentenix.Define.Original.RecruitmentPosition position in Enum.GetValues(typeof(Zentenix.Define.Original.RecruitmentPosition)))
        {
            string key = string.Empty;
            if(Zentenix.Define.Original.OriginalDefines.RecuitmentPositionNameDic.TryGetValue((int)position, out key))
            {
                var element = new DrumrollElementInfo((int)position, GetText(key));
                list.Add(element);
            }
        }

        ScoutSettingPanel.SetActive(true);
        // The current recruitmentType is passed in as the preselected row, and SetDrumRollData
        // also registers OnDrumrollClose as the close callback.
        SetDrumRollData(list, originalInfo.recruitmentType, GetText(TextId.ORIGINAL_SEARCH_INSTRUCTION), GetText(TextId.ORIGINAL_PLAYER_POSITION));

        UIPlayTween t = ScoutSettingButton.gameObject.GetComponent<UIPlayTween>();
        // OnSearchDrumRollOpened removes itself from onFinished, so this registration fires once
        // per opening and does not pile up across clicks.
        EventDelegate.Add(t.onFinished, OnSearchDrumRollOpened);
        t.Play(true);
        SeHandler.Instance.Play(SystemSeID.Click);
    }

    private void OnSearchDrumRollOpened()
    {
        UIPlayTween t = ScoutSettingButton.gameObject.GetComponent<UIPlayTween>();
        EventDelegate.Remove(t.onFinished, OnSearchDrumRollOpened);

        UIDrumrollWindow window = ScoutSettingPanel.GetComponent<UIDrumrollWindow>();
        // Sets the selection again once the open tween has ended, so the drumroll lands on the
        // current position.
        window.SetSelectedId(originalInfo.recruitmentType);
    }

    private IEnumerator OnDrumrollClose(object data)
    {
        PanelCommonDialog.CallbackResult result = data as PanelCommonDialog.CallbackResult;
        // Reads the row at the first drumroll position, the one OnScoutSetting filled.
        UIDrumrollElement selectedElement = result.target.GetComponent<UIDrumrollWindow>().GetSelectedElement(UIDrumrollWindow.Pos1st);

        if (result.success)
        {
            // Nothing is sent when the same position is confirmed again.
            if(originalInfo.recruitmentType != selectedElement.id)
            {
                // The local data and the label change before the request goes out, so the label
                // shows the new position whatever the server replies.
                originalInfo.recruitmentType = (int)selectedElement.id;
                ScoutType.text = GetText(Zentenix.Define.Original.OriginalDefines.RecuitmentPositionNameDic[originalInfo.recruitmentType]);
                StartCoroutine(RequestChangeRecruitmentPosition((int)selectedElement.id));
            }


            SeHandler.Instance.Play(SystemSeID.Click);
        }
        else
        {
            SeHandler.Instance.Play(SystemSeID.Cancel);
        }

        yield return new WaitForEndOfFrame();
    }

    private void OnDetail()
    {
        HomeTownDetailPanel.SetActive(true);
        // The bonus panel gets the same homeTownInfo object whose five numbers SetParameter writes
        // into HomeTown.
        HomeTownDetailPanel.GetComponent<OriginalHomeTownBonusPanel>().SetParameter(originalInfo.homeTownInfo);

        UIPlayTween t = HomeTown.detailButton.gameObject.GetComponent<UIPlayTween>();
        t.Play(true);
        SeHandler.Instance.Play(SystemSeID.Click);
    }

    private void OnTraining()
    {
        OriginalSceneWorker worker = Zentenix.SceneManager.FindWorker<OriginalSceneWorker>();
        if (worker != null)
        {
            worker.SidePanel.GetComponent<OriginalSidePanel>().SetActivePanel(OriginalSidePanel.PanelType.Training);
            SeHandler.Instance.Play(SystemSeID.Click);
        }
    }

    private void OnCandidate()
    {
        OriginalSceneWorker worker = Zentenix.SceneManager.FindWorker<OriginalSceneWorker>();
        if (worker != null)
        {
            worker.SidePanel.GetComponent<OriginalSidePanel>().SetActivePanel(OriginalSidePanel.PanelType.Cadidate);
            SeHandler.Instance.Play(SystemSeID.Click);
        }
    }

    private void OnRecord()
    {
        OriginalSceneWorker worker = Zentenix.SceneManager.FindWorker<OriginalSceneWorker>();
        if (worker != null)
        {
            worker.SidePanel.GetComponent<OriginalSidePanel>().SetActivePanel(OriginalSidePanel.PanelType.Record);
            SeHandler.Instance.Play(SystemSeID.Click);
        }
    }

    /// <summary>
    /// Fills the whole panel from info and must run before the handlers and Update do anything
    /// useful. It rebuilds restTimers, fills each training slot through SetTrainingInfo in index
    /// order, then writes the counts, scout position and hometown numbers, and finally reopens
    /// input. The slots, chance bar and restTimers are only filled when an OriginalSceneWorker is
    /// found.
    /// </summary>
    public void SetParameter(Zentenix.Define.Original.OriginalPlayerInfomation info)
    {
        originalInfo = info;

        restTimers = new List<double>();
        OriginalSceneWorker worker = Zentenix.SceneManager.FindWorker<OriginalSceneWorker>();
        if(worker != null)
        {
            for (int i = 0; i < originalInfo.trainingPlayers.Count; i++)
            {
                var type = OriginalSceneWorker.TimerType.ChanceTime_1;

                TimeSpan tsct = worker.GetCountDownTimeSpan(type);
                // This runs once per slot but only reads ChanceTime_1, so every pass writes the
                // same bar state and text.
                ChanceTimeBar.SetActive(tsct.TotalSeconds > 0f);
                // Each wildcard is set just before GetText reads the matching _WC text, and the
                // same order is kept for every label below.
                SetWildCard(TextWildCard.W145, Zentenix.TimeUtility.TimeSpanToStr(tsct, forceHour: false, useDayFromat: false));
                LeftChanceTime.text = GetText(TextId.ORIGINAL_CHANCE_TIME_REMAIN_WC);

                SetTrainingInfo(i, originalInfo.trainingPlayers[i]);
            }
        }

        SetWildCard(TextWildCard.W142, info.candidatePlayers.Count.ToString());
        CandidateNum.text = GetText(TextId.ORIGINAL_NOW_LISTUP_NUM_WC);
        // The name is read by indexer here, unlike the TryGetValue in OnScoutSetting.
        ScoutType.text = GetText(Zentenix.Define.Original.OriginalDefines.RecuitmentPositionNameDic[originalInfo.recruitmentType]);

        SetWildCard(TextWildCard.W143,info.activeRecorders.Count.ToString());
        ActiveRecordNum.text = GetText(TextId.ORIGINAL_ACTIVE_PLAYER_NUM_WC);
        SetWildCard(TextWildCard.W144,info.freeRecorders.Count.ToString());
        FreeRecordNum.text = GetText(TextId.ORIGINAL_RETIRE_PLAYER_NUM_WC);

        HomeTown.population.text = Zentenix.StringConversion.CommaStyle(originalInfo.homeTownInfo.population);
        HomeTown.life.text = Zentenix.StringConversion.CommaStyle(originalInfo.homeTownInfo.life);
        HomeTown.traffic.text = Zentenix.StringConversion.CommaStyle(originalInfo.homeTownInfo.traffic);
        HomeTown.economy.text = Zentenix.StringConversion.CommaStyle(originalInfo.homeTownInfo.economy);
        HomeTown.amusement.text = Zentenix.StringConversion.CommaStyle(originalInfo.homeTownInfo.amusement);

        Basic.AllowInput = true;
    }

    /// <summary>
    /// Fills one slot; an originalPlayerId above zero marks the slot as filled. The restTimers
    /// entry that each branch appends keeps restTimers[idx] matched to this slot for Update.
    /// </summary>
    private void SetTrainingInfo(int idx,Zentenix.ProtocolService.Param.OriginalPlayerDevelopmentInfo player)
    {
        if(player.playerInfo.originalPlayerId > 0)
        {
            for(int i = 0; i < 3; i++)
            {
                // Slots below the stamina get key 1 and the rest key 0: stamina 2 gives 1,1,0 and
                // stamina 0 gives 0,0,0.
                var index = (i < player.stamina ? 1 : 0);
                StaminaGauges[idx].gaugeSprite[i].spriteName = Zentenix.Define.Original.OriginalDefines.StaminaGaugeImageNameDict[index];
            }

            // Stamina past the three gauges is shown as a number: stamina 5 writes 2 into W141.
            if(player.stamina > 3)
            {
                var overTim = (player.stamina - 3);
                SetWildCard(TextWildCard.W141,overTim.ToString());
                StaminaGauges[idx].overflowGauge.text = GetText(TextId.ORIGINAL_TRAINING_LIMITOVER_WC);
            }
            else
            {
                StaminaGauges[idx].overflowGauge.text = string.Empty;
            }

            StaminaGauges[idx].recoveryTime.gameObject.SetActive(true);

            // The server string only decides whether recovery is running; the time shown comes
            // from this slot's worker countdown, RecoverStamina_1 for index 0 and RecoverStamina_2
            // for any other index.
            if (Zentenix.TimeUtility.StrToTimeSpan(player.recoverStaminaTime).TotalSeconds > 0f)
            {
                OriginalSceneWorker worker = Zentenix.SceneManager.FindWorker<OriginalSceneWorker>();
                if (worker != null)
                {
                    var type = (idx > 0 ? OriginalSceneWorker.TimerType.RecoverStamina_2 : OriginalSceneWorker.TimerType.RecoverStamina_1);
                    TimeSpan ts = worker.GetCountDownTimeSpan(type);
                    SetWildCard(TextWildCard.W156, TimeUtility.TimeSpanToStr(ts, forceHour: true, useDayFromat: false));
                    StaminaGauges[idx].recoveryTime.text = GetText(TextId.ORIGINAL_RECOVERY_TIME_WC);

                    restTimers.Add(ts.TotalSeconds);
                }
            }
            else
            {
                // With no recovery pending, the label shows a zero time and restTimers gets 0.
                SetWildCard(TextWildCard.W156, TimeUtility.TimeSpanToStr(TimeSpan.FromSeconds(0f), forceHour: true, useDayFromat: false));
                StaminaGauges[idx].recoveryTime.text = GetText(TextId.ORIGINAL_RECOVERY_TIME_WC);

                restTimers.Add(0f);
            }

            MiniCardDrawer miniCard = StaminaGauges[idx].miniCardRoot.GetComponentInChildren<MiniCardDrawer>();
            // The card is built from the MiniCard prefab only when none is found under the root,
            // and it is placed on the root's layer.
            if(miniCard == null)
            {
                GameObject go = NGUITools.AddChild(StaminaGauges[idx].miniCardRoot, MiniCard);
                NGUITools.SetLayer(go, StaminaGauges[idx].miniCardRoot.layer);
                miniCard = go.GetComponent<MiniCardDrawer>();
            }

            // Handlers are replaced on every call, so the card reacts with the player from the
            // latest SetParameter.
            miniCard.OnClickAction = (go) => { OnSingleClickMiniCard(StaminaGauges[idx].miniCardRoot, player.playerInfo); };
            miniCard.OnDoubleClickAction = (go) => { OnDoubleClickMiniCard(StaminaGauges[idx].miniCardRoot, player.playerInfo); };
            miniCard.SetOriginalPlayerInfo(player.playerInfo, null);
            miniCard.SetOthersCard();
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                StaminaGauges[idx].gaugeSprite[i].spriteName = Zentenix.Define.Original.OriginalDefines.StaminaGaugeImageNameDict[0];
            }

            StaminaGauges[idx].overflowGauge.text = string.Empty;
            StaminaGauges[idx].recoveryTime.gameObject.SetActive(false);
            restTimers.Add(0f);

            MiniCardDrawer miniCard = StaminaGauges[idx].miniCardRoot.GetComponentInChildren<MiniCardDrawer>();
            if (miniCard != null)
            {
                // An existing card is hidden here, not destroyed.
                miniCard.gameObject.SetActive(false);
            }
            // Only the second slot has a lock, and it shows when userInfo.isPlatinum is zero or
            // less.
            if (idx == 1)
            {
                StaminaGauges[idx].platinaLock.SetActive((MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.isPlatinum > 0 ? false : true));
            }
        }
    }

    private void SetDrumRollData(List<DrumrollElementInfo> list,int selected, string title, string caption)
    {
        UIDrumrollWindow window = ScoutSettingPanel.GetComponent<UIDrumrollWindow>();
        window.SetDrumrollList(list, selected, UIDrumrollWindow.Pos1st);
        window.SetTitle(title);
        window.SetCaption(caption, UIDrumrollWindow.Pos1st);
        ScoutSettingPanel.GetComponent<PanelCommonDialog>().SetCallback(PanelCommonDialog.CALLBACK_TYPE_CLOSE, OnDrumrollClose);
    }

    /// <summary>
    /// Starts the request and yields every frame until its response callback sets isLoaded, which
    /// also happens for a failing status.
    /// </summary>
    IEnumerator RequestChangeRecruitmentPosition(int position)
    {
        bool isLoaded = false;
        RequestSetRecruitmentTargetPosition(position, (res) =>
        {
            isLoaded = true;
        });
        while (isLoaded == false)
        {
            yield return null;
        }
    }

    void RequestSetRecruitmentTargetPosition(int position, Action<Zentenix.ProtocolService.SetRecruitmentTargetPosition.Response> onAction)
    {
        var request = new Zentenix.ProtocolService.SetRecruitmentTargetPosition();

        request.request.recruitmentTargetPosition = position;

        ProtocolManager.Request(request);

        // On a failing status the error dialog is shown first and onAction still runs, so the
        // waiting coroutine ends either way.
        request.onReceiveResponse += (s) =>
        {
            var response = s.responseObject as Zentenix.ProtocolService.SetRecruitmentTargetPosition.Response;
            if (response.status != (int)Zentenix.Define.ErrorCode.StatusCode.SUCCESS)
            {
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, null);
            }

            if (onAction != null)
            {
                onAction(response);
            }
        };
    }
}
}
