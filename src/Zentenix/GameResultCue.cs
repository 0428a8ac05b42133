namespace Zentenix {
  /// <summary>
  /// Cueクラス
  /// </summary>
  public class GameResultCue : Cue {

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
      /// Ids are enum positions, 0 to 10. Append new ones rather than inserting.
      /// </summary>
      OpenInningScene,      // イニングマイページ
      NextScoreboard,       // 次の試合を閲覧(スコアボード)
      ConfirmedGame,        // 表示中試合の結果確認完了
      ConfirmedChampion,    // 優勝演出確認完了
      CallEventPlayer,      // 未確認試合のイベントシーン呼び出し
      EventClose,           // イベントシーン表示終了
      CutIn,                // カットイン用のスコアボード表示
      Collective,            // 試合をまとめて結果表示
      GroupEnd,             // まとめ機能グループ終了
      EndTutorialGame,      // チュートリアル終了
      RemoveEmpty,          // 全確認終了してシーンを抜ける前
    };

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="category">Cueカテゴリ</param>
    /// <param name="id">Id</param>
    public GameResultCue(Category category, Id id) : base(Stream.GameResult, category, (int)id) {
    }
  }
}
