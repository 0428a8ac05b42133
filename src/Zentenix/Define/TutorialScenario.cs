namespace Zentenix.Define
{
    /// <summary>
    /// チュートリアルシナリオ.
    /// </summary>
    public class TutorialScenario
    {
        /// <summary>
        /// マスターデータの内容に合わせてください
        /// </summary>
        public enum ImageNo
        {
            /// <summary>
            /// あなたのチームは日本で唯一の12球団目/所属AIチーム・対戦相手チームの減少/1球団ではなく10人の監督キャラ/選手集め方法の案内の追加.
            /// </summary>
            StartUp = 1,

            /// <summary>
            /// プテラフォンの渡し方を変えた影響で削減.
            /// </summary>
            GetYp = 2,

            /// <summary>
            /// 移動してから表示していたものを状態遷移前に表示.
            /// </summary>
            FunTeam = 3,

            /// <summary>
            /// FunTeamフローと分離.
            /// </summary>
            FirstTeamFielder = 4,

            /// <summary>
            /// FunTeamフローと分離.
            /// </summary>
            FirstTeamPitcher = 5,

            /// <summary>
            /// 削減.
            /// </summary>
            ShowCompleteReward = 6,

            /// <summary>
            /// 操作指導.
            /// </summary>
            InputName = 7,

            /// <summary>
            /// 定型文で簡単.
            /// </summary>
            ShowUnseenGame = 8,

            /// <summary>
            /// 削減.
            /// </summary>
            GetCompleteReward = 9,

            /// <summary>
            /// 5/6回を中心に表示する旨の追加.
            /// </summary>
            GameCycle = 10,

            /// <summary>
            /// 料金体系の変更に合わせて変更
            /// </summary>
            GachaScoutIntroduction = 11,
        };

        /// <summary>
        /// ガイドを表示するときの処理種別.
        /// 矢印を配置せず、表示のみする可能性もあるので、処理の分岐用に設けた項目とする.
        /// </summary>
        public enum GuideType
        {
            /// <summary>
            /// 指定なし.
            /// </summary>
            None = 0,

            /// <summary>
            /// 指定場所の下方向から矢印表示.
            /// </summary>
            FingerTop,

            /// <summary>
            /// 指定場所の左方向から矢印表示.
            /// </summary>
            FingerRight,

            /// <summary>
            /// 指定場所の上方向から矢印表示.
            /// </summary>
            FingerBottom,

            /// <summary>
            /// 指定場所の右方向から矢印表示.
            /// </summary>
            FingerLeft,

            /// <summary>
            /// 指定場所の下方向から矢印表示、クリックブロック無し.
            /// </summary>
            NoClickFingerTop,

            /// <summary>
            /// 指定場所の左方向から矢印表示、クリックブロック無し.
            /// </summary>
            NoClickFingerRight,

            /// <summary>
            /// 指定場所の上方向から矢印表示、クリックブロック無し.
            /// </summary>
            NoClickFingerBottom,

            /// <summary>
            /// 指定場所の右方向から矢印表示、クリックブロック無し.
            /// </summary>
            NoClickFingerLeft,

            /// <summary>
            /// 指定場所の下方向から矢印表示、表示ブロック無し.
            /// </summary>
            DisplayClickFingerTop,

            /// <summary>
            /// 指定場所の左方向から矢印表示、表示ブロック無し.
            /// </summary>
            DisplayClickFingerRight,

            /// <summary>
            /// 指定場所の上方向から矢印表示、表示ブロック無し.
            /// </summary>
            DisplayClickFingerBottom,

            /// <summary>
            /// 指定場所の右方向から矢印表示、表示ブロック無し.
            /// </summary>
            DisplayClickFingerLeft,
        };

        /// <summary>
        /// ガイド種別のうち画面の一部をブロックするもの (GuideType values past the finger guides).
        /// BLOCK_BUTTON_PERSON_HISTORY to BLOCK_BUTTON_DOJO block a button and go on without a click;
        /// BLOCK_PARTS_EVENT_UPPER to BLOCK_PARTS_EVENT_ALL block a part of the event screen and wait for a tap.
        /// </summary>
        public enum UILayer
        {
            BLOCK_BUTTON_PERSON_HISTORY = 100,
            BLOCK_BUTTON_DOJO = 199,
            BLOCK_PARTS_EVENT_UPPER = 200,
            BLOCK_PARTS_EVENT_ALL = 299,
        };

        /// <summary>
        /// チュートリアルシナリオ.
        /// </summary>
        public enum GuideSequence
        {
            /// <summary>
            /// なし.
            /// </summary>
            None = 0,

            // スカウトシナリオ.
            /// <summary>
            /// スカウトを押したら案内表示した項目を追加.
            /// </summary>
            MainScout = 1,

            /// <summary>
            /// お試し/特別/徹底ًとスカウトとメダルの案内追加.
            /// </summary>
            GachaSelect,

            /// <summary>
            /// スタートボタン案内.
            /// </summary>
            GachaExecuteConfirm,

            /// <summary>
            /// Tapf2pマスター表の60番の再生待ち時間に合わせて変更.
            /// </summary>
            GachaExecuteStart,

            /// <summary>
            /// 15番演出再生を再生.
            /// </summary>
            GachaExecuteAnimation,

            /// <summary>
            /// スカウト説明を1枚で終了していたのを2枚表示に.
            /// </summary>
            GachaExecuteGetPlayer1,

            /// <summary>
            /// Has no summary of its own and takes its value implicitly, one after
            /// GachaExecuteGetPlayer1 (None=0, MainScout=1, so this is 7). It is the second of the
            /// two scout explanation pages. Every GuideSequence member after MainScout is numbered
            /// by position. Inserting, removing or reordering any member shifts the value of
            /// everything after it, so any stored or table-driven step number would then point at a
            /// different step.
            /// </summary>
            GachaExecuteGetPlayer2,

            /// <summary>
            /// OKボタンと変更した旨を借りて表示.
            /// </summary>
            GachaExecuteEnd,

            /// <summary>
            /// Tap条件表14番のアイテム所持画面案内に変更.
            /// </summary>
            GachaResult,

            /// <summary>
            /// 投手のページの表示追加した.
            /// </summary>
            GachaResultReturn,

            /// <summary>
            /// 確認ボタンの案内追加.
            /// </summary>
            GachaGotoMain,

            // プレゼントシナリオ. -------------------------------------------------.
            /// <summary>
            /// プレゼントを押したら案内表示した項目を追加.
            /// </summary>
            MainPresent,

            /// <summary>
            /// プレゼントコントローラ初期化完了 画面演出開始.
            /// </summary>
            PresentTopSetuped,

            /// <summary>
            /// プレゼントを押したら案内表示した1件消化の項目を入れ替え。
            /// </summary>
            PresentTop,

            /// <summary>
            /// プレゼントを押したら案内表示した項目を入れ替え.
            /// </summary>
            PresentGet,

            /// <summary>
            /// Tap条件表16の項目を追加.
            /// </summary>
            PresentGetConfirmNext,

            /// <summary>
            /// Tapf2pマスター表の60番の再生待ち時間に合わせて変更.
            /// </summary>
            PresentGetConfirmAnimation,

            /// <summary>
            /// 演出に合わせて文言を変更.
            /// </summary>
            PresentGetConfirm,

            /// <summary>
            /// Tap条件表16のOKを押す案内の後ろの操作を変更.
            /// </summary>
            PresentGetClose,

            /// <summary>
            /// Tap条件表10のとを押す案内を変更.
            /// </summary>
            PresentGotoMain,

            // 打撃順シナリオ. -----------------------------------------------------
            /// <summary>
            /// 打撃順変更ボタンを押したら案内表示した項目を追加.
            /// </summary>
            MainPlayOrder,

            /// <summary>
            /// 野手の打順変更方法の説明に変更.
            /// </summary>
            PlayOrderTop,

            /// <summary>
            /// 野手の打順変更方法の説明に変更.
            /// </summary>
            PlayOrderChangeFielder,

            /// <summary>
            /// Tap条件表15「打順変更」をタップしたら、解除bに飛ぶ.
            /// </summary>
            PlayOrderDh,

            /// <summary>
            /// Tap条件表15「変更する選手をタップ」をタップしたら、解除dに飛ぶ.
            /// </summary>
            PlayOrderListTopFielder,

            /// <summary>
            /// Tap条件表15「変更する選手をタップ」をタップしたら、解除eに飛ぶ.
            /// </summary>
            PlayOrderChangeOkFielder,

            /// <summary>
            /// 投手の打順変更方法の説明に変更.
            /// </summary>
            PlayOrderChangePitcher,

            /// <summary>
            /// Tapf2pマスター表の8番の変更を追加.
            /// </summary>
            PlayOrderPitcher1,

            /// <summary>
            /// Tapf2pマスター表の4番の再生待ち時間に合わせて変更.
            /// </summary>
            PlayOrderListTop,

            /// <summary>
            /// Tapf2pマスター表の8番の変更を追加.
            /// </summary>
            PlayOrderChangeOk,

            /// <summary>
            /// Tapf2pマスター表の8条件を変更.
            /// </summary>
            PlayOrderDecide,

            /// <summary>
            /// Tap条件表10のゲームを押す案内を変更.
            /// </summary>
            PlayOrderGotoMain,

            //観る試合戦績ベースギルド.
            /// <summary>
            /// Tap条件表10のゲームを押す案内を変更.
            /// </summary>
            MainFromOther,

            /// <summary>
            /// 観る試合に質問を追加.
            /// </summary>
            UnseenViewGame,

            /// <summary>
            /// 文言を変更.
            /// </summary>
            UnseenViewGameDigest,

            /// <summary>
            /// 文言を変更.
            /// </summary>
            UnseenScoreBoard,

            /// <summary>
            /// 文言を変更.
            /// </summary>
            UnseenScoreBoardBack,

            /// <summary>
            /// 文言を変更.
            /// </summary>
            UnseenClose,

            /// <summary>
            /// 文言を変更.
            /// </summary>
            UnseenCloseEnd,

            /// <summary>
            /// 単発/募集中の案内追加.
            /// </summary>
            GachaScoutIntroduction,

            //トップバーヘルプボタンから.
            /// <summary>
            /// トップバーのヘルプが押されたら出力.
            /// </summary>
            TopbarHelp,
            PRESENT = 42,
            OPERATIONAL_COMPLETE = 43,
            SCROLL = 44,
            SHOW_SHOP = 45,
            SHOW_SKILLSHOP = 46,
            COLOR = 47,
            ChangeFielderSelect = 48,
            ChangeFielderDecide = 49,
            ChangePitcherSelect = 50,
            ChangePitcherDecide = 51,
            PitcherRot_DecideButton = 52,
            PitcherRot_MenuButton = 53,
            PitcherRot_ChangeJudge = 54,
            TUTORIAL_PRESENT_01_STEP01 = 55,
            TUTORIAL_PRESENT_00_STEP02 = 56,
            TUTORIAL_PRESENT_01_STEP04 = 57,
            TUTORIAL_PRESENT_01_STEP05 = 58,
            ENQ_F16_START = 59,
            ENQ_F20_START = 60,
            ENQ_F17_START = 61,
            ENQ_F18_START = 62,
            ENQ_F19_START = 63,
            TEN_PACK_CARD_LIST = 64,
            TEN_PACK_RETURN = 65,
            TEN_PACK_RETURN_BUTTON = 66,
            SHOP_GACHA_EVENT_1 = 67,
            GUIDE_30_9_4 = 68,
            GUIDE_30_9_6 = 69,
            GACHA_RESULT_OPEN = 70,
            BUTTON_GACHA_RESULT_RETURN = 71,
            SHOP_GACHA = 72,
            GACHA_HIT_ICON = 73,
            GACHA_RESULT_ICON_0 = 74,
            GACHA_RESULT_ICON_ = 75,
            Shop = 76,
            BLANK = 77,
            WAIVER_MARKET_START = 78,
            TUTORIAL_SCENARIO_10_030 = 79,
            TUTORIAL_SCENARIO_10_040 = 80,
            TUTORIAL_SCENARIO_10_020 = 81,
            TUTORIAL_SCENARIO_10_100 = 82,
            PRESENT_BOX_TAP_SCREEN = 83,
            MainMenuTutoStart = 84,
            Tutorial135 = 85,
            BuyKeyItem_Shop = 86,
            Tutorial87 = 87,
            Tutorial22 = 88,
        };
    }
}
