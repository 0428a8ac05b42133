/*
 * Declares the codes for event notices: ConditionType holds hour-based target conditions,
 * EventType the kind of notice, SpecificOperation the specific event or screen, and TargetUser the
 * user group. SpecificOperation is grouped by hundreds: 1 to 3 for login, 100 to 106 for unseen
 * games, 200 to 240 for season notices, the 300s to 600s for small feature groups, the 700s for
 * quests, and 801 to 1029 for timed events and records. After the distinct values come aliases of
 * earlier members and SERIF_ and SPECIFIC_ names that restate a number. These add names but not
 * values, so a switch needs one case per number.
 */
namespace Zentenix.Define
{
    public class Event
    {
        public Event()
        {
        }

        /// <summary>
        /// Member ConditionN has value N and its comment names hour N; for example Condition13 is
        /// 13, 1 pm. The values run 0 to 22 with no gaps, and 23 has no member.
        /// </summary>
        public enum ConditionType {
            /** 毎日0時 */
            Condition0 = 0,
            /** 午前1時スタート0時までに起動したユーザ */
            Condition1 = 1,
            /** 午前2時スタート0時までに起動したユーザ */
            Condition2 = 2,
            /** 午前3時スタート0時までに起動したユーザ */
            Condition3 = 3,
            /** 午前4時スタート0時までに起動したユーザ */
            Condition4 = 4,
            /** 午前5時スタート0時までに起動したユーザ */
            Condition5 = 5,
            /** 午前6時スタート0時までに起動したユーザ */
            Condition6 = 6,
            /** 午前7時スタート0時までに起動したユーザ */
            Condition7 = 7,
            /** 午前8時スタート0時までに起動したユーザ */
            Condition8 = 8,
            /** 午前9時スタート0時までに起動したユーザ */
            Condition9 = 9,
            /** 午前10時スタート0時までに起動したユーザ */
            Condition10 = 10,
            /** 午前11時スタート0時までに起動したユーザ */
            Condition11 = 11,
            /** 午後0時スタート0時までに起動したユーザ */
            Condition12 = 12,
            /** 午後1時スタート0時までに起動したユーザ */
            Condition13 = 13,
            /** 午後2時スタート0時までに起動したユーザ */
            Condition14 = 14,
            /** 午後3時スタート0時までに起動したユーザ */
            Condition15 = 15,
            /** 午後4時スタート0時までに起動したユーザ */
            Condition16 = 16,
            /** 午後5時スタート0時までに起動したユーザ */
            Condition17 = 17,
            /** 午後6時スタート0時までに起動したユーザ */
            Condition18 = 18,
            /** 午後7時スタート0時までに起動したユーザ */
            Condition19 = 19,
            /** 午後8時スタート0時までに起動したユーザ */
            Condition20 = 20,
            /** 午後9時スタート0時までに起動したユーザ */
            Condition21 = 21,
            /** 午後10時スタート0時までに起動したユーザ */
            Condition22 = 22
        }

        /// <summary>
        /// Starts at 1, so default(EventType), 0, matches no member and prints as 0.
        /// </summary>
        public enum EventType {
            EventSeason = 1,
            EventGameplay = 2,
            EventBuilding = 3,
            EventSponsor = 4,
            /** 運営案内 */
            EventOperation = 5,
            /** エラー配信案内 */
            EventError = 6
        }

