namespace Zentenix {

  /// <summary>
  /// Cues for the pennant screens, always on the Pennant stream.
  /// </summary>
  public class PennantCue : Cue {

    /// <summary>
    /// CueID
    /// </summary>
    public enum Id {
        /// <summary>
        /// Ids are enum positions 0 to 17. Append new ones rather than inserting.
        /// </summary>
        OpenDrumRoll,
        ChangeRankingCategory,              // ランキングカテゴリ変更
        ChangePlayerScoreCategory,          // 選手ペナント（得点資格　抜け番チェックボックスONクリック）
        ChangePlayerScoreSplit,             // 選手ペナント（得点資格　前後期チェック）
        ChangePlayerScoreSort,              // 得点資格　ソート順ドロップ押下(得点資格　カテゴリ別ソート順クリック)
        ChangeTeamScoreCategory,            // チームペナント　順位カテゴリ変更
        ChangeTeamScoreSplit,               // チームペナント　前後期
        SelectTeamMovement,                 // チームペナント　順位変動情報タブ
        OpenBigCard,                        // ビックカード開く
        ChangeMvpInfoType,
        ChangeMvpDay,
        ChangeMvpTitleType,
        OpenInningDetail,                   // 試合結果表示
        OpenMenu,
        OpenBigManagerCard,                 // 監督カード表示
        OpenMvpScoreBig,                    // 3Dシーンからの戻り
        ChangeHelpButton,                   // パネル表示時のヘルプボタンクリック
        ClearHelpButton,                    // ヘルプ表示時のヘルプボタンクリック
    };

    /// <summary>
    /// ビッグカードパラメータ
    /// </summary>
    public class OpenBigCardParam {
      /// <summary>
      /// Same fields as FanClubCue.OpenBigCardParam, but a separate type. Receivers must cast to
      /// the class of the stream that posted it.
      /// </summary>
      public long teamId;      // チームID
      public long playerId;    // プレイヤーID
      public int teamLogoId;   // チームロゴID
    }

    /// <summary>
    /// CueをString型に変換する
    /// </summary>
    protected override string idName {
      // Casts the stored int back to this class's own enum so logs show the id by name.
      get { return ((Id)id).ToString(); }
    }

    /// <summary>
    /// Fixes the stream to Pennant.
    /// </summary>
    public PennantCue(Category category, Id id) : base(Stream.Pennant, category, (int)id) {
    }
  }
}
