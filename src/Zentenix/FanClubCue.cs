using Zentenix.ProtocolService;
using Param = Zentenix.ProtocolService.Param;

namespace Zentenix {

  /// <summary>
  /// Cues and payload types for the fan club screens, always on the FanClub stream.
  /// </summary>
  public class FanClubCue : Cue {

    /// <summary>
    /// CueをString型に変換する
    /// </summary>
    protected override string idName {
      // Casts the stored int back to this class's own enum so logs show the id by name.
      get { return ((Id)id).ToString(); }
    }

    /// <summary>
    /// CueID
    /// </summary>
    public enum Id {
      /// <summary>
      /// Leading commas keep the implicit numbering. Appending a member leaves existing ids
      /// unchanged, but inserting one shifts every later id.
      /// </summary>
      PlayerBigCardInfo         // 選手カード
      , OtherPlayerBigCardInfo  // 選手カード
      , MainPanelOpen           // パネル表示時
      , MainPanelReOpen         // 選手カードから戻る
      , FanClubPanelEnd         // 終了
      , FanFestPlanExecute      // 開催
      , FanFestPlanExecuteResult// 開催後、結果表示
      , FanPlanResultRequest    // 成果確認ボタン
      , FanPlanResultEvent      // ファンイベント表示
      , SchedulePanelOpenRequest// 日程表示パネル表示
      , SchedulePanelOpen       // 日程表示パネル表示
      , ScheduleButtonClick     // 日程パネル画面遷移ボタン
      , ConfirmPanelOpenRequest // 確認パネル表示
      , ConfirmPanelOpen        // 確認パネル表示
      , PlanExecuteRequest      // 実行
      , PlanChancelRequestConfirm// 中止
      , PlanChancelRequest      // 中止する
      , CautionPanelOpen        // 注意パネル表示
      , DetailPanelSet          // 詳細パネル設定
      , DetailPanelOpen         // 詳細パネル表示
      , HomeTownButton          // ホームタウンへ遷移
    };

    /// <summary>
    /// 日程表示パネルパラメータ
    /// </summary>
    public class OpenScheduleParam {
      /// <summary>
      /// Payload for opening the schedule panel. info carries the server's pennant schedule
      /// response as received.
      /// </summary>
      public int planID;                                              // プランID
      public int leagueType;                                          // リーグ
      public GetFanClubPennantSchedule.Response info;                 // 試合一覧情報
    }
    /// <summary>
    /// 確認パネルパラメータ
    /// </summary>
    public class OpenPlanConfirmParam {
      public int planID;                                              // プランID
      /// <summary>
      /// Kept so the confirm panel can warn using the number of games in the plan.
      /// </summary>
      public int gameCnt;                                             // 警告用に試合数を保持しておく
    }
    /// <summary>
    /// 確認画面用パラメータ設定
    /// </summary>
    public class ConfirmParamParam {
      /// <summary>
      /// Payload for the confirm panel. panelType chooses which of the four confirm or error
      /// layouts is shown.
      /// </summary>
      public Param.FanClubPlanSchedule planSchedule;                      // パネル情報
      public ConfirmPanelType panelType;                                  // パネルタイプ
      public long frameId;                                                // フレームID
    }

    /// <summary>
    /// ビッグカードパラメータ
    /// </summary>
    public class OpenBigCardParam {
      /// <summary>
      /// Payload for opening a player's big card. The team and logo ids identify whose player it
      /// is.
      /// </summary>
      public long teamId;                                             // チームID
      public long playerId;                                           // プレイヤーID
      public int teamLogoId;                                          // チームロゴID
    }
    /// <summary>
    /// 確認パネルタイプ
    /// </summary>
    public enum ConfirmPanelType : int
    {
      /// <summary>
      /// Values run 0 to 3 in declaration order.
      /// </summary>
      PlanConfirm                                                     // 確認
      , PlanCancel                                                    // 中止
      , SchedulePanelError                                            // 日程不足エラー
      , PlanCancelError                                               // 中止不可エラー
    };
    /// <summary>
    /// エラー要因
    /// </summary>
    public enum ErrorType : int
    {
      /// <summary>
      /// Starts explicitly at 0, so Match is 1, Execute 2, Cancel 3 and UnconfirmedGame 4.
      /// </summary>
      Level = 0                                                       // レベル不足
      , Match                                                         // 日程不足
      , Execute                                                       // 開催不可
      , Cancel                                                        // 中止不可
      , UnconfirmedGame                                               // 未確定試合あり
    };


    /// <summary>
    /// Fixes the stream to FanClub, so CueManager casts this cue to FanClubCue on delivery.
    /// </summary>
    public FanClubCue(Category category, Id id) : base(Stream.FanClub, category, (int)id) {
    }
  }
}
