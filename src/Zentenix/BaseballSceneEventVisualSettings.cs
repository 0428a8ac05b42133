/*
 * Rebuilds the on-field cast before each at-bat and remembers who was set up, so later at-bats can
 * skip roles that did not change. CoPlay compares the current at-bat with the inning and player
 * ids held in eventSettings. It runs a setup coroutine only for each role that differs, then
 * broadcasts which roles changed to the Player layer. Exit writes the current ids and inning back
 * into eventSettings, so each comparison depends on Exit having run for the previous at-bat.
 * Loading progress opens at the start of CoPlay and closes at its end.
 */
namespace Zentenix {
  using Zentenix.Baseball;

  public class BaseballSceneEventVisualSettings : BaseballSceneEvent {

    public override bool Enabled {
      get { return true; }
    }

    public override void Reset() {
      eventSettings.Reset();
    }

    public override void Enter() {
    }

    protected override System.Collections.IEnumerator CoPlay() {

      yield return StartCoroutine(BaseballPlaybackEngine.Instance.waitManager.Wait());

      ProgressHelper.BeginLoading(false);

      BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.TerminateProps));

      var atbatData = data.CurrentAtBatData;
      var prevAtBatData = data.GetAtBatData(data.PreviousAtBatIndex);
      var pitcher = atbatData.Pitcher;
      var batter = atbatData.Batter;
      var catcher = atbatData.Catcher;
      // A change of inning number or side forces every role below, plus coaches, to be rebuilt
      // regardless of ids. The batter is also rebuilt when the previous at-bat was a Switch scene.
      // Fielders are rebuilt only on an inning change or on a Switch scene whose SwitchType is
      // Fielder.
      var inningChange = eventSettings.currentInningNo != atbatData.InningNo || eventSettings.currentInningSide != atbatData.InningSide;
      var pitcherSwitched = inningChange || eventSettings.currentPitcherPlayerId != pitcher.PlayerId;
      var batterSwitched = inningChange || eventSettings.currentBatterPlayerId != batter.PlayerId || prevAtBatData.SceneType == ConstBaseballScene.SceneType.Switch;
      var catcherSwitched = inningChange || eventSettings.currentCatcherPlayerId != catcher.PlayerId;
      var fielderSwitched = inningChange || (atbatData.SceneType == ConstBaseballScene.SceneType.Switch && atbatData.SwitchType == ConstBaseballScene.SwitchType.Fielder);

      if(inningChange){
        ProgressHelper.BeginTips();
      }

      // A batter whose spec StrikesType is RightAndLeft.Swtich is set up on every at-bat even when
      // the id matches; a null spec leaves the flag as computed above.
      var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(batter.PersonalInfo.m_cardId, batter.PersonalInfo.m_originalId);
      if (spec != null && spec.StrikesType == Zentenix.Define.Player.RightAndLeft.Swtich){
          batterSwitched = true;
      }

      if (pitcherSwitched) {
        yield return StartCoroutine(BaseballPlaybackEngine.Instance.playerResources.CoSetupPitcher(pitcher));
        yield return null;
      }

      if (batterSwitched) {
        yield return StartCoroutine( BaseballPlaybackEngine.Instance.playerResources.CoSetupBatter(batter) );
        yield return StartCoroutine( BaseballPlaybackEngine.Instance.playerResources.CoSetupBatterEquipment(batter) );
        yield return null;
      }

      if (catcherSwitched) {
    		yield return StartCoroutine( BaseballPlaybackEngine.Instance.playerResources.CoSetupCatcher(catcher) );
        yield return null;
      }

      if (fielderSwitched) {
        yield return StartCoroutine( BaseballPlaybackEngine.Instance.playerResources.CoSetupFielder(atbatData) );
        yield return null;
      }

      // Runners are set up on every at-bat, with no switch check.
      yield return StartCoroutine(BaseballPlaybackEngine.Instance.playerResources.CoSetupRunner(data.CurrentAtBatData));

      if (inningChange) {
        yield return StartCoroutine( BaseballPlaybackEngine.Instance.playerResources.CoSetupCoach(data.CurrentAtBatData.TeamSide) );
      }

      yield return null;

      {
          var message = new BaseballVisualSettingEventMessage();
          message.pitcherSwitched = pitcherSwitched;
          message.batterSwitched = batterSwitched;
          message.catcherSwitched = catcherSwitched;
          message.filederSwitched = fielderSwitched;
          // runnerSwitched reports whether there is a runner, not whether runners changed.
          message.runnerSwitched = data.CurrentAtBatData.HasRunner;
          message.coachSwitched = inningChange;
          BroadcastEventMessage(BaseballMessageManager.Layer.Player, message);
      }

      BroadcastEventMessage(BaseballMessageManager.Layer.Stadium, new BaseballHighresStadiumGroundEventMessage(false));

      yield return null;

      // In Digest playback, a gap in at-bat order requests a fade-in. For example, SceneId 7 after
      // previous index 4 gives 4 != 6, so the flag is set, while previous index 6 leaves it unset.
      if (data.CurrentPlaybackMode == BaseballSceneData.PlaybackMode.Digest && data.PreviousAtBatIndex != atbatData.SceneId - 1) {
          BaseballPlaybackEngine.Instance.digestFadeInRequested = true;
      }
      ProgressHelper.EndLoading();
    }

    public override void Exit() {

      var atbatData = data.CurrentAtBatData;

      eventSettings.currentBatterPlayerId = atbatData.Batter.PlayerId;
      eventSettings.currentPitcherPlayerId = atbatData.Pitcher.PlayerId;
      eventSettings.currentCatcherPlayerId = atbatData.Catcher.PlayerId;
      eventSettings.currentInningNo = atbatData.InningNo;
      eventSettings.currentInningSide = atbatData.InningSide;
    }
  }

}
