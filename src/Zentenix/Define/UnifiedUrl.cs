/*
 * Gives each screen and web page named in the summaries a number, as members of the int-backed
 * enum UnifiedUrl.Id, the only member of its class. Members from None=0 to
 * MeetOperationMeetingFinalgame take their values by position and end at 126, so the explicit run
 * that starts at MeetSuccessiveGenerationsWinnerWct = 127 follows on with no gap or overlap.
 * Inserting one member anywhere in that implicit run would make MeetOperationMeetingFinalgame 127,
 * so two names would silently share that number. After MAX the enum mixes new explicit numbers
 * with aliases that reuse earlier values, so many numbers carry several names. An int read back
 * from one of these values cannot show which of its names was used to set it.
 */
namespace Zentenix.Define
{
    /// <summary>URL共通化に伴うURL番号の定義.</summary>
    public class UnifiedUrl
    {
        /// <summary>ユニファイドURLのID情報.</summary>
        public enum Id
        {
            /// <summary>無し.</summary>
            None = 0,

            /// <summary>ランチャー.</summary>
            Launcher,

            /// <summary>タイトル.</summary>
            Title,

            /// <summary>タイトル(ログイン)</summary>
            TitleLogin,

            /// <summary>始める(編集)</summary>
            StartEdit,

            /// <summary>メイン(トップ)</summary>
            MainTop,

            /// <summary>メイン(ログインボーナス)</summary>
            MainLoginBonus,

            /// <summary>メイン(試合結果)</summary>
            MainGameResult,

            /// <summary>ニュース(トップ)</summary>
            NewsTop,

            /// <summary>ニュース(速報一覧)</summary>
            NewsUpperinfo,

            /// <summary>ニュース(ペナント表彰)</summary>
            NewsPennantReward,

            /// <summary>スカウト(通常)</summary>
            ScoutingNormal,

            /// <summary>スカウト(スペシャル)</summary>
            ScoutingSpecial,

            /// <summary>スカウト(まとめてシャッフル)</summary>
            ScoutingCorrespondent,

            /// <summary>スカウト(チケット)</summary>
            ScoutingTicket,

            /// <summary>ベースボールチーム(編集画面/投手の守備設定)</summary>
            OrderFielderChange,

            /// <summary>ベースボールチーム(編集画面/打線変更)</summary>
            OrderBattingOrderChange,

            /// <summary>ベースボールチーム(編集画面/守備変更)</summary>
            OrderDefenceChange,

            /// <summary>ベースボールチーム(編集画面/投手交代)</summary>
            OrderPitcherChange,

            /// <summary>ベースボールチーム(編集画面/ローテーション)</summary>
            OrderRotationChange,

            /// <summary>ベースボールチーム(編集画面/チームカラー設定)</summary>
            OrderTeamColor,

            /// <summary>ベースボールチーム(編集画面/監督設定)</summary>
            OrderManager,

            /// <summary>ベースボールチーム(編集画面/チーム分析)</summary>
            OrderTeamAnalysis,

            /// <summary>ベースボールチーム(編集画面/おすすめ組織)</summary>
            OrderRecommendationOrganization,

            /// <summary>ベースボールチーム(編集画面/マイセット)</summary>
            OrderMyset,

            /// <summary>ベースボールチーム(編集画面/オンラインプレイ設定/投手の守備設定)</summary>
            OrderOpFielderChange,

            /// <summary>ベースボールチーム(編集画面/オンラインプレイ設定/打線変更)</summary>
            OrderOpBattingOrderChange,

            /// <summary>ベースボールチーム(編集画面/オンラインプレイ設定/守備変更)</summary>
            OrderOpDefenceChange,

            /// <summary>ベースボールチーム(編集画面/オンラインプレイ設定/投手交代)</summary>
            OrderOpPitcherChange,

            /// <summary>ベースボールチーム(編集画面/オンラインプレイ設定/ローテーション)</summary>
            OrderOpRotationChange,

            /// <summary>ベースボールチーム(編集画面/オンラインプレイ設定/チームカラー設定)</summary>
            OrderOpTeamColor,

            /// <summary>ベースボールチーム(編集画面/オンラインプレイ設定/監督設定)</summary>
            OrderOpManager,

            /// <summary>ベースボールチーム(編集画面/オンラインプレイ設定/チーム分析)</summary>
            OrderOpTeamAnalysis,

            /// <summary>ベースボールチーム(編集画面/オンラインプレイ設定/おすすめ組織)</summary>
            OrderOpRecommendationOrganization,

            /// <summary>ベースボールチーム(編集画面/オンラインプレイ設定/マイセット)</summary>
            OrderOpMyset,

            /// <summary>スキル強化(スキルボード)</summary>
            ReinforcementSkillsetting,

