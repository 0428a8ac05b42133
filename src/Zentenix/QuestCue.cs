namespace Zentenix {

  /// <summary>
  /// Cues for the quest screens, always on the Quest stream.
  /// </summary>
  public class QuestCue : Cue {

    /// <summary>
    /// CueID
    /// </summary>
    public enum Id {
      /// <summary>
      /// Ids are enum positions 0 to 7.
      /// </summary>
      FirstUpdate,              // 初回起動時のメニュー更新
      MainPanelOpen,            // パネル表示
      QuestTypePanelOpen,       // クエスト一覧パネル表示時
      DetailPanelOpen,          // クエスト詳細パネル表示時
      LinkButtonClick,          // リンクボタン押下
      HomeTownButtonClick,      // ホームタウンへ遷移
      ToParticularPanel,        // 受け取り一括ボタンから個別ボタンに遷移
      SideBarButton,            // サイドバー
    };

    /// <summary>
    /// サイドバーボタン
    /// </summary>
    public enum SideBarButtonId {
      // 表示
      Rookie,
      /// <summary>
      /// Selects the quest list shown from the sidebar. Numbering starts with Rookie as 0.
      /// </summary>
      Daily,
      Pennant,
      Achievements,
    };

    /// <summary>
    /// クエスト詳細パネルへの受け渡しデータ
    /// </summary>
    public class QuestDetailParam {
      /// <summary>
      /// Payload for the detail panel. The title and detail are passed as ready-to-show strings.
      /// </summary>
      public Quest.QuestType type;                // クエストタイプ
      public string questTitle;                   // クエストタイトル
      public string questDetail;                  // クエスト詳細
    }

    /// <summary>
    /// CueをString型に変換する
    /// </summary>
    protected override string idName {
      // Casts the stored int back to this class's own enum so logs show the id by name.
      get { return ((Id)id).ToString(); }
    }

    /// <summary>
    /// Fixes the stream to Quest.
    /// </summary>
    public QuestCue(Category category, Id id) : base(Stream.Quest, category, (int)id) {
    }
  }
}
