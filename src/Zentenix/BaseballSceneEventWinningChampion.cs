/*
 * Plays the championship cut scene after the last at-bat when the settings mark a championship
 * win, then shows the winning-pennant UI until told to move on. CoPlay picks the cut scene name
 * from the victory team. CoPlayChampion runs the fixed sequence of stand-by, fade, cut scene,
 * pennant display and fade out. The isPlaying flag links that coroutine to OnReceiveEventMessage:
 * the pennant stays up until a NextSceneEvent message clears it.
 */
namespace Zentenix {

  public class BaseballSceneEventWinningChampion : BaseballSceneEvent {

    bool isPlaying = false;

    public override bool Enabled {
      get {
        if (! data.IsLast) {
          return false;
        }

        if (BaseballSettingsProxy.WinChampionShip == false)
        {
          return false;
        }

        return true;
      }
    }

    public override void Reset() {
    }

    public override void Enter() {

      BaseballSeUtility.PlayWithAisac(1027);
    }

    protected override System.Collections.IEnumerator CoPlay() {

      // The home-side name is the default and is also used when sceneInfo is null; only a
      // victoryTeam other than Home selects EV_VICTORY_V.
      var eventName = "EV_VICTORY_H";
      if (UIBaseballHelper.sceneInfo != null)
      {
        if (UIBaseballHelper.sceneInfo.param.victoryTeam == UIBaseballHelper.VictoryTeam.Home)
        {
          eventName = "EV_VICTORY_H";
        }
        else
        {
          eventName = "EV_VICTORY_V";
        }
      }

      yield return StartCoroutine(CoPlayChampion(eventName));
    }

    System.Collections.IEnumerator CoPlayChampion(string eventName) {
      BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));
      BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));

      yield return StartCoroutine(FadeOutWitEvent());

      BaseballUISelector.Instance.HideAll();

      // isPlaying is raised before the cut scene, so a NextSceneEvent arriving during it clears
      // the flag and the later wait at the pennant ends at once.
      isPlaying = true;

      var canContinuePlay = false;
      var cutScenePlayer = gameObject.AddComponent<BaseballCutScenePlayer>();
      cutScenePlayer.Play(eventName, () => {
        canContinuePlay = true;
      });

      // Polls each frame until the cut scene player invokes the completion callback.
      while (! canContinuePlay) {
        yield return null;
      }

      BroadcastEventMessage(BaseballMessageManager.Layer.Stadium, new BaseballEventMessage(BaseballEventMessage.MessageType.ShowWinningPennant));

      yield return StartCoroutine(FadeInWithEvent());
      yield return new UnityEngine.WaitForSeconds(1);

      {
        var request = new BaseballUIWinThePennant.RequestData();
        request.sceneData = data;
        request.gameType = BaseballSettingsProxy.GameType;
        BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.ShowWinningPennant, request));
      }

      while (isPlaying) {
        yield return null;
      }

      BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.HideWinningPennant));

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