        /// <summary>
        /// 0 is None, so an unset SpecificOperation reads as None.
        /// </summary>
        public enum SpecificOperation {
            /** その他 */
            None = 0,
            /** ログイン */
            Login = 1,
            /// <summary>
            /// 2, between Login and LoginBonus; no alias below points at it.
            /// </summary>
            NewUser = 2,
            /** ログインボーナス */
            LoginBonus = 3,
            /** 今日のけいかイベントへ */
            UnseenGameToday = 100,
            /** 昨日のけいかイベントへ */
            UnseenGameYesterday = 101,
            /** 過去試合結果へ */
            UnseenGamePassed = 102,
            /** クライマックスの結果へ */
            UnseenGameClimax1st = 103,
            /** クライマックスの結果へ */
            UnseenGameClimax2nd = 104,
            /** クライマックスの結果へ */
            UnseenGameClimax3rd = 105,
            /// <summary>
            /// 106 closes the 100 to 106 run; UnseenResult_Champion, CAMP_ANNOUNKEMENT and
            /// SPECIFIC_106 are further names for it.
            /// </summary>
            UnseenGameChampion = 106,
            /** ペナントレース終了 */
            SeasonEnd = 200,
            /** 交流戦終了 */
            InterleagueEnd = 201,
            /// <summary>
            /// 202; PENNANT_RESULT and SERIF_202 equal it.
            /// </summary>
            PennantEnd = 202,
            /// <summary>
            /// 203; STRENGTH_RESULT and SERIF_203 equal it.
            /// </summary>
            StrengtheningEnd = 203,
            /** **勝利おめでとう */
            ClimaxWin = 204,
            /** 惜しくも敗れてしまいました */
            ClimaxLose = 205,
            /** 日本一おめでとう */
            ChampionEnd = 206,
            /** リーグとランクの変更お知らせ */
            LeagueRankChange = 207,
            /** 試合中盤(開幕) */
            PennantHalf = 208,
            /** 試合終盤(開幕) */
            PennantFinal = 209,
            /** 公式戦日次MVP */
            DailyMvp = 210,
            /** 交流戦総勝ち抜きMVP */
            InterleagueMvp = 211,
            /** 開幕編成通期MVP */
            PennantMvp = 212,
            /** シーズン通期MVP */
            SeasonMvp = 213,
            /// <summary>
            /// 214 and 215 are also reached as SEASON_SUMMARY_TABLE, SEASON_SUMMARY_BATTING,
            /// SERIF_214 and SERIF_215.
            /// </summary>
            SeasonSummary = 214,
            SeasonSummaryDouble = 215,
            /** 週間トピックス */
            ThisWeekSynopsis = 216,
            /** 大学リーグ終了 */
            DLeagueEnd = 217,
            /** リーグ復帰戦1軍終了 */
            ComeBackALeagueEnd = 218,
            /** リーグ復帰戦2軍終了 */
            ComeBackBLeagueEnd = 219,
            /** リーグ復帰戦3軍終了 */
            ComeBackCLeagueEnd = 220,
            /** シーズン開始 */
            SeasonStart = 221,
            /// <summary>
            /// 222; unlike the comeback ends at 218 to 220 it has no alias.
            /// </summary>
            ComeBackSsLeagueEnd = 222,
            /// <summary>
            /// 223 is also DAILY_SUMMARY and SERIF_223; 224 is also CLIMAX_SUMMARY and SERIF_224.
            /// </summary>
            DailySumResult = 223,
            DailySumResultHalfway = 224,
            ConfirmNextPennant = 225,
            /** リーグ誕生イベントへ */
            LeagueIntroduction = 226,
            /** 中間結果 */
            InterleagueHalfway = 227,
            /** クライマックス誕生イベントへ */
            ClimaxIntroduction = 228,
            /** クライマックス終了イベントへ */
            ClimaxEnd = 229,
            /// <summary>
            /// 230, also HOMETOWN_REMIND_EVENT and SERIF_230; BeforeResult at 231 is also
            /// SERIF_231.
            /// </summary>
            RecentlyEvent = 230,
            BeforeResult = 231,
            /** 交流戦結果イベントへ */
            InterleagueResult = 232,
            /// <summary>
            /// 234; 233 has no member, so a cast of 233 prints as digits.
            /// </summary>
            ChangeTeamCost = 234,
            ChampionIntroduction = 235,
            GetPennantAlotment = 236,
            InterleagueStart = 237,
            /** リーグ・ランク変更(初回) */
            LeagueRankChangeFirst = 238,
            /** プラチナユーザ向け有効期限終了案内 */
            PlatinumEndPreview = 239,
            /// <summary>
            /// 240, the last of the 200s, also HOMETOWN_TSUKUDAMA and SERIF_240.
            /// </summary>
            TsukudamaPassport = 240,
            /** ホームタウン建設完了 */
            HometownBuildComplete = 300,
            /** ボールクラブレベルアップ */
            HometownBallclubLevelUp = 301,
            /** 首都化レベルアップ */
            HometownCapitalizeLevelUp = 302,
            /** 留学から帰国 */
            AbroadReturn = 400,
            /** 留学延長 */
            AbroadExtend = 401,
            /** 資格保持オリジナルの発見 */
            OriginalPlayerFound = 501,
            /** NPBベストナイン・プレゼント配布 */
            NpbMatchPresent = 601,
            /** NPBベストナイン・全員揃えて報酬GET */
            NpbMatchAllClear = 602,
            /** 新人クエストクリア */
            RookieQuestClear = 701,
            /** デイリークエストクリア */
            DailyQuestClear = 702,
            /** 全クエストクリア */
            AllQuestClear = 703,
            /** アチーブメントクエストクリア */
            AchievementsQuestClear = 704,
            /** 新人クエスト発生 */
            RookieQuestArise = 705,
            /** チームコスト決闘開始 */
            StartFightingEvent = 801,
            /** チームコスト決闘勝利 */
            FinishFightingEvent = 802,
            /** チームコスト決闘敗北 */
            FinishFightingEventOut = 803,
            /** トレーニングキャンプ開始 */
            StartTrainingCamp = 901,
            /** ドリームスカウト開始 */
            StartDreamScout = 1001,
            /** ドリームスカウト勝利 */
            FinishDreamScout = 1002,
            /** ドリームスカウト敗北 */
            FinishDreamScoutOut = 1003,
            /** フレキシブルギルド間交流戦勝利ボーナス */
            Flexible = 1010,
            /** SmashUP!開始 */
            StartAllStars = 1021,
            /** SmashUP!ギルド報酬勝利 */
            FinishAllStarsGuild = 1022,
            /** SmashUP!ギルド報酬敗北 */
            FinishAllStarsGuildOut = 1023,
            /** SmashUP!個人報酬勝利 */
            FinishAllStarsGuildPersonal = 1024,
            /** SmashUP!個人報酬敗北 */
            FinishAllStarsGuildPersonalOut = 1025,
            /** ギルド宝箱獲得 */
            GuildTreasureBoxOpen = 1026,
            /** ギルド宝箱解放 */
            GuildTreasureBoxAllOpen = 1027,
            /// <summary>
            /// 1028 and 1029 are the last distinct values before the aliases begin.
            /// </summary>
            PennantRecord = 1028,
            PennantRecordDetailsSlide = 1029,
            /// <summary>
            /// From here each name aliases an earlier member, except the new values 1039 to 1046,
            /// 1069 to 1071, 1076, 1081, 1082 and 1167 to 1171.
            /// </summary>
            UnseenResult = UnseenGameToday,
            UnseenResult_Daily = UnseenGameYesterday,
            UnseenResult_Climax = UnseenGameClimax1st,
            UnseenResult_Climax2 = UnseenGameClimax2nd,
            UnseenResult_Climax3 = UnseenGameClimax3rd,
            UnseenResult_Champion = UnseenGameChampion,
            DAILY_SUMMARY = DailySumResult,
            CLIMAX_SUMMARY = DailySumResultHalfway,
            INTERLEAGUE_RESULT = InterleagueResult,
            INTERLEAGUE_RESULT_HALF = InterleagueHalfway,
            MOVE_TO_NEXT = 1039,
            PLAYOFF_RESULT = 1040,
            RECOVERY_SUMMARY = 1041,
            ADDED_ENTRY = 1042,
            ADD_LEGGUE = 1043,
            ADD_LEGGUE_HALF = 1044,
            ADD_LEGGUE_END = 1045,
            PRESENTATION_OF_VENUE = 1046,
            DAILY_MVP = DailyMvp,
            INTERLEAGUE_MVP = InterleagueMvp,
            SEASON_MVP = SeasonMvp,
            /// <summary>
            /// Alias of Login, 1, not of LoginBonus; CALENDAR_LOGIN_BONUS on the next line equals
            /// LoginBonus, 3.
            /// </summary>
            LOGIN_BONUS = Login,
            CALENDAR_LOGIN_BONUS = LoginBonus,
            /// <summary>
            /// INTER_LEAGUE_UNSEEN, PENNANT_UNSEEN and CLIMAX_UNSEEN take 100, 101 and 102; the
            /// first two equal UnseenResult and UnseenResult_Daily.
            /// </summary>
            INTER_LEAGUE_UNSEEN = UnseenGameToday,
            PENNANT_UNSEEN = UnseenGameYesterday,
            CLIMAX_UNSEEN = UnseenGamePassed,
            ABROAD_EXTEND = AbroadExtend,
            ABROAD_RETURN = AbroadReturn,
            INTER_LEAGUE_START = InterleagueStart,
            INTER_LEAGUE_RESULT = InterleagueResult,
            /// <summary>
            /// Alias of an alias: it resolves through INTERLEAGUE_RESULT_HALF to
            /// InterleagueHalfway, 227.
            /// </summary>
            INTER_LEAGUE_RESULT_HALF = INTERLEAGUE_RESULT_HALF,
            PENNANT_RESULT = PennantEnd,
            /// <summary>
            /// CLIMAX_START, DRAFT_START, STOVE_START and CAMP_ANNOUNKEMENT take 103 to 106, the
            /// values of the three UnseenGameClimax members and UnseenGameChampion.
            /// </summary>
            CLIMAX_START = UnseenGameClimax1st,
            DRAFT_START = UnseenGameClimax2nd,
            STOVE_START = UnseenGameClimax3rd,
            CAMP_ANNOUNKEMENT = UnseenGameChampion,
            CLIMAX_RESULT = ClimaxWin,
            CLIMAX_LOSE = ClimaxLose,
            STRENGTH_RESULT = StrengtheningEnd,
            CHAMPION_RESULT = ChampionEnd,
            /// <summary>
            /// Alias of DLeagueEnd, 217; the three COMEBACK names after it take 218, 219 and 220.
            /// </summary>
            COMEBACK_RESULT = DLeagueEnd,
            COMEBACK_SUPER = ComeBackALeagueEnd,
            COMEBACK_GRAND = ComeBackBLeagueEnd,
            COMEBACK_ULTRA = ComeBackCLeagueEnd,
            INTER_LEAGUE_MVP = InterleagueMvp,
            /// <summary>
            /// By value, ALL_ACHIEVE_CLEAR is 702, ALL_QUEST_CLEAR 701, ACHIEVE_QUEST_CLEAR 704 and
            /// CHALLENGE_ACHIEVE_CLEAR 703.
            /// </summary>
            ALL_ACHIEVE_CLEAR = DailyQuestClear,
            ALL_QUEST_CLEAR = RookieQuestClear,
            ACHIEVE_QUEST_CLEAR = AchievementsQuestClear,
            CHALLENGE_ACHIEVE_CLEAR = AllQuestClear,
            SEASON_SUMMARY_TABLE = SeasonSummary,
            SEASON_SUMMARY_BATTING = SeasonSummaryDouble,
            SEND_YWEEK_RESULT = ThisWeekSynopsis,
            /// <summary>
            /// 1069 to 1071, new consecutive values.
            /// </summary>
            DRAGON_WIN = 1069,
            DRAGON_LOSE = 1070,
            DRAGON_DRAW = 1071,
            HOMETOWN_NPL_LEVEL_UP = HometownBallclubLevelUp,
            HOMETOWN_REMIND_EVENT = RecentlyEvent,
            HOMETOWN_NPL_INTRODUCE = LeagueIntroduction,
            HOMETOWN_CLIMAX_INTRODUCE = ClimaxIntroduction,
            COMEBACK_SUM_RESULT = 1076,
            HOMETOWN_GET_SALARY = GetPennantAlotment,
            HOMETOWN_FIGHTING_START = StartFightingEvent,
            HOMETOWN_FIGHTING_WIN = FinishFightingEvent,
            HOMETOWN_FIGHTING_LOSE = FinishFightingEventOut,
            HOMETOWN_SEASON_SUMMARY = 1081,
            HOMETOWN_TIMEATTACK_RESULT = 1082,
            HOMETOWN_TRAINING_CAMP_OPEN = StartTrainingCamp,
            /// <summary>
            /// Alias of LeagueRankChangeFirst, 238, also SERIF_238.
            /// </summary>
            HOMETOWN_PLATINUM_CHANGE = LeagueRankChangeFirst,
            HOMETOWN_PLATINUM_END_PREVIEW = PlatinumEndPreview,
            HOMETOWN_DREAM_SCOUT_OPEN = StartDreamScout,
            HOMETOWN_DREAM_SCOUT_WIN = FinishDreamScout,
            HOMETOWN_DREAM_SCOUT_LOSE = FinishDreamScoutOut,
            HOMETOWN_FLEXIBLE_SECRETARY = Flexible,
            HOMETOWN_GUILD_OPEN = StartAllStars,
            HOMETOWN_GUILD_WIN = FinishAllStarsGuild,
            HOMETOWN_GUILD_LOSE = FinishAllStarsGuildOut,
            HOMETOWN_GUILD_WIN_EVENT = FinishAllStarsGuildPersonal,
            HOMETOWN_GUILD_LOSE_EVENT = FinishAllStarsGuildPersonalOut,
            HOMETOWN_GUILD_OPEN_TREASURE = GuildTreasureBoxOpen,
            HOMETOWN_GUILD_OPEN_TREASURE_EVENT = GuildTreasureBoxAllOpen,
            HOMETOWN_TSUKUDAMA = TsukudamaPassport,
            /// <summary>
            /// SERIF_ and SPECIFIC_ names give numbers directly, and each number equals a member
            /// above; SERIF_207 equals LeagueRankChange.
            /// </summary>
            SERIF_207 = 207,
            SERIF_238 = 238,
            SERIF_216 = 216,
            SERIF_214 = 214,
            SERIF_215 = 215,
            SERIF_231 = 231,
            SPECIFIC_101 = 101,
            SPECIFIC_102 = 102,
            SPECIFIC_103 = 103,
            SPECIFIC_104 = 104,
            SPECIFIC_106 = 106,
            SPECIFIC_105 = 105,
            SPECIFIC_100 = 100,
            SERIF_224 = 224,
            /// <summary>
            /// SERIF_1 equals Login and SERIF_3 equals LoginBonus.
            /// </summary>
            SERIF_1 = 1,
            SERIF_3 = 3,
            SPECIFIC_400 = 400,
            SPECIFIC_401 = 401,
            SERIF_202 = 202,
            SERIF_206 = 206,
            SERIF_205 = 205,
            SERIF_229 = 229,
            SERIF_203 = 203,
            SERIF_237 = 237,
            SERIF_201 = 201,
            SERIF_200 = 200,
            SERIF_210 = 210,
            SERIF_211 = 211,
            SERIF_212 = 212,
            SERIF_213 = 213,
            SERIF_208 = 208,
            SERIF_209 = 209,
            SPECIFIC_702 = 702,
            SPECIFIC_701 = 701,
            SPECIFIC_703 = 703,
            SPECIFIC_704 = 704,
            SERIF_217 = 217,
            SERIF_220 = 220,
            SERIF_219 = 219,
            SERIF_218 = 218,
            SERIF_301 = 301,
            SERIF_226 = 226,
            SERIF_228 = 228,
            SERIF_227 = 227,
            SERIF_232 = 232,
            SERIF_801 = 801,
            SERIF_802 = 802,
            SERIF_803 = 803,
            SERIF_901 = 901,
            SERIF_1001 = 1001,
            SERIF_1002 = 1002,
            SERIF_1003 = 1003,
            SERIF_1021 = 1021,
            SERIF_1022 = 1022,
            SERIF_1023 = 1023,
            SERIF_1024 = 1024,
            SERIF_1025 = 1025,
            SERIF_1010 = 1010,
            SERIF_1026 = 1026,
            SERIF_1027 = 1027,
            SERIF_240 = 240,
            SERIF_230 = 230,
            SERIF_236 = 236,
            SERIF_239 = 239,
            SPECIFIC_300 = 300,
            SERIF_204 = 204,
            SERIF_223 = 223,
            /// <summary>
            /// Alias of RookieQuestClear, 701; the next name aliases DailyQuestClear, 702.
            /// </summary>
            RookieQuesClear = RookieQuestClear,
            DailyQuesClear = DailyQuestClear,
            /// <summary>
            /// 1167 to 1171 are new consecutive values and the highest in the enum.
            /// </summary>
            RookieQuestAllClear = 1167,
            OpeningEvent = 1168,
            PracticeGameSecretareAct_Team_Weak = 1169,
            PracticeGameSecretareAct_Team_Strong = 1170,
            ReturnToNameEntry = 1171
        }

        /// <summary>
        /// Starts at 1 with no 0 member, so default(TargetUser) has no name.
        /// </summary>
        public enum TargetUser {
            /// <summary>
            /// 1, the only member without a description.
            /// </summary>
            UserFree = 1,
            /** プラチナユーザ向け */
            UserPlatinum = 2,
            /** 全ユーザ */
            UserAll = 3
        }
    }
}
