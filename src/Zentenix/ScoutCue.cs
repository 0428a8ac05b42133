using Zentenix.ProtocolService;
using Param = Zentenix.ProtocolService.Param;
using Define = Zentenix.Define;

namespace Zentenix {
  /// <summary>
  /// Cues and payloads for the scout screens, always on the Scout stream.
  /// </summary>
  public class ScoutCue : Cue {

    /// <summary>
    /// CueID
    /// </summary>
    public enum Id {
      /// <summary>
      /// Leading commas keep the numbering implicit. The blank line does not break the sequence, so
      /// MainPanelUpdate follows ScoutPanelEnd directly.
      /// </summary>
      PlayerBigCardInfo         // 選手カード
      , ManagerBigCardInfo      // 監督カード
      , PlayerBigCardInfoReturn // 選手カードから戻る
      , MainPanelOpen           // メインパネル表示
      , BuyButtonClick          // 購入ボタンクリック
      , TicketButtonClick       // チケットボタンクリック
      , ScoutPlayConfirmPanelOpen   // 購入確認パネル表示
      , ScoutTicketConfirmPanelOpen // チケット確認パネル表示
      , ScoutCautionPanelOpen       //  日付注意残数
      , ScoutPlayStart              // スカウト演出
      , ScoutTicketPlayStart        // スカウト演出
      , HomeTownButton              // ホームタウンへ遷移
      , ScoutPanelEnd           // スカウトパネル終了

      , MainPanelUpdate         // メインパネル更新
      , RarityUpBonusStart      // レアリティ昇格開始
      , RarityUpBonusCardSet    // レアリティ昇格カード設定
      , HighCostScoutStart      // ハイコストスカウト開始
      , HighCostScoutCardSet    // ハイコストスカウトカード設定
      , HighCostScoutDecide     // ハイコストスカウト決定  
      , HighCostReturnPanelOpen // ハイコスト中断
      , HighCostLeavePanelOpen  // ハイコストカード放棄
      , HighCostPanelClose      // ハイコストパネル閉じる
      , BonusConfirmPanelOpen   // ボーナス警告パネル開く
      , HighCostScoutRetry      // ハイコスト中断後リトライ     
      , DetailPanelSet          // 詳細パネルをセット      
      , LimterPanelOpen         // 警告
      , HighAndLowOpen          // ハイアンドロー起動
      , HighAndLowContinue      // ハイアンドロー起動後(続けて)起動
      , NewComorOpen            // 新入団選手カードを表示
      , TicketPanelOpen
      , TicketPanelClose
      , BonusTimeEnd            // ボーナスタイム終了
      , GotoQuestLinkScene      // クエストの「リンクする」ボタンを押されたので、リンク先発動
      , GotoShopScene           // クエストから課金の「リンクする」ボタンを押されたので、リンク先発動
    };

    /// <summary>
    /// スカウト購入
    /// </summary>
    public class ScoutPlayParam {
      /// <summary>
      /// Payload for a paid scout: the scout info plus which pack type was chosen.
      /// </summary>
      public Param.ScoutInfo info;      // スカウト情報
      public Scout.PackType packType; // パックのタイプ
    }
    /// <summary>
    /// チケットパラメータ
    /// </summary>
    public class ScoutTicketParam {
      /// <summary>
      /// Payload for a ticket scout. position is passed through as the caller set it.
      /// </summary>
      public int ticketId;                // チケット券
      public Scout.PackType packType;   // 使用パック種類
      public int position;                // 位置
    }
    /// <summary>
    /// チケット購入パラメータ
    /// </summary>
    public class ScoutTicketConfirmParam {
      /// <summary>
      /// global:: picks ScoutTicketSpec from the global namespace rather than anything under Zentenix.
      /// </summary>
      public global::ScoutTicketSpec spec;                    // チケット
      public Param.TicketInfo info;           // チケット情報
    }
    /// <summary>
    /// レアリティアップパラメータ
    /// </summary>
    public class RarityUpCardParam {
      /// <summary>
      /// The promoted player, with its card texture.
      /// </summary>
      public Param.PlayerInfo info;          // プレイヤー情報
      public UnityEngine.Texture2D texture;           // Texture2D
    }
    public class HighCostCardParam {
      public PlayHighCostScout.Response info; // ハイコストスカウト情報
      /// <summary>
      /// Stays 0 unless the scout was interrupted.
      /// </summary>
      public int abendType;                               // 異常発生フラグ　中断時以外は0
    }
    public class BonusConfirmParam
    {
      /// <summary>
      /// Callback the receiver invokes with the user's choice from the caution panel.
      /// </summary>
      public System.Action<bool> act;
      public Scout.ScoutCautionPanelType type;
      /// <summary>
      /// Number of YC to be spent, shown in the warning.
      /// </summary>
      public int useYC; // 使用YC数
    }
    public class ManagerCardInfoParam {
      /// <summary>
      /// The manager card to show, plus how the big card should be displayed.
      /// </summary>
      public ManagerCard managerCard;                // 監督表示
      public Define.BigCard.BigCardDispType dispType;// 表示情報
    }

    /// <summary>
    /// CueをString型に変換する
    /// </summary>
    protected override string idName {
      // Casts the stored int back to this class's own enum so logs show the id by name.
      get { return ((Id)id).ToString(); }
    }

    /// <summary>
    /// Fixes the stream to Scout.
    /// </summary>
    public ScoutCue(Category category, Id id) : base(Stream.Scout, category, (int)id) {
    }
  }
}