            /// <summary>スキル強化(スキル合成)</summary>
            ReinforcementSkillsynthesis,

            /// <summary>ベースボールチーム(猛練習所)</summary>
            ReinforcementHittingpractice,

            /// <summary>ベースボールチーム(投手猛練習所)</summary>
            ReinforcementPitchingpractice,

            /// <summary>スキル強化(プレイヤー増幅)</summary>
            ReinforcementPlayerencouragement,

            /// <summary>スキル強化(選手留学)</summary>
            ReinforcementStudyingabroad,

            /// <summary>スキル強化(選手留学/詳細)</summary>
            ReinforcementStudyingabroadDetailed,

            /// <summary>選手サポート(活ける選手)</summary>
            ReinforcementPlayersupportActiveplayer,

            /// <summary>選手サポート(甦る選手)</summary>
            ReinforcementPlayersupportRevivalplayer,

            /// <summary>選手サポート(イベント限定選手)</summary>
            ReinforcementPlayersupportEvent,

            /// <summary>自分の選手を育てる(トップ)</summary>
            ReinforcementMakingplayerTop,

            /// <summary>自分の選手を育てる(育成)</summary>
            ReinforcementMakingplayerRaise,

			/// <summary>自分の選手を育てる(過去候補)</summary>
			ReinforcementMakingplayerCandidate,

            /// <summary>自分の選手を育てる(育成/継世代輝く)</summary>
            ReinforcementMakingplayerSuccessiveGenerationsRaise,

            /// <summary>自分の選手を育てる(練習)</summary>
            ReinforcementMakingplayerTraining,

            /// <summary>自分の選手を育てる(専門化)</summary>
            ReinforcementMakingplayerProfessionalization,

            /// <summary>契約延長(トップ).</summary>
            ReinforcementContractextension,

            /// <summary>フリー契約(トップ).</summary>
            ReinforcementFreecontract,

            /// <summary>ファンクラブ(トップ).</summary>
            ReinforcementFanclubTop,

            /// <summary>ファンクラブ(予定選択).</summary>
            ReinforcementFanclubSchedulechoice,

            /// <summary>まちづくり(トップ).</summary>
            HometownTop,

            /// <summary>まちづくり(生活).</summary>
            HometownLife,

            /// <summary>まちづくり(交通).</summary>
            HometownTraffic,

            /// <summary>まちづくり(経済).</summary>
            HometownEconomy,

            /// <summary>まちづくり(娯楽).</summary>
            HometownEntertainment,

            /// <summary>まちづくり(道路).</summary>
            HometownRoad,

            /// <summary>まちづくり(建設済み).</summary>
            HometownConstructed,

            /// <summary>まちづくり(資材置場).</summary>
            HometownDepot,

            /// <summary>まちづくり(工事作業).</summary>
            HometownConstructionTask,

            /// <summary>まちづくり(施設一覧)</summary>
            HometownListOfFacilities,

            /// <summary>ショップ(ガチャ)</summary>
            ShopGacha,

            /// <summary>ショップ(商品購入)</summary>
            ShopItemPurchase,

            /// <summary>ショップ(プラチナメンバー)</summary>
            ShopPlatinumMember,

            /// <summary>特化戦（トップ）.</summary>
            ExcitedMatchTop,

            /// <summary>12球団対抗戦(トップ).</summary>
            ExcitedMatch12TeamCompetition,

            /// <summary>12球団対抗戦(プレーボール).</summary>
            ExcitedMatch12TeamCompetitionPlayball,

            /// <summary>12球団対抗(オーダー編成).</summary>
            ExcitedMatch12TeamCompetitionOrderOrganization,

            /// <summary>特化条件別対抗戦(対戦一覧).</summary>
            ExcitedMatchTheConditionCompetitionConfrontation,

            /// <summary>特化条件別対抗戦(特化条件別対抗戦1).</summary>
            ExcitedMatchTheConditionCompetition1,

            /// <summary>特化条件別対抗戦(交換リスト).</summary>
            ExcitedMatchtheConditionCompetitionTrade,

            /// <summary>特化条件別対抗戦(ランキング).</summary>
            ExcitedMatchtheConditionCompetitionRanking,

            /// <summary>特化条件別対抗戦(特化条件別対抗戦2).</summary>
            ExcitedMatchTheConditionCompetition2,

            /// <summary>ペナントデータ(トップ).</summary>
            PennantDataSchedule,

            /// <summary>ペナントデータ(順位表).</summary>
            PennantDataOrderTable,

            /// <summary>ペナントデータ(対戦結果).</summary>
            PennantDataConfrontationResults,

            /// <summary>ペナントデータ(オーダー変更).</summary>
            PennantDataOrderChange,

