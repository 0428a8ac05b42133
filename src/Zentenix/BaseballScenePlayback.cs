namespace Zentenix
{
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives playback by running every scene event in list order for the current at-bat, then
/// advancing the at-bat until the scene data reports empty. Navigation messages stop the running
/// chain, fade out and restart it at a new at-bat index.
/// </summary>
public class BaseballScenePlayback : MonoBehaviour, IBaseballMessageBehavior
{
    private List<BaseballSceneEvent> sceneEventList;
    private BaseballSceneEvent currentSceneEvent;
    private IBaseballDataProcedure dataProcedure = new BaseballDataProcedure();
    private BaseballMessageResponse messageResponse;

    private void Start()
    {
        if (BaseballMessageManager.Instance != null)
        {
            BaseballMessageManager.Instance.Register(BaseballMessageManager.Layer.Scene, this);
        }
        else
        {
            UnityEngine.Debug.LogError("not found BaseballMessageManager.");
        }

        messageResponse = new BaseballMessageResponse();
        messageResponse.Add(BaseballEventMessage.MessageType.SceneNext, ResponseSceneNext);
        messageResponse.Add(BaseballEventMessage.MessageType.SceneReplay, ResponseSceneReplay);
        messageResponse.Add(BaseballEventMessage.MessageType.ScenePlay, ResponseScenePlay);
        messageResponse.Add(BaseballEventMessage.MessageType.SceneNextInning, ResponseSceneNextInning);
        messageResponse.Add(BaseballEventMessage.MessageType.ScenePrev, ResponseScenePrev);
        messageResponse.Add(BaseballEventMessage.MessageType.SceneStop, ResponseSceneStop);
        messageResponse.Add(BaseballEventMessage.MessageType.SceneSkip, ResponseSceneSkip);
        messageResponse.Add(BaseballEventMessage.MessageType.GameSpeed, ResponseGameSpeed);
        messageResponse.Add(BaseballEventMessage.MessageType.SceneInningLast, ResponseSceneInningLast);
        messageResponse.Add(BaseballEventMessage.MessageType.SceneLast, ResponseSceneLast);

        SetupSceneEvent();
    }

    private void Update()
    {
    }

    private void SetupSceneEvent()
    {
        GameObject go = new GameObject("SceneEvent");
        go.transform.parent = this.transform;

        sceneEventList = new List<BaseballSceneEvent>();
        // List order is playback order: each at-bat walks every entry from Cleanup to ScoreBoard,
        // and each entry decides through Enabled whether it plays.
        sceneEventList.Add(go.AddComponent<BaseballSceneEventCleanup>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventGameBegin>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventStarting>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventStartingOrder>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventVisualSettings>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventAnimatorSettings>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventInningOpen>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventAppearManager>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventIntroducingFielder>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventIntroducingPitcher>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventIntroducingRunner>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventIntroducingBatter>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventProfileBatter>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventSetupBattersBox>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventBattersBox>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventFielding>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventHomerun>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventSayonaraHomerun>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventForcedRun>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventErrorRun>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventHomein>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventEndOfInning>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventCutScenePreview>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventCutScene>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventWinningNormal>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventWinningRecord>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventWinningChampion>());
        sceneEventList.Add(go.AddComponent<BaseballSceneEventClosing>());
        // ScoreBoard must stay in the list, because a skipped playback runs only the entry whose
        // Name matches this type.
        sceneEventList.Add(go.AddComponent<BaseballSceneEventScoreBoard>());
    }

    public void PlayScene()
    {
        BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
        // The scene id list is built before any playback mode or index is set, since both are
        // applied to it.
        baseballSceneData.SetupSceneIdList();

        InitializeSceneEvent();

        // Defaults to All, so without scene info playback starts from whatever at-bat index the
        // data already holds.
        baseballSceneData.CurrentPlaybackMode = BaseballSceneData.PlaybackMode.All;

        if (UIBaseballHelper.sceneInfo != null)
        {
            if (UIBaseballHelper.sceneInfo.param.type == UIBaseballHelper.SceneType.Inning)
            {
                // Inning playback requests a replay fade-in here, matching what CoPlayInning does
                // through WaitForEventFinishedReplay.
                BaseballPlaybackEngine.Instance.replayFadeInRequested = true;
                int atBatIndex = baseballSceneData.GetAtBatIndex(UIBaseballHelper.sceneInfo.param.inning.inning, UIBaseballHelper.sceneInfo.param.inning.teamSide);
                baseballSceneData.SetPlaybackMode(BaseballSceneData.PlaybackMode.Inning);
                baseballSceneData.SetAtBatIndex(atBatIndex);
            }
            else if (UIBaseballHelper.sceneInfo.param.type == UIBaseballHelper.SceneType.Digest)
            {
                baseballSceneData.SetPlaybackMode(BaseballSceneData.PlaybackMode.Digest);
                baseballSceneData.SetAtBatIndex(baseballSceneData.FirstDigestAtBatIndex);
            }
            else
            {
                baseballSceneData.SetPlaybackMode(BaseballSceneData.PlaybackMode.All);
                baseballSceneData.SetAtBatIndex(0);
            }
        }

        StartCoroutine(CoPlay());
    }

    private void InitializeSceneEvent()
    {
        for (int i = 0; i < sceneEventList.Count; i++)
        {
            sceneEventList[i].Reset();
        }
    }

    private IEnumerator CoPlay()
    {
        bool isBusy = true;
        BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;

        GraphicsSettingsWindow.ChangeTargetFrameRate(false);

        while (isBusy)
        {
            // The inner loop plays one at-bat; the outer loop advances to the next at-bat and
            // stops once the data is empty.
            for (int i = 0; i < sceneEventList.Count; i++)
            {
                currentSceneEvent = sceneEventList[i];

                // After a stop request only the scoreboard entry runs; entries with an empty Name
                // are skipped as well.
                if (baseballSceneData.PlaybackSkipped)
                {
                    if (string.IsNullOrEmpty(currentSceneEvent.Name))
                    {
                        continue;
                    }

                    if (!currentSceneEvent.Name.Equals(typeof(BaseballSceneEventScoreBoard).Name))
                    {
                        continue;
                    }
                }

                // Data is attached only while an entry is active and is cleared afterwards, so an
                // entry never holds data outside its own turn.
                currentSceneEvent.data = baseballSceneData;

                if (currentSceneEvent.Enabled)
                {
                    currentSceneEvent.Enter();

                    var isWaiting = true;

                    // Play may finish in the same frame; the flag is polled once per frame until
                    // the callback clears it.
                    currentSceneEvent.Play(() =>
                    {
                        isWaiting = false;
                    });

                    while (isWaiting)
                    {
                        yield return null;
                    }

                    currentSceneEvent.Exit();
                    // The UI layer is told after every played entry, but never for a disabled or
                    // skipped one.
                    BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.UI,
                        new BaseballEventMessage(BaseballEventMessage.MessageType.SceneExit));
                }

                currentSceneEvent.data = null;
                currentSceneEvent = null;
            }

            baseballSceneData.Next();

            if (baseballSceneData.IsEmpty)
            {
                isBusy = false;
            }
        }
    }

    public bool activeListener
    {
        get
        {
            return gameObject.activeSelf;
        }
    }

    public void ReceiveEventMessage(BaseballEventMessage message)
    {
        // Registered playback commands take priority; any other message goes to the entry
        // currently playing, or is dropped when none is.
        if (messageResponse.ContainsKey(message.message))
        {
            messageResponse[message.message].Invoke(message);
        }
        else if (currentSceneEvent != null)
        {
            currentSceneEvent.OnReceiveEventMessage(message);
        }
    }

    private void ResponseSceneSkip(BaseballEventMessage message)
    {
        // Skip only posts a signal for the running entry to consume, and only when that entry is
        // marked cancelable.
        if (currentSceneEvent != null && currentSceneEvent.Cancelable)
        {
            ParameterBank.Put(ParameterBank.Key.SkipSceneEvent, ParameterBank.Signal);
        }
    }

    private void ResponseSceneNext(BaseballEventMessage message)
    {
        BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
        SkipPlay(baseballSceneData.NextAtBatIndex);
    }

    private void ResponseSceneLast(BaseballEventMessage message)
    {
        BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
        SkipPlay(baseballSceneData.LastAtBatIndex);
    }

    private void ResponseSceneInningLast(BaseballEventMessage message)
    {
        BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
        SkipPlay(baseballSceneData.LastInningAtBatIndex);
    }

    private void ResponseSceneReplay(BaseballEventMessage message)
    {
        BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
        // The replay signal is posted before the restart so the same at-bat index can replay.
        ParameterBank.Put(ParameterBank.Key.Replay, ParameterBank.Signal);
        SkipPlay(baseballSceneData.CurrentAtBatIndex);
    }

    private void ResponseScenePlay(BaseballEventMessage message)
    {
        var m = message as BaseballPlaySceneDirectlyEventMessage;
        if (m != null)
        {
            BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
            // Clamped to a valid at-bat range; for example, with 40 at-bats a sceneId of 55
            // becomes 39 and -3 becomes 0.
            int sceneId = Mathf.Clamp(m.sceneId, 0, baseballSceneData.AtBatDataNum - 1);
            SkipPlay(sceneId);
        }
    }

    private void ResponseSceneNextInning(BaseballEventMessage message)
    {
        int atBatIndex = BaseballPlaybackEngine.Instance.baseballSceneData.NextInningAtBatIndex;

        // -1 means there is no next inning, so the request is ignored.
        if (atBatIndex != -1)
        {
            SkipPlay(atBatIndex);
        }
    }

    private void ResponseScenePrev(BaseballEventMessage message)
    {
        BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
        SkipPlay(baseballSceneData.PreviousAtBatIndex);
    }

    private void ResponseSceneStop(BaseballEventMessage message)
    {
        // Stop is ignored during a fade that blocks input, as SkipPlay is, so two restarts never
        // overlap.
        if (FadeManager.Instance.BlockInput)
        {
            return;
        }

        // Cancels CoPlay and any pending restart before jumping straight to the scoreboard.
        StopAllCoroutines();
        StartCoroutine(CoPlayAtScoreBoard());
    }

    private void ResponseGameSpeed(BaseballEventMessage message)
    {
        var m = message as BaseballGameSpeedEventMessage;
        if (m != null)
        {
            // Changes the global Unity time scale, so it affects every scaled timer and animation,
            // not only this playback.
            Time.timeScale = m.speed;
        }
    }


    public void PlayAll()
    {
        StopAllCoroutines();
        // StopAllCoroutines is called first so the old chain can no longer drive the UI once it is
        // reset.
        BaseballUISelector.Instance.InitializeUI();
        StartCoroutine(CoPlayAll());
    }

    private IEnumerator CoPlayAll()
    {
        // The fade and cleanup must finish before the events are reset; otherwise the cancelled
        // entry could still run its Exit after Reset.
        yield return StartCoroutine(WaitForEventFinished());

        InitializeSceneEvent();

        BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
        baseballSceneData.SetPlaybackMode(BaseballSceneData.PlaybackMode.All);
        baseballSceneData.SetAtBatIndex(0);
        StartCoroutine(CoPlay());
    }

    public void PlayDigest()
    {
        StopAllCoroutines();
        BaseballUISelector.Instance.InitializeUI();
        StartCoroutine(CoPlayDigest());
    }

    private IEnumerator CoPlayDigest()
    {
        yield return StartCoroutine(WaitForEventFinished());

        InitializeSceneEvent();

        BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
        baseballSceneData.SetPlaybackMode(BaseballSceneData.PlaybackMode.Digest);
        baseballSceneData.SetAtBatIndex(baseballSceneData.FirstDigestAtBatIndex);
        StartCoroutine(CoPlay());
    }

    public void PlayInning(ConstBaseballCommon.Inning inning, ConstBaseballCommon.TeamSide teamSide)
    {
        StopAllCoroutines();
        BaseballUISelector.Instance.InitializeUI();

        BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
        int index = baseballSceneData.GetAtBatIndex(inning, teamSide);
        StartCoroutine(CoPlayInning(index));
    }

    private IEnumerator CoPlayInning(int index)
    {
        yield return StartCoroutine(WaitForEventFinishedReplay());

        InitializeSceneEvent();

        BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
        baseballSceneData.SetPlaybackMode(BaseballSceneData.PlaybackMode.Inning);
        baseballSceneData.SetAtBatIndex(index);
        StartCoroutine(CoPlay());
    }

    private IEnumerator CoPlayAtScoreBoard()
    {
        yield return StartCoroutine(WaitForEventFinished());

        InitializeSceneEvent();

        BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;

        // Index 0 is only a starting point here, because PlaybackSkipped limits the pass to the
        // scoreboard entry.
        baseballSceneData.SetPlaybackMode(BaseballSceneData.PlaybackMode.Inning);
        baseballSceneData.SetAtBatIndex(0);

        baseballSceneData.PlaybackSkipped = true;

        // Settings are saved when the viewer stops playback and jumps to the final scoreboard.
        BaseballPlaybackEngine.Instance.SaveSettingToPrefsManager();

        StartCoroutine(CoPlay());
    }

    private void SkipPlay(int index)
    {
        if (FadeManager.Instance.BlockInput)
        {
            return;
        }

        // Stopping here kills CoPlay mid-wait, leaving currentSceneEvent set; CoSkipPlay's cleanup
        // cancels and exits it.
        StopAllCoroutines();
        StartCoroutine(CoSkipPlay(index));
    }

    private IEnumerator CoSkipPlay(int index)
    {
        yield return StartCoroutine(WaitForEventFinished());

        BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
        // Unlike the Play* restarts, events are not Reset and the playback mode is kept, so only
        // the position changes.
        baseballSceneData.SetAtBatIndex(index);
        StartCoroutine(CoPlay());
    }

    private void PlayPrevInning()
    {
        int atBatIndex = BaseballPlaybackEngine.Instance.baseballSceneData.PreviousInningAtBatIndex;

        if (atBatIndex != -1)
        {
            SkipPlay(atBatIndex);
        }
    }

    private IEnumerator WaitForEventFinished()
    {
        // Everything after the fade runs behind a black screen so that repositioning is not
        // visible.
        yield return StartCoroutine(FadeManager.Instance.FadeOut(0.4f));

        // Players are repositioned from the current at-bat, which is read before the new index is
        // set.
        var data = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
        BaseballMessageManager.Instance.SendEventMessage(
            BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.Reposition, data)
        );
        BaseballMessageManager.Instance.SendEventMessage(
            BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.Reposition, data)
        );
        BaseballMessageManager.Instance.SendEventMessage(
            BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.TerminateUI)
        );

        // Waits one frame so the layers can handle Reposition and TerminateUI before the
        // interrupted entry is cancelled.
        yield return null;

        // Cancel must come before Exit so that the entry can abort its own work before it tears
        // down.
        if (currentSceneEvent != null)
        {
            currentSceneEvent.Cancel();
            currentSceneEvent.Exit();
            currentSceneEvent.data = null;
            currentSceneEvent = null;
        }

        // Pending messages from the interrupted scene are cleared so they are not delivered into
        // the restarted chain.
        BaseballMessageManager.Instance.ClearHodlingList();
    }

    private IEnumerator WaitForEventFinishedReplay()
    {
        // Differs from WaitForEventFinished only in requesting a replay fade-in before fading out.
        BaseballPlaybackEngine.Instance.replayFadeInRequested = true;
        yield return StartCoroutine(FadeManager.Instance.FadeOut(0.4f));

        var data = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
        BaseballMessageManager.Instance.SendEventMessage(
            BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.Reposition, data)
        );
        BaseballMessageManager.Instance.SendEventMessage(
            BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.Reposition, data)
        );
        BaseballMessageManager.Instance.SendEventMessage(
            BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.TerminateUI)
        );

        yield return null;

        if (currentSceneEvent != null)
        {
            currentSceneEvent.Cancel();
            currentSceneEvent.Exit();
            currentSceneEvent.data = null;
            currentSceneEvent = null;
        }

        BaseballMessageManager.Instance.ClearHodlingList();
    }
}
}
