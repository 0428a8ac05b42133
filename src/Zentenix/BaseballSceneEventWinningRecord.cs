/*
 * Plays the record cut scene after the last at-bat when the match records include a no-hit no-run,
 * perfect game or shutout, then shows the winning-record UI until told to move on. Enabled both
 * decides this and stores matchPointType. Enter uses that value to choose the sound, and CoPlay
 * uses it to choose between CoPlayShutout and CoPlayPerfect. The two play coroutines run the same
 * sequence with different cut scene names. isPlaying, cleared by a NextSceneEvent in
 * OnReceiveEventMessage, holds the record UI on screen.
 */
namespace Zentenix {
  using UnityEngine;

  public class BaseballSceneEventWinningRecord : BaseballSceneEvent {
    bool isPlaying = false;
    /// <summary>
    /// Read by Enter and CoPlay but written only in Enabled, so its value comes from the most
    /// recent Enabled call, or is the enum default before any call.
    /// </summary>
    ConstBaseballCommon.MatchPointType matchPointType;

    public override bool Enabled {
      get {
        if (! data.IsLast) {
          return false;
        }

        if (BaseballSettingsProxy.WinChampionShip)
        {
          return false;
        }

        // Unlike the normal ending, any sayonara finish disables this event, whichever half it
        // ended in.
        if (data.IsSayonara) {
            return false;
        }

        if (data.MatchRecordInfoList.Count == 0) {
          return false;
        }

        matchPointType = ConstBaseballCommon.MatchPointType.None;
        // The first matching record in list order wins. For example, a list of Shutout then
        // PerfectGame sets Shutout, and a list holding none of the three types leaves None and
        // returns false.
        foreach (var record in data.MatchRecordInfoList) {
          if (record.Type == ConstBaseballCommon.MatchPointType.NoHitNoRun
            || record.Type == ConstBaseballCommon.MatchPointType.PerfectGame
            || record.Type == ConstBaseballCommon.MatchPointType.Shutout) {
            matchPointType = record.Type;
            return true;
          }
        }
        return false;
      }
    }

    public override void Reset() {
    }

    public override void Enter() {
      if (matchPointType == ConstBaseballCommon.MatchPointType.Shutout) {
        BaseballSeUtility.PlayWithAisac(1014);
      }
      else {
        BaseballSeUtility.PlayWithAisac(1027);
      }
    }

    protected override System.Collections.IEnumerator CoPlay() {

      if (matchPointType == ConstBaseballCommon.MatchPointType.Shutout) {
        yield return StartCoroutine(CoPlayShutout("EV_SHUTOUT"));
      }
      else {
        // NoHitNoRun and PerfectGame both play EV_PERFECT; only Shutout takes the other branch.
        yield return StartCoroutine(CoPlayPerfect("EV_PERFECT"));
      }
    }

    System.Collections.IEnumerator CoPlayPerfect(string eventName) {

      yield return StartCoroutine(FadeOutWitEvent());

      BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));
      BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));
      BaseballUISelector.Instance.HideAll();

      isPlaying = true;

      var canContinuePlay = false;
      var cutScenePlayer = gameObject.AddComponent<BaseballCutScenePlayer>();
      cutScenePlayer.Play(eventName, () => {
        canContinuePlay = true;
      });

      while (! canContinuePlay) {
        yield return null;
      }
      yield return StartCoroutine(FadeInWithEvent());

      yield return new WaitForSeconds(0.8f);

      // The record UI receives the scene data and stays until a NextSceneEvent clears isPlaying.
      // Because isPlaying was raised before the cut scene, an earlier message ends this wait at
      // once.
      BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.ShowWinningRecord, data));

      yield return new WaitForSeconds(1);

      while (isPlaying) {
        yield return null;
      }

      BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.HideWinningRecord));

      yield return StartCoroutine(FadeOutWitEvent());
    }

    System.Collections.IEnumerator CoPlayShutout(string eventName) {

      yield return StartCoroutine(FadeOutWitEvent());

      BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));
      BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));
      BaseballUISelector.Instance.HideAll();

      isPlaying = true;

      var canContinuePlay = false;
      var cutScenePlayer = gameObject.AddComponent<BaseballCutScenePlayer>();
      cutScenePlayer.Play(eventName, () => {
        canContinuePlay = true;
      });

      while (! canContinuePlay) {
        yield return null;
      }
      yield return StartCoroutine(FadeInWithEvent());

      yield return new WaitForSeconds(0.8f);

      BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.ShowWinningRecord, data));

      yield return new WaitForSeconds(1);

      while (isPlaying) {
        yield return null;
      }

      BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.HideWinningRecord));

      yield return StartCoroutine(FadeOutWitEvent());
    }

    public override void Exit() {
    }

    public override void OnReceiveEventMessage(BaseballEventMessage message) {
      if (message.message == BaseballEventMessage.MessageType.NextSceneEvent) {
        isPlaying = false;
      }
    }
  }

}
