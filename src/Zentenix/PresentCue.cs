using UnityEngine;

namespace Zentenix {
  /// <summary>
  /// Cues for the present box screens, always on the Present stream.
  /// </summary>
  public class PresentCue : Cue {
    void Start () {}
	
    void Update () {}

    /// <summary>
    /// CueID
    /// </summary>
    public enum Id
    {
      /// <summary>
      /// Ids are enum positions. New ids belong at the end.
      /// </summary>
      FirstUpdate,
      PresentPanelEnd,          // 閉じる
      PresentRecieve,           // パネル受取
      PresentRecieveResult,     // リザルト表示
      PresentRecievePageAdjust, // ページ最後の受取の調整
      PresentResultBack,        // リザルトパネルから戻る
      MovingPage,               // ページ移動更新
      MainPanelUpdate,          // パネルを開いた時
      ManagerBigCardInfo,       // 監督ビックカードを開く
      PlayerBigCardInfo,        // プレーヤービックカードを開く
      PresentTimeOut,           // プレゼント デリートタイムアウト

    };

    /// <summary>
    /// CueをString型に変換する
    /// </summary>
    protected override string idName {
      // Casts the stored int back to this class's own enum so logs show the id by name.
      get { return ((Id)id).ToString(); }
    }

    /// <summary>
    /// Fixes the stream to Present.
    /// </summary>
    public PresentCue(Category category, Id id) : base(Stream.Present, category, (int)id) {
    }
  }
}
