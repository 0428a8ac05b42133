using System.Collections.Generic;

namespace Zentenix {

  /// <summary>
  /// Cues for facility level-up screens, always on the LevelUp stream.
  /// </summary>
  public class LevelUpCue : Cue {

    // 施設タイプ DB Buildingsからの逆引き
    public Dictionary<int, string> FacilityNames = new Dictionary<int, string>()
    {
      { 1, TextId.COMM_STADIUM_NAME },        // 球場
      { 2, TextId.COMM_SUPPORT_NAME },        // サポート
      { 3, TextId.COMM_SCOUT_NAME },          // 選手補強
      { 4, TextId.COMM_STUDYABROAD_NAME },    // 特別強化
      { 5, TextId.COMM_PRACTICE_NAME },       // 特訓
      { 6, TextId.COMM_SKILL_NAME },          // スキル
      { 7, TextId.COMM_FANCLUB_NAME },        // ファンクラブ
    };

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
      // ホームタウン → レベルアップ画面 
      FirstUpdate,
      /// <summary>
      /// Numbering runs straight through the screen groups marked below, with no gaps between them.
      /// </summary>
      LevelUpEnd,
      // ホームタウン → レベルアップアイテム画面 
      LevelUpItemPanelOpen,
      LevelUpItemStart,
      LevelUpItemPanelClose,
      // ホームタウン → レベルアップ実行確認画面 
      LevelUpPanelOpen,
      LevelUpStart,
      ConstructionError,
    };

    /// <summary>
    /// 施設パラメータ
    /// </summary>
    public class FacilityParam {
      /// <summary>
      /// type is expected to be a key of FacilityNames.
      /// </summary>
      public int type;                                                    // 施設タイプ(FacilityNamesのキー)
      public int time;                                                    // 時間
    }

    /// <summary>
    /// Fixes the stream to LevelUp.
    /// </summary>
    public LevelUpCue(Category category, Id id) : base(Stream.LevelUp, category, (int)id) {
    }
  }
}