            /// <summary>ペナントデータ(チーム打撃).</summary>
            PennantDataTeamResultsHit,

            /// <summary>ペナントデータ(チーム投手成績).</summary>
            PennantDataTeamResultsPitch,

            /// <summary>ペナントデータ(チーム守備成績).</summary>
            PennantDataTeamResultsDefence,

            /// <summary>ペナントデータ(個人打撃成績).</summary>
            PennantDataPersonalResultsHit,

            /// <summary>ペナントデータ(個人投手成績).</summary>
            PennantDataPersonalResultsPitch,

            /// <summary>ペナントデータ(個人守備成績).</summary>
            PennantDataPersonalResultsDefence,

            /// <summary>ペナントデータ(優秀選手(野手)).</summary>
            PennantDataExcellentPlayerFielder,

            /// <summary>ペナントデータ((優秀選手(投手)).</summary>
            PennantDataExcellentPlayerPitcher,

            /// <summary>メニュー(チーム情報・オーナー情報).</summary>
            MenuTeamInformationOwnerInformation,

            /// <summary>メニュー(チーム情報・通算成績).</summary>
            MenuTeamInformationRecord,

            /// <summary>メニュー(チーム情報・コメント).</summary>
            MenuTeamInformationTheTitle,

            /// <summary>メニュー(チーム情報/編成).</summary>
            MenuTeamInformationOrganization,

            /// <summary>メニュー(リザルト・アルバム).</summary>
            MenuTeamInformationAlbum,

            /// <summary>メニュー(クエストリザルト．デイリークエスト).</summary>
            MenuQuestResultsDailyQuest,

            /// <summary>メニュー(クエストリザルト．ペナントクエスト).</summary>
            MenuQuestResultsPennantQuest,

            /// <summary>メニュー(クエストリザルト/成績).</summary>
            MenuQuestResultsResults,

            /// <summary>メニュー(クエストリザルト．故郷).</summary>
            MenuQuestResultsHometown,

            /// <summary>メニュー(クエストリザルト．選手図鑑).</summary>
            MenuQuestResultsPlayerAlbum,

            /// <summary>メニュー(クエストリザルト．その他).</summary>
            MenuQuestResultsOthers,

            /// <summary>メニュー(フレンド／フォロー一覧).</summary>
            MenuFriendFollowList,

            /// <summary>メニュー(フレンド／フォロワー一覧).</summary>
            MenuFriendFollowerList,

            /// <summary>メニュー(フレンド／ギルド検索).</summary>
            MenuFriendFriendSearch,

            /// <summary>メニュー(公式Web).</summary>
            MenuFormalWeb,

            /// <summary>メニュー(設定・トップ).</summary>
            MenuOptionTop,

            /// <summary>メニュー(設定・サウンド設定).</summary>
            MenuOptionSound,

            /// <summary>メニュー(設定・プッシュ通知).</summary>
            MenuOptionPush,

            /// <summary>メニュー(設定・ゲームパスワード).</summary>
            MenuOptionPassword,

            /// <summary>メニュー(設定・オープンライセンス表記).</summary>
            MenuOptionOpenLicenseIndication,

            /// <summary>メニュー(設定・サポート).</summary>
            MenuOptionSupport,

            /// <summary>メニュー(イベントログ・イベントログ).</summary>
            MenuEventLogAll,

            /// <summary>メニュー(イベントログ・シーズン情報).</summary>
            MenuEventLogSeasonInformation,

            /// <summary>メニュー(イベントログ・チームに関する).</summary>
            MenuEventLogTeam,

            /// <summary>メニュー(イベントログ・故郷に関する).</summary>
            MenuEventLogHometown,

            /// <summary>ユニオン(トップページ).</summary>
            MeetTop,

            /// <summary>ユニオン(WCTトップ).</summary>
            MeetWctTop,

            /// <summary>ユニオン(WCT参加申請).</summary>
            MeetWctEntry,

            /// <summary>ユニオン(WCT自チームスケジュール結果).</summary>
            MeetWctSelfTeamScheduleResult,

            /// <summary>ユニオン(WCT代表選手選定).</summary>
            MeetWctMyRepresentative,

            /// <summary>ユニオン(WCTベスト16).</summary>
            MeetWctBest16,

            /// <summary>ユニオン(WCT決勝戦).</summary>
            MeetWctFinalgame,

            /// <summary>ユニオン(オペレーションミーティングトップ).</summary>
            MeetOperationMeetingTop,

            /// <summary>ユニオン(オペレーションミーティング参加申請).</summary>
            MeetOperationMeetingEntry,

            /// <summary>ユニオン(オペレーションミーティング自チームスケジュール結果).</summary>
            MeetOperationMeetingSelfTeamScheduleResult,

