namespace Zentenix {

  /// <summary>
  /// Cues for the manager and coach assignment screen, always on the Manager stream.
  /// </summary>
  public class ManagerCue : Cue {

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
        /// Ids are enum positions. Append new ones rather than inserting.
        /// </summary>
        FirstUpdate,        // 初回データ更新
        ManagerListButton,  // 監督設定
        Coach1ListButton,   // 一軍コーチ設定(スタッフ①)
        Coach2ListButton,   // 二軍コーチ設定(スタッフ②)
        OpenChangeList,     // 編成リスト開く
        OpenChangeCoach1List,// 編成リスト開く:一軍コーチ
        OpenChangeCoach2List,// 編成リスト開く:二軍コーチ
        MiniCardDoubleClick, // ミニカードがダブルクリックされたとき
        TempManagerUpdate,  // 仮想的にデータを更新する
        FirstManagerUpdate, // 監督データ全体更新用
        FixManagerData,     // 監督データを確定する
        TeamOrganizationClose,//編成メニューを閉じる
        ManagerEffectWindow,// 監督変身
    };

    /// <summary>
    /// パネルモデルのパラメータ
    /// </summary>
    /// <returns></returns>
    public class ModelParam {
        /// <summary>
        /// Payload pairing the team organization with the manager to show in the panel model.
        /// </summary>
        public TeamOrganizationInfo team;   // 編成情報
        public ManagerInfo manager;         // 編成情報
    }

    /// <summary>
    /// Fixes the stream to Manager.
    /// </summary>
    public ManagerCue(Category category, Id id) : base(Stream.Manager, category, (int)id) {
    }
  }
}
