using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
  /// <summary>
  /// Cues and payloads for the main menu, always on the MainMenu stream.
  /// </summary>
  public class MainMenuCue : Cue {

    /// <summary>
    /// CueをString型に変換する
    /// </summary>
    protected override string idName {
      // Casts the stored int back to this class's own enum so logs show the id by name.
      get { return ((Id) id).ToString(); }
    }

    /// <summary>
    /// CueID
    /// </summary>
    public enum Id {
        /// <summary>
        /// Ids are enum positions passed as int. New ids belong at the end.
        /// </summary>
        OpeningReady,      // オープニングレディ
        OpeningStart,      // オープニングスタート
        UpdateMenu,        // メインメニュー更新
        EndContDown,       // カウントダウン隠す
        UpdatePowerUpMenu, // メインメニュー編成メニュー
        UpdateInfoIcon,    // インフォメーション更新
        FuncButton,        // ファンクションボタン
        SideBarButton,     // サイドバーボタン
        DetectedLogout,    // ログアウト検出
        UpdatePointInfo,   // P/商品ポイント情報を更新
        UpdateTeamInfo,    // チーム情報をメインメニューの情報に更新
        UpdateNews,        // ニュースを更新
        UpdateSuccessPlayer,// 出世選手を更新
        EmptySuccessPlayer, // 出世選手を更新:プレイヤーがいないときの対応
        NewsPanelOpen,      // ニュースパネルのオープン
        NewsPanelClose,     // ニュースパネルのクローズ
        PennantRewardDataSet,// ペナント報酬のNEWS情報
        PennantNewsLinq,  // ペナント画面にニュースから飛ぶ
        StartTutorial,      // メインメニューからチュートリアル再開
        StartBeginnersLeagueAfterTutorial,// チュートリアル後一軍選手決定シーン
        LeaveTopScreen,     // トップ画面から離れます
        BackTopScreen,      // トップ画面に戻りました
        OptionClose,        // オプションを閉じる
        Operational,        // 操作可能
        UpdateCost,         // コスト更新
        UpdateTrainingCampIcon,// トレーニングキャンプ情報が更新
        ClosePowerUpMenu,     // 編成メニューを閉じていない強制的に閉じる
        UpdatePennantMedalNum,// ペナント情報更新：メダルの数が変化している場合があるので気が利く処理にした
        UpdateDreamScoutMenu,  // 特別転生選手情報
        UpdateOwnerGuild,      // オーナーズギルド情報
        UpdateTrainerNum,       // トレーナー情報
        UpdateTournamentButton,// 大会ボタンを更新
    }

    /// <summary>
    /// ファンクションボタン（クリックされたボタン切り分け）
    /// </summary>
    public enum FuncButtonId {
      /// <summary>
      /// Identifies which function button was pressed when a FuncButton cue is posted. Values
      /// follow declaration order, from Scout as 0.
      /// </summary>
      Scout        // スカウトボタン
      , OrderChange// スタメン入れ替えボタン
      , PowerUp    // パワーアップボタン
      , HomeTown   // ホームタウンボタン
      , Shop       // ショップ
      , ExciteMatch// 好カード
      , YpScout    // Yp選手起用
      , Skill      // スキル
      , Traning    // 特別強化
      , StudyAbroad// 留学(移籍)
      , Support    // サポート
      , Original   // オリジナル選手
      , Trade      // 交換トレード
      , Contract   // 選手契約
      , FreeAgent  // FA選手獲得
      , FanClub    // ファンクラブ
      , Sponsor    // スポンサー
      , Revival    // 蘇生
      , Pennant    // ペナント
      , PennantRanking // ペナントランキング
      , PennantMvpResult// ペナントMVP結果発表
      , Present    // プレゼント
      , EventEffect// イベント受付
      , PowerUpClose    // 編成メニューを閉じる
      , QuestDaily // クエストデイリー表示
      , DreamScout // 特別転生
      , OwnerGuild   // オーナーズギルド
      , Torunament   // トーナメントボタン
      , PennantMedal  // ペナントメダル
	};

    /// <summary>
    /// サイドバーボタン（クリックされたボタン切り分け）
    /// </summary>
    public enum SideBarButtonId {
      /// <summary>
      /// Identifies which sidebar button was pressed when a SideBarButton cue is posted.
      /// </summary>
      Open     // サイドバー開く
      , Close  // サイドバー閉じ 
      , ClubInfo //: クラブカード情報
      , QuestAchievement // クエスト・アチーブメント
      , Friend // 友達
      , OffcialWeb // 公式Web
      , Option // オプション
      , EventLog //: EventLog
      , ReturnTitle //: タイトルに戻る
      , News   // ニュース
      , ItemInventory // アイテム・購入履歴
    };

    /// <summary>
    /// Kinds of caution dialog. CautionDialogButtonParam carries the kind back together with the
    /// user's answer.
    /// </summary>
    public enum CautionDialogType {
      ScheduleGoAhead        // 日程が進みます 
      , PlayOrderLost        // オーダー違反
      , EmptyPosition        // 欠場
      , CostOver             // コスト超過
      , PitcherSlump         // スタメンピッチャースランプ
      , TeamColorLost        // チームカラー不備
      , ManagerLost          // 監督未設定
    };

    /// <summary>
    /// Kinds of ticket dialog, carried in TicketDialogParam.type.
    /// </summary>
    public enum TicketDialogType {
        CostUp,             // コストアップ券 使用する
        CostUpConfirm,      // コストアップ券 確認
        LegendUp,           // レジェンドアップ券 使用する
        LegendPlatinum,     // レジェンドプラチナチケット
        TeamColorUp,        // チームカラーチェンジ券 使用する
        TeamColorConfirm    // チームカラーチェンジ券 確認
    };

    /// <summary>
    /// パネル確認ボタンのパラメータ
    /// </summary>
    public class CautionDialogButtonParam {
      /// <summary>
      /// The dialog kind, so one handler can serve every caution dialog.
      /// </summary>
      public CautionDialogType type;                                  // 確認種類
      /// <summary>
      /// true for OK, false for cancel.
      /// </summary>
      public bool isOK;                                               // OK/キャンセルの別
    }

    /// <summary>
    /// 編成メニュー開く
    /// </summary>
    public class OpenChangeListParam {
      public TeamOrganizationInfo team;                               // 編成メニュー
      public bool isFielder;                                          // 野手かどうか
    }

    /// <summary>
    /// 出世選手パラメータ
    /// </summary>
    public class SuccessPlayerParam {
      /// <summary>
      /// The promoted player, with the texture to show alongside it.
      /// </summary>
      public SuccessPlayer player;                                    // 選手リスト
      public Texture tex;                                             // テクスチャ
    }

    /// <summary>
    /// チケットダイアログのパラメータ
    /// </summary>
    public class TicketDialogParam {
      public TicketDialogType type;                                   // チケットの種類
      public int ticketNum;                                           // チケットの枚数
      public int day;                                                 // 日数
      public bool isChanged;                                          // 変更されているか
    }

    /// <summary>
    /// ニューススクロールバーのパラメータ
    /// </summary>
    public class NewsParam {
      public List<NewsInfo> newsList;                                 // ニュースリスト
      /// <summary>
      /// Lets the receiver take a different path for plain news, enforcement or reward news.
      /// </summary>
      public NewsType newsType;                                       // mainmenuから飛ぶときの種類挙動を切り分ける
    }

    /// <summary>
    /// ニュースリンクパラメータ
    /// </summary>
    public class NewsLinqParam {
      public NewsInfo newsInfo;                                       // ニュースリストの情報
      public NewsType newsType;                                       // mainmenuから飛ぶときの種類挙動を切り分ける
    }

    /// <summary>
    /// ニュースの種類
    /// </summary>
    public enum NewsType {
      /// <summary>
      /// Values run 0 to 2 in declaration order.
      /// </summary>
      News
      , Enforce
      , Reward
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="category">Cueカテゴリ</param>
    /// <param name="id">Id</param>
    public MainMenuCue(Category category, Id id) : base(Stream.MainMenu, category, (int)id) {
    }
  }
}
