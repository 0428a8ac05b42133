/*
 * Plays the end-of-game sequence for an ordinary final at-bat, either as a win or loss cut scene
 * or as a draw. Enabled selects it only on the last at-bat with no championship win, no match
 * records, and no sayonara ending in the bottom half. CoPlay compares the two totals and hands off
 * to CoPlayWinLose or CoPlayDraw. The win/lose path holds the result screen until
 * OnReceiveEventMessage clears isPlaying on NextSceneEvent, while the draw path runs on fixed
 * timers.
 */
namespace Zentenix {
  using UnityEngine;

  public class BaseballSceneEventWinningNormal : BaseballSceneEvent {

    bool isPlaying = false;

    public override bool Enabled {
      get {
        if (! data.IsLast) {
          return false;
        }

        if (BaseballSettingsProxy.WinChampionShip)
        {
          return false;
        }

        if (data.IsSayonara && data.GetLastInningSide() == ConstBaseballCommon.InningSide.Bottom)
        {
            return false;
        }

        if (data.MatchRecordInfoList.Count > 0)
        {
            return false;
        }

        return true;
      }
    }

    public override void Reset() {
    }

    public override void Enter() {
    }

    protected override System.Collections.IEnumerator CoPlay() {

      // Index 1 of TotalScore is read as the home total and index 0 as the visitor. For example, 5
      // to 3 plays EV_WIN_H, 3 to 5 plays EV_WIN_V, and 4 to 4 takes the draw path.
      var totalScoreHome = data.TotalScore[1];
      var totalScoreVisitor = data.TotalScore[0];

      if (totalScoreHome != totalScoreVisitor) {
        yield return StartCoroutine(CoPlayWinLose(totalScoreHome > totalScoreVisitor ? "EV_WIN_H" : "EV_WIN_V"));
      }
      else {
        yield return StartCoroutine(CoPlayDraw());
      }
    }

    System.Collections.IEnumerator CoPlayWinLose(string eventName) {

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

      // After the cut scene completes, the scoreboard is set to GameSet, the view fades in and the
      // BGM switches. The game-set UI follows 0.8 seconds later, and the inning UI and stats come
      // one second after that.
      BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballStadiumScoreboardEventMessage(BaseballStadiumScoreboardEventMessage.State.GameSet, data));

      yield return StartCoroutine(FadeInWithEvent());
      BaseballPlaybackEngine.Instance.bgmController.StopDigest(false);
      BaseballPlaybackEngine.Instance.bgmController.PlayWithAisac(1028);
      yield return new WaitForSeconds(0.8f);

      BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.GameSet, data));

      yield return new WaitForSeconds(1);
      BaseballUISelector.Instance.Toggle(BaseballUISelector.UIKind.ChangeInning);
      BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.UpdateStats, data));

      while (isPlaying) {
        yield return null;
      }

      yield return StartCoroutine(FadeOutWitEvent());
    }

    /// <summary>
    /// A draw plays no cut scene. The high-res ground message is sent with false, and the game-set
    /// UI and scoreboard are shown under the GameAndSetNormal camera. After a fixed five seconds it
    /// fades out, whether or not a NextSceneEvent arrived.
    /// </summary>
    System.Collections.IEnumerator CoPlayDraw() {

      BroadcastEventMessage(BaseballMessageManager.Layer.Stadium, new BaseballHighresStadiumGroundEventMessage(false));
      BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.ChangeInningBegin));
      BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.GameSet, data));
      BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballStadiumScoreboardEventMessage(BaseballStadiumScoreboardEventMessage.State.GameSet, data));

      SetCamera(data.CurrentAtBatData, BaseballCameraObserver.Situation.GameAndSetNormal);

      BaseballUISelector.Instance.HideAll();

      yield return StartCoroutine(MonoBehaviourSingleton<FadeManager>.Instance.FadeIn(0.4f));
      BaseballPlaybackEngine.Instance.bgmController.StopDigest(false);
      BaseballPlaybackEngine.Instance.bgmController.PlayWithAisac(1028);
      BaseballUISelector.Instance.Toggle(BaseballUISelector.UIKind.ChangeInning);
      BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.UpdateStats, data));
      yield return new WaitForSeconds(5);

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