            /// <summary>ユニオン(オペレーションミーティング代表選手選定).</summary>
            MeetOperationMeetingMyRepresentative,

            /// <summary>ユニオン(オペレーションミーティングベスト16).</summary>
            MeetOperationMeetingBest16,

            /// <summary>ユニオン(オペレーションミーティング決勝戦).</summary>
            MeetOperationMeetingFinalgame,

            /// <summary>継世代輝く個人戦.</summary>
            MeetSuccessiveGenerationsWinnerWct = 127,

            /// <summary>継世代輝くオペレーションミーティング.</summary>
            MeetSuccessiveGenerationsWinnerOp = 128,

            /// <summary>オフィシャル.</summary> 
            Official = 129,

            /// <summary>サポート.</summary>
            Support = 130,

            /// <summary>プライバシーポリシー.</summary>
            Policy = 131,

            /// <summary>ヘルプ.</summary>
            Help = 132,

            /// <summary>ショップ(特定商取引法に基づく表記).</summary>
            Shoplaw = 133,

            /// <summary>ショップ(利用規約).</summary>
            Shopterms = 134,

            /// <summary>ショップ(プラチナメンバー).</summary>
            Shopplatinum = 135,

            /// <summary>おしらせ.</summary>
            Information = 136,

            /// <summary>ペナント説明(Dクラス)</summary>
            ExplanationPennantDclass = 137,

            /// <summary>ペナント説明(Cクラス)</summary>
            ExplanationPennantCclass = 138,

            /// <summary>ペナント説明(Bクラス)</summary>
            ExplanationPennantBclass = 139,

            /// <summary>ペナント説明(Aクラス)</summary>
            ExplanationPennantAclass = 140,

            /// <summary>ペナント説明(Sクラス)</summary>
            ExplanationPennantSclass = 141,

            /// <summary>ペナント説明(SSクラス)</summary>
            ExplanationPennantSsclass = 142,

            /// <summary>ペナント説明(交流戦)</summary>
            ExplanationPennantInterleague = 143,

            /// <summary>ペナント説明(ポスト)</summary>
            ExplanationPennantPost = 144,

            /// <summary>ペナント説明(復活)</summary>
            ExplanationPennantRevival = 145,

            /// <summary>メンテナンス画面.</summary>
            ErrorMaintenance = 146,

            /// <summary>掲示板(掲示板).</summary> 
            WebMessageboard = 147,

            /// <summary>掲示板(掲示板).</summary> 
            WebChiebukuro = 148,

            /// <summary>掲示板(掲示板).</summary> 
            WebSupport = 149,

            /// <summary>ショップ(ドリーム確率).</summary>
            DreamscoutProbability = 150,

            /// <summary>イベント(合宿).</summary>
            EventBootcamp = 151,

            /// <summary>イベント(ドリームスカウト).</summary>
            EventDreamscout = 152,

            /// <summary>アイテムをインベントリから使用確認.</summary>
            Iteminventory = 153,

            /// <summary>子宝メダル(誕生) [友達からの案内経由のみ].</summary>
            PennantMedal = 154,

            /// <summary>スキル強化(留学/詳細/バナー) [留学詳細URLを間借り].</summary>
            ReinforcementStudyingabroadBanner = 155,

            /// <summary>ギルド(ギルド).</summary>
            OwnerGuild = 156,

            /// <summary>イベント(オールスター).</summary>
            EventAllstars = 157,

            /// <summary>イベント(劇トマ).</summary>
            EventGekitojapan = 158,

            /// <summary>イベント(ドリームマッチ).</summary>
	        EventDreammatch = 159,

