/*
 * Defines the Stream.Medal cue. It has ten ids for the medal exchange flow and a parameter class
 * that holds one exchange: the prize, the medals it costs and how many items it yields.
 */
using Zentenix.ProtocolService.Param;
using Define = Zentenix.Define.CommonDefine;

namespace Zentenix {

  public class MedalCue : Cue {

    /// <summary>
    /// CueID
    /// </summary>
    public enum Id
    {
      /// <summary>
      /// Values run from FirstUpdate 0 to ExchangePlayerCard 9, and idName maps them back to these
      /// names.
      /// </summary>
      FirstUpdate,        // 初回データ更新
      ExchangeOpen,       // 交換所メニュー開く
      ExchangeConfirm,    // 交換確認
      ExchangeStart,      // 交換開始
      ExchangeResult,     // 交換結果
      ExchangeMedalGet,   // メダル獲得情報を取得する
      ExchangeMedalEdit,  // メダルを交換した後の情報を更新する
      ExchangeMedalClose, // メダル交換所を閉じる
      MedalFirstUpdate,   // メダルを開いたときの初期化
      ExchangePlayerCard, // 大カードを表示する
    }

    /// <summary>
    /// メダル交換時パラメータ
    /// </summary>
    public class ExchangeConfirmParam {
      public bool specialItem;                                      // スペシャル表示?
      public int prizeId;                                           // プレゼントを一意に表す数
      public MedalPrize prizeInfo;                                  // プレゼント情報
      public int medalNum;                                          // 交換時に使用するメダルの数
      public Define.CommonDefine.PresentType itemType;                           // 交換したアイテムの種類
      public int exchangeNum;                                       // 交換時に手に入るアイテムの数
    }

    /// <summary>
    /// CueをString型に変換する
    /// </summary>
    protected override string idName {
      get { return ((Id)id).ToString(); }
    }

    private void Start() {

    }

    void Update () {
	
    }

    /// <summary>
    /// Fixes the stream to Medal, which matches the MedalCue case in CueManager's dispatch.
    /// </summary>
    public MedalCue(Category category, Id id) : base(Stream.Medal, category, (int)id) {
    }
  }
}
