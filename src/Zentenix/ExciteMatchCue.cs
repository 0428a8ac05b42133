/*
 * Defines the cue posted on Stream.ExciteMatch. Id lists the actions a sender can request. The
 * constructor stores the chosen Id as an int with the stream, and idName turns that int back into
 * its name. UpdateTeamButtonId is a separate set of numbers, not cue ids.
 */
namespace Zentenix {

  public class ExciteMatchCue : Cue {

    /// <summary>
    /// CueをString型に変換する
    /// </summary>
    protected override string idName {
      // A stored value outside Id prints as its digits, because Enum.ToString falls back to the
      // number.
      get { return ((Id)id).ToString(); }
    }

    /// <summary>
    /// CueID
    /// </summary>
    public enum Id
    {
      /// <summary>
      /// Members take values from 0 in declaration order, CloseScene 0 through SelectTeamForUseBp
      /// 58, so inserting a member renumbers every later one.
      /// </summary>
      CloseScene,                      // 秒殺・NPBチームマッチ共通画面を閉じる
      OpenOrderMatch,                  // 秒殺・NPBチームマッチ
      OpenNPBMatch,                    // 秒殺・NPBチームマッチ
      OpenNPBResult,                   // 秒殺・NPBチームマッチ
      OpenScoreBoard,                  // カットイン
      OpenOrderList,
      OpenTeamOrganization,
      SelectGameId,
      OpenGameScene,                   // 秒殺・NPBチームマッチ共通のGameへ
      OpenDigestScene,                 // 秒殺・NPBチームマッチ共通のDigestへ
      ReturnTopWindow,
      SelectNPBTeam,
      SelectRanking,
      OpenNpbOrderList,
      ReturnNPB,
      PlayerBigCardInfo,
      OpenNpbGameScene,
      StartBulkDreamMatch,             // 夢の対戦まとめて挑戦
      EndCheckDreamMatchGame,          // 夢の対戦試合結果チェック終了
      CloseDreamMatchResultWindow,     // 夢の対戦の結果確認ウィンドウを閉じる
      SkipDreamMatchResult,            // 夢の対戦の試合結果確認中にスキップ要求
      DreamMatchSelectUseBp,           // 夢の対戦の出場選手画面でBP使用選手選択ボタン押下
      OpenDreamMatchGameScene,         // 夢の対戦の出場選手画面で試合結果確認ボタン押下
      OpenDreamMatchDigestScene,       // 夢の対戦の試合結果確認ウィンドウでの観戦ボタン押下
      SearchPlayer,
      SelectTeam,
      SelectUseBp,
      SetUseBp,
      StartExciteMatch,
      StartBulkExciteMatch,            // 試合をまとめて挑戦
      EndCheckGame,                    // 試合結果チェック終了
      EndCheckEventGame,               // イベント試合結果チェック終了
      OpenOrderMatchGameScene,         // 試合観戦
      OpenSkillKeyDrumRoll,            // スキルキー選択抽選演出を再生する
      DecideSkillKey,                  // スキルキーを仮抽選する
      DecideSkillKeyStone,             // スキルキーを確定する
      LeaveOrderMatch,                 // 棄権
      CloseNPBTeamMatchResultWindow,   // NPBTeam結果の閉じる
      CloseOrderMatchResultWindow,     // 秒殺結果の閉じる
      CloseOrderList,                  // 秒殺の勝利メンバー一覧を閉じる
      SkipResult,                      // 試合結果確認中にスキップ要求
      CancelBpSelect,                  // BPの選手選択画面をキャンセルして場所選択画面へ
      UseBpTicket,                     // BPチケット使用
      UseStone,                        // Bpストーン使用
      BuyStone,                        // Bpストーン発行画面へ
      ReturnBuyStone,                  // Bpストーン発行画面から戻る
      BpRecover,                       // Bp最大回復
      OpenTicketFreeCaption,           // Bpチケットの無料時間を表すキャプションを表示する
      StartPlayerEffect,               // 選手強化画映像再生開始   
      EndPlayerEffect,                 // 選手強化画映像再生終了
      OpenFightingPanel,               // 選手強化の強化中表示開始
      OpenFightingScene,               // 選手強化のゲーム起動
      AppearEventTeam,                 // イベントチーム関連のメニュー表示
      ChangeHelpButton,                // ヘルプボタンの種類を変更
      CallShopScene,                   // ショップを開く
      UseTwiceTicket,                  // 2回チャレンジチケット
      TerminateScene,                  // プレイシーンを終了
      UpdateTeamButton,                // チームボタンの状態を更新
      SelectTeamForUseBp,              // BP使用を伴う出場チーム選択の要求
    };

    /// <summary>
    /// UpdateTeamButton のパラメータ (ExciteMatchSceneWorker.OnReceivedCue_UpdateTeamButton の値):
    /// -1 はイベントチーム (ボーナスタイム表示), -2 は覚えている BP に戻す.
    /// </summary>
    public enum UpdateTeamButtonId
    {
      /// <summary>
      /// These explicit values, -1 and -2, are not Id values and are never passed to the
      /// constructor.
      /// </summary>
      BonusTime_Visible = -1,
      BonusTime_Invisible = -2,
    }

    /// <summary>
    /// Fixes the stream to ExciteMatch, so CueManager delivers the cue as ExciteMatchCue to
    /// ICueReceiver&lt;ExciteMatchCue&gt; receivers.
    /// </summary>
    public ExciteMatchCue(Category category, Id id) : base(Stream.ExciteMatch, category, (int)id) {
    }
  }
}
