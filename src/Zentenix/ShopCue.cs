namespace Zentenix {
  /// <summary>
  /// Cues for the shop and gacha screens, always on the Shop stream.
  /// </summary>
  public class ShopCue : Cue {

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
    public enum Id
    {
      // ガチャ関連
      PlayGacha,                  // ガチャを起動する
      /// <summary>
      /// Ids are enum positions, with PlayGacha as 0. New ids belong at the end.
      /// </summary>
      RePlayGacha,                // もう１回プレイする
      CloseGacha,                 // ガチャを閉じる
      GachaResultOpen,            // ガチャ結果を表示
      GachaResultListOpen,        // ガチャ結果を一覧で表示
      GachaStepupSelectOpen,      // ステップアップガチャの当選カード選択画面を開く
      GachaStepupConfirmOpen,     // ステップアップガチャの当選カード選択確認画面を開く
      PrePlayStepupGacha,   　　 // ステップアップガチャを選択して購入を確定
      PlayStepupGacha,            // ステップアップガチャでもう一度回す
      MarkGachaAsRead,            // ガチャを確認済みとしてマークする
      MarkItemAsRead              // アイテムを確認済みとしてマークする
    }

    /// <summary>
    /// Fixes the stream to Shop.
    /// </summary>
    public ShopCue(Category category, Id id) : base(Stream.Shop, category, (int)id) {
    }
  }
}