            /// <summary>プライバシーポリシー.</summary>
            Privacypolicy = 160,
            /// <summary>
            /// MAX is one past Privacypolicy = 160, and 0 to 160 is unbroken (0 to 126 by position,
            /// 127 to 160 written out), so a test such as id &lt; MAX covers exactly that run.
            /// Members declared after MAX do not respect it. Explicit ones such as HELP_INDEX = 162
            /// lie above it, while aliases such as CONTRACT_FREE_TOP take values below it, so a
            /// range check against MAX accepts the aliases and rejects the newer numbers.
            /// </summary>
            MAX = 161,
            HELP_INDEX = 162,
            /// <summary>
            /// These two are aliases, not new entries: by the positional count
            /// ReinforcementFreecontract is 52 and ReinforcementContractextension is 51, so
            /// CONTRACT_FREE_TOP == 52. Enum.ToString on a value with several names returns one of
            /// them with no promised choice, so 52 may print as either name. No member uses 163 or
            /// 164.
            /// </summary>
            CONTRACT_FREE_TOP = ReinforcementFreecontract,
            CONTRACT_EXT_LIFE = ReinforcementContractextension,
            HELP_AUTOMATIC_ARRANGEMENT = 165,
            /// <summary>
            /// An alias written as a member name, not a literal, stays tied to its target.
            /// limit_event_help_url is 157 only because EventAllstars is, and it would follow
            /// EventAllstars if that number changed. DREAM_SCOUT is 152 and EVENT_GEKITO_JAPAN is
            /// 158 in the same way.
            /// </summary>
            limit_event_help_url = EventAllstars,
            DREAM_SCOUT = EventDreamscout,
            EVENT_GEKITO_JAPAN = EventGekitojapan,
            /// <summary>
            /// The four event log aliases map in order onto MenuEventLogAll to
            /// MenuEventLogHometown, which the positional count puts at 110, 111, 112 and 113.
            /// </summary>
            EVENT_LOG_SHOW_EVENT_LOG_HELP = MenuEventLogAll,
            EVENT_LOG_SHOW_SEASON_LOG_HELP = MenuEventLogSeasonInformation,
            EVENT_LOG_SHOW_TEAM_LOG_HELP = MenuEventLogTeam,
            EVENT_LOG_SHOW_HOMETOWN_LOG_HELP = MenuEventLogHometown,
            /// <summary>
            /// BorderlessTraining equals EventBootcamp, 151. The two MVP aliases below it equal
            /// PennantDataExcellentPlayerFielder (87) and PennantDataExcellentPlayerPitcher (88).
            /// </summary>
            BorderlessTraining = EventBootcamp,
            MVP_SCORE_BATTER_WEB = PennantDataExcellentPlayerFielder,
            MVP_SCORE_PITCHER_WEB = PennantDataExcellentPlayerPitcher,
            /// <summary>
            /// Result panel members take new literals (175, 177, 179), while the names between them
            /// are aliases. ExciteMatchNpb is ExcitedMatch12TeamCompetition (69), and
            /// ExciteMatchOrder is ExcitedMatchTheConditionCompetitionConfrontation (72).
            /// </summary>
            ExciteMatchResultPanelNpb = 175,
            ExciteMatchNpb = ExcitedMatch12TeamCompetition,
            ExciteMatchResultPanelOrder = 177,
            ExciteMatchOrder = ExcitedMatchTheConditionCompetitionConfrontation,
            ExciteMatchResultPanelDreamMatch = 179,
            COLISEUM_PRIZELIST = 180,
            COLISEUM_EXCHANGELIST = 181,
            /// <summary>
            /// Help_Excite is ExcitedMatchTop, 68. Help_EventExcite is a separate literal, 183.
            /// </summary>
            Help_Excite = ExcitedMatchTop,
            Help_EventExcite = 183,
            /// <summary>
            /// Id_104450 is an alias whose value is 53, that of ReinforcementFanclubTop; the digits
            /// in its name play no part in its value. FanClub is 54.
            /// </summary>
            Id_104450 = ReinforcementFanclubTop,
            FanClub = ReinforcementFanclubSchedulechoice,
            /// <summary>
            /// The three FRIEND_MAIN names equal MenuFriendFollowList, MenuFriendFollowerList and
            /// MenuFriendFriendSearch, which are 100, 101 and 102.
            /// </summary>
            FRIEND_MAIN = MenuFriendFollowList,
            FRIEND_MAIN2 = MenuFriendFollowerList,
            FRIEND_MAIN3 = MenuFriendFriendSearch,
            HOMETOWN_FRIEND_LIST = 189,
            /// <summary>
            /// INVALID is an ordinary member with the value 190. It is not zero, so default(Id) and
            /// an unassigned Id field read as None, not INVALID.
            /// </summary>
            INVALID = 190,
            HT_FRIEND_NO_FOLLOW = 191,
            HT_FRIEND_FOLLOW = 192,
            MAITAI_SETTING_HELP = 193,
            /// <summary>
            /// HomeTown_UI equals HometownTop, 55.
            /// </summary>
            HomeTown_UI = HometownTop,
            URL_ID_FIGHTING_WEB_HOWTOPLAY = 195,
            DreamScoutHowToPlay = 196,
            EXCITE_MATCH_EVENT_HOW_TO = 197,
            EVENT_TRAINING_INFO = 198,
            /// <summary>
            /// OfficialWeb equals Official (129). The two Sp_Official names map onto WebChiebukuro
            /// (148) and WebMessageboard (147). The three Web members above share one summary text
            /// but hold distinct numbers, 147 to 149.
            /// </summary>
            OfficialWeb = Official,
            Sp_Official_Qna = WebChiebukuro,
            Sp_Official_Bbs = WebMessageboard,
            /// <summary>
            /// The four HOME_TOWN aliases are HometownLife to HometownEntertainment, 56 to 59.
            /// HOMETOWN_OPTION is HometownConstructionTask, 63.
            /// </summary>
            HOME_TOWN_LIFE = HometownLife,
            HOME_TOWN_TRAFFIC = HometownTraffic,
            HOME_TOWN_ECONOMY = HometownEconomy,
            HOME_TOWN_AMUSEMENT = HometownEntertainment,
            HOMETOWN_OPTION = HometownConstructionTask,
            Faq_Inventory = Iteminventory,
            GooglePlayAndroidMinimumVersionRedirect = 205,
            WEB_BUTTON = 206,
            /// <summary>
            /// SUPPORT_BUTTON, SUPPORT further down and Support are three names for 130. A switch
            /// that lists two of them as case labels does not compile, because C# rejects duplicate
            /// case values.
            /// </summary>
            SUPPORT_BUTTON = Support,
            SUPPORT_BUTTON_WITH_SESSIONID = 208,
            /// <summary>
            /// POLICY_BUTTON is Policy (131) and PRIVACY_POLICY is Privacypolicy (160). The two
            /// targets share a summary text but are different numbers, so these aliases do not
            /// compare equal.
            /// </summary>
            POLICY_BUTTON = Policy,
            PRIVACY_POLICY = Privacypolicy,
            TITLE_SUCCESSION = 210,
            MAINMENU_PENNANT = 211,
            BEGINNERS_LEAGUE = 212,
            HOWTO_BL_01 = 213,
            DEFENDING_CHAMP = 214,
            HOWTO_PENNANT = 215,
            /// <summary>
            /// HOWTO_RL_D to HOWTO_RL_S map onto the D to S class pennant explanations, 137 to 141.
            /// No alias here reaches the SS class member (142).
            /// </summary>
            HOWTO_RL_D = ExplanationPennantDclass,
            HOWTO_RL_C = ExplanationPennantCclass,
            HOWTO_RL_B = ExplanationPennantBclass,
            HOWTO_RL_A = ExplanationPennantAclass,
            HOWTO_RL_S = ExplanationPennantSclass,
            /// <summary>
            /// OrganizationMenuCameraStatus equals OrderManager (21), and SceneId_MySet equals
            /// OrderMyset (24).
            /// </summary>
            OrganizationMenuCameraStatus = OrderManager,
            SceneId_MySet = OrderMyset,
            UHELP_MJ_EXMA_TOP = 223,
            UHELP_MJ_DRMA_TOP = 224,
            UHELP_MJ_EXMA_NPBRIVALORDER = 225,
            /// <summary>
            /// These aliases take the positional values of the news members, so _08 is 8, _09 is 9
            /// and _10 is 10.
            /// </summary>
            _08 = NewsTop,
            _09 = NewsUpperinfo,
            _10 = NewsPennantReward,
            /// <summary>
            /// Null is an ordinary member worth 226. It is neither zero nor a null reference, and
            /// it differs from None, NONE and PopUp_None.
            /// </summary>
            Null = 226,
            /// <summary>
            /// AppTopInfo2 is the alias MenuOptionOpenLicenseIndication (108), while AppTopInfo1 is
            /// a separate literal, 228.
            /// </summary>
            AppTopInfo2 = MenuOptionOpenLicenseIndication,
            AppTopInfo1 = 228,
            /// <summary>
            /// OPTION and GAMEPLAY_OPTION both equal MenuOptionTop (104), so they compare equal and
            /// cannot appear as case labels in the same switch.
            /// </summary>
            OPTION = MenuOptionTop,
            OPTION_PUSH = MenuOptionPush,
            /// <summary>
            /// HELP and Help coexist because C# names are case-sensitive. Both are 132, so
            /// Enum.Parse with ignoreCase set yields 132 whichever name it matches.
            /// </summary>
            HELP = Help,
            GAMEPLAY_OPTION = MenuOptionTop,
            OPTION_TO_SUPPORT = MenuOptionSupport,
            SUPPORT = Support,
            GAMEPLAY_OPTION_SOUND = MenuOptionSound,
            ORDER_MATCH_ORDER_DETAIL = 234,
            WC_GUIDE_EXCITE_TO_VSEVENT = 235,
            /// <summary>
            /// PopUp_None is 236, not zero, so it is not the default value of Id.
            /// </summary>
            PopUp_None = 236,
            SCREEN_ORIGINAL_PLAYER = 237,
            SCREEN_ORIGINAL_PLAYER_TRAINING = 238,
            SCREEN_ORIGINAL_PLAYER_DEBUT = 239,
            /// <summary>
            /// OriginalTop, OriginalTraining and OriginalCandidate are 45, 49 and 47.
            /// ORIGINAL_TRAINING below is an alias of an alias and resolves to 49 as well.
            /// OriginalRecord starts fresh at 243.
            /// </summary>
            OriginalTop = ReinforcementMakingplayerTop,
            OriginalTraining = ReinforcementMakingplayerTraining,
            OriginalCandidate = ReinforcementMakingplayerCandidate,
            OriginalRecord = 243,
            ORIGINAL_TRAINING_REPORT = 244,
            ORIGINAL_TRAINING = OriginalTraining,
            ORIGINAL_DEBUT = 245,
            ORIGINAL_CANDIDATE = OriginalCandidate,
            /// <summary>
            /// Help_A203 equals OwnerGuild (156). Player_Album, FIRST_TEAM_HELP and Owner below are
            /// 93, 92 and 89.
            /// </summary>
            Help_A203 = OwnerGuild,
            Player_Album = MenuTeamInformationAlbum,
            FIRST_TEAM_HELP = MenuTeamInformationOrganization,
            Owner = MenuTeamInformationOwnerInformation,
            BaseBallTeamOwnerProfile = 250,
            BaseBallTeamOwnerTitle = 251,
            PennantMedalTop = 252,
            PENNANT_EXCHANGE = 253,
            /// <summary>
            /// The first three PENNANT aliases are 77, 78 and 79. PENNANT_TEAM_RANK is a new
            /// literal, 257.
            /// </summary>
            PENNANT_SCHEDULE = PennantDataSchedule,
            PENNANT_RANK = PennantDataOrderTable,
            PENNANT_TEAM_MATCH = PennantDataConfrontationResults,
            PENNANT_TEAM_RANK = 257,
            /// <summary>
            /// NONE, None and default(Id) are all zero and compare equal.
            /// </summary>
            NONE = None,
            /// <summary>
            /// TeamOrganizationTitle is OrderBattingOrderChange (16) and
            /// TeamOrganizationPitcherChange is OrderPitcherChange (18).
            /// TeamOrganizationFielderChange is the literal 259, not OrderFielderChange (15).
            /// </summary>
            TeamOrganizationTitle = OrderBattingOrderChange,
            TeamOrganizationFielderChange = 259,
            TeamOrganizationPitcherChange = OrderPitcherChange,
            PLAYER_ORDER_MAIN = 261,
            PlayerOrderPitcherRotation = OrderRotationChange,
            Maintenance = ErrorMaintenance,
            /// <summary>
            /// The Quest aliases cover the quest result members: QUESTDAILY 94, QuestPennant 95,
            /// QuestAchievements 96, QuestAchievementHometown 97, QuestAchievementAlbum 98 and
            /// QuestAchievementOther 99. Quest (265) and QuestRookie (268) are new literals.
            /// </summary>
            QUESTDAILY = MenuQuestResultsDailyQuest,
            Quest = 265,
            QuestAchievementHometown = MenuQuestResultsHometown,
            QuestPennant = MenuQuestResultsPennantQuest,
            QuestRookie = 268,
            QuestAchievements = MenuQuestResultsResults,
            QuestAchievementAlbum = MenuQuestResultsPlayerAlbum,
            QuestAchievementOther = MenuQuestResultsOthers,
            RandomOrganizationPanel = 272,
            RESULT = 273,
            /// <summary>
            /// ScoutSpecial, ScoutTicket and ScoutNormal are 12, 14 and 11. Scout is a new literal,
            /// 277.
            /// </summary>
            ScoutSpecial = ScoutingSpecial,
            ScoutTicket = ScoutingTicket,
            ScoutNormal = ScoutingNormal,
            Scout = 277,
            /// <summary>
            /// Shop_Platinum maps onto Shopplatinum (135), not ShopPlatinumMember (67). Shop_Gacha
            /// is 65 and Shop_Shopping is 66.
            /// </summary>
            Shop_Gacha = ShopGacha,
            Shop_Shopping = ShopItemPurchase,
            Shop_Platinum = Shopplatinum,
            HELP_PLATINUM_GUIDE = 279,
            MarketPlace = 280,
            IAP_SERVICE_END_INFO = 281,
            /// <summary>
            /// TSUKUTAMA_TERMS is Shopterms (134) and TSUKUTAMA_TERMS_LAW is Shoplaw (133).
            /// </summary>
            TSUKUTAMA_TERMS = Shopterms,
            TSUKUTAMA_TERMS_LAW = Shoplaw,
            Notice = 284,
            KitoriSchool = 285,
            PlayerBreeding = 286,
            SKILL_OVERALL = 287,
            SKILL_BUILD = 288,
            /// <summary>
            /// YTO3DX040 equals ReinforcementStudyingabroad (40), and YTO3DX155 equals
            /// ReinforcementStudyingabroadBanner (155).
            /// </summary>
            YTO3DX040 = ReinforcementStudyingabroad,
            YTO3DX155 = ReinforcementStudyingabroadBanner,
            CoachingStaffHelp = 291,
            /// <summary>
            /// This identifier is made of non-ASCII letters, which C# allows. Enum.Parse and
            /// ToString use those exact characters, and the member's value is 292.
            /// </summary>
            已保有OB限界突破 = 292,
            休養Players = 293,
            /// <summary>
            /// TEAM_COLOR_MAIN equals OrderTeamColor, 20.
            /// </summary>
            TEAM_COLOR_MAIN = OrderTeamColor,
            /// <summary>
            /// The ten ORGANIZATION and EXCITEMATCH pairs alternate. Each ORGANIZATION member is
            /// odd and its same-suffix EXCITEMATCH partner is one higher, for example PITCHER at
            /// 297 and 298. The pairing holds from 295/296 to 313/314.
            /// </summary>
            ORGANIZATION_CHANGE_ORDER_YMK = 295,
            EXCITEMATCH_CHANGE_ORDER_YMK = 296,
            ORGANIZATION_CHANGE_ORDER_PITCHER = 297,
            EXCITEMATCH_CHANGE_ORDER_PITCHER = 298,
            ORGANIZATION_CHANGE_ORDER_CATCHER = 299,
            EXCITEMATCH_CHANGE_ORDER_CATCHER = 300,
            ORGANIZATION_CHANGE_ORDER_SECOND = 301,
            EXCITEMATCH_CHANGE_ORDER_SECOND = 302,
            ORGANIZATION_CHANGE_ORDER_THIRD = 303,
            EXCITEMATCH_CHANGE_ORDER_THIRD = 304,
            ORGANIZATION_CHANGE_ORDER_SHORTSTOP = 305,
            EXCITEMATCH_CHANGE_ORDER_SHORTSTOP = 306,
            ORGANIZATION_CHANGE_ORDER_LEFTFIELD = 307,
            EXCITEMATCH_CHANGE_ORDER_LEFTFIELD = 308,
            ORGANIZATION_CHANGE_ORDER_CENTERFIELD = 309,
            EXCITEMATCH_CHANGE_ORDER_CENTERFIELD = 310,
            ORGANIZATION_CHANGE_ORDER_RIGHTFIELD = 311,
            EXCITEMATCH_CHANGE_ORDER_RIGHTFIELD = 312,
            ORGANIZATION_CHANGE_ORDER_NUMBER = 313,
            EXCITEMATCH_CHANGE_ORDER_NUMBER = 314,
            COMMON_006 = 315,
            COMMON_002 = 316,
            /// <summary>
            /// The CAMP and TOURNAMENT members also alternate from 317 to 330. Each CAMP member is
            /// odd and the TOURNAMENT member after it is one higher, for example 317 and 318 at the
            /// top.
            /// </summary>
            CAMP_TOP_1 = 317,
            TOURNAMENT_TOP_01 = 318,
            CAMP_TOP_ENTRY_1 = 319,
            TOURNAMENT_TOP_ENTRY_01 = 320,
            CAMP_SCHEDULE_1 = 321,
            TOURNAMENT_SCHEDULE_01 = 322,
            CAMP_SCHEDULE_BLOCK_1 = 323,
            TOURNAMENT_SCHEDULE_BLOCK_01 = 324,
            CAMP_SCHEDULE_FINAL_1 = 325,
            TOURNAMENT_SCHEDULE_FINAL1_01 = 326,
            CAMP_FINAL_1 = 327,
            TOURNAMENT_SCHEDULE_FINAL2_01 = 328,
            CAMP_LOG_1 = 329,
            TOURNAMENT_LOG_01 = 330,
            /// <summary>
            /// TRAINING_ENCOURAGE, TRAINING_FIELDER and SinglePitching are aliases worth 39, 37 and
            /// 38. TRAINING_TOP and TRAINING_SELECT take the new numbers 332 and 333.
            /// </summary>
            TRAINING_ENCOURAGE = ReinforcementPlayerencouragement,
            TRAINING_TOP = 332,
            TRAINING_SELECT = 333,
            TRAINING_FIELDER = ReinforcementHittingpractice,
            /// <summary>
            /// Unknown is an ordinary member worth 335, not the default value of Id.
            /// </summary>
            Unknown = 335,
            SinglePitching = ReinforcementPitchingpractice,
            /// <summary>
            /// UrlIdTraining, at 337, is the highest value in Id, and 331, 334 and 336 go unused. A
            /// table indexed directly by these values would need 338 slots.
            /// </summary>
            UrlIdTraining = 337,
        }
    }
}
