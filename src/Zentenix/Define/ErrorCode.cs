/*
 * Declares the numbers used to classify failures and how they are handled. StatusCode lists result
 * codes, DialogType lists dialog kinds, and SpecificOperation lists follow-up actions such as
 * moving to the title or main screen or continuing. StatusCode is grouped into numeric blocks: 1
 * to 8 general, 101 to 111 account, 201 to 208 parameter checks and 301 to 303 date processing.
 * After that comes one block of a hundred per feature, from 1001 up to the GVG block at 4101. Each
 * enum lists its distinct values first and then aliases that reuse them, so several names compare
 * equal and Enum.ToString on a shared value may return any of them.
 */
namespace Zentenix.Define
{
    /// <summary>
    /// Holds no fields or logic and only scopes the nested enums, which are reached through the
    /// type name, as in ErrorCode.StatusCode.EOk.
    /// </summary>
    public class ErrorCode
    {
        public ErrorCode()
        {
        }

        /// <summary>
        /// Dialog kinds numbered 0, 1, 11 to 13, 20, 30, 35 and 36; the upper-case names after
        /// Confirm reuse five of these, so DialogType.COMMON == DialogType.CommonError is true.
        /// </summary>
        public enum DialogType {
            /// <summary>
            /// As 0 this is also default(DialogType), the value of any DialogType field that was
            /// never set.
            /// </summary>
            None = 0,
            /** ERRORCODE */
            CommonError = 1,
            /** ERRORCODE_CAUTION */
            FuncCaution = 11,
            /** ERRORCODE_WARNING */
            FuncWarning = 12,
            /** ERRORCODE_ERROR */
            FuncError = 13,
            /** その他 */
            Other = 20,
            /** CONFIRM */
            Confirm = 30,
            /// <summary>
            /// NONE to FUNCTION_WARNING add names only; FUNCTION_ERROR is listed before
            /// FUNCTION_WARNING, yet it takes 13 from FuncError while FUNCTION_WARNING takes 12.
            /// </summary>
            NONE = None,
            COMMON = CommonError,
            FUNCTION_CAUTION = FuncCaution,
            FUNCTION_ERROR = FuncError,
            FUNCTION_WARNING = FuncWarning,
            /// <summary>
            /// A new value, 35, that no earlier member has, so it is not equal to FuncCaution at
            /// 11.
            /// </summary>
            PERMISSION_CAUTION = 35,
            /// <summary>
            /// 36, the highest DialogType value.
            /// </summary>
            Notice = 36
        }

        /// <summary>
        /// Follow-up actions with the distinct values 0 to 3; the three names at the end reuse
        /// them.
        /// </summary>
        public enum SpecificOperation {
            /** 指定なし */
            None = 0,
            /** タイトルへ遷移 */
            GotoTitle = 1,
            /** メイン画面へ遷移 */
            GotoMain = 2,
            /** 継続 */
            Continue = 3,
            /// <summary>
            /// Alias of None, so it is 0, the default of the enum.
            /// </summary>
            ERROR_CODE_SPEC_SPECIFIC_NONE = None,
            /// <summary>
            /// Alias of GotoTitle: ResetScene is 1, and a switch case for GotoTitle also catches
            /// it.
            /// </summary>
            ResetScene = GotoTitle,
            /// <summary>
            /// Alias of Continue, so it is 3, while Event.SpecificOperation.ReturnToNameEntry is
            /// 1171; casting the number of one to the other type does not give the same-named
            /// member.
            /// </summary>
            ReturnToNameEntry = Continue
        }

        /// <summary>
        /// Result codes with EOk at 0. OK, Success, SUCCEED, SUCCESS, NoError, NO_ERROR, Ok,
        /// NORMAL, SC_OK and None all equal EOk, so testing any of them is the same test. Any other
        /// int, listed or not, casts to StatusCode without error: (StatusCode)1507 gives a value
        /// whose ToString is 1507.
        /// </summary>
        public enum StatusCode {
            /** OK */
            EOk = 0,
            /** NG */
            ENg = 1,
            /** メンテナンス */
            EMaintenance = 2,
            /** セッション不正 */
            ESessionNg = 3,
            /** セッションタイムアウト */
            ESessionTimeout = 4,
            /** バージョン不正 */
            EVersionInvalid = 5,
            /** HTTPエラー */
            EReqestError = 6,
            /** ステージング繋止 */
            EConnectStaging = 8,
            /** ユーザIDが不正です */
            EUserId = 101,
            /** プラチナユーザではありません */
            ENotPlatinumUser = 102,
            /** 利用が停止されています */
            EBanUser = 103,
            /** VM依存エラー */
            EVmLack = 111,
            /** パラメタの個数が一致しません */
            EParameterExist = 201,
            /** パラメタのデータ形式が不正です */
            EParameterType = 202,
            /** パラメタが指定最小値を下回っています */
            ENumberLlimit = 203,
            /** パラメタが指定最大値を上回っています */
            ENumberUlimit = 204,
            /** パラメタが文字数下限を下回っています */
            EStrlenLlimit = 205,
            /** パラメタが文字数上限を上回っています */
            EStrlenUlimit = 206,
            /** パラメタの文字形式が許容外の文字集合です */
            ECharType = 207,
            /** パラメタにNGワードが含まれています */
            ENgWord = 208,
            /** 日付変更の処理と競合しました */
            EDayCrossing = 301,
            /** 日次処理中のためリクエストに対しメンテナンス中と応答しています */
            EDailyProcessing = 302,
            /** 日次処理中のためリクエストに対しメンテナンス中と応答しています */
            EDailyProcessingTeamCost = 303,
            /** 留学選抜中のプレイヤーです */
            EStudyAbroadPlayer = 1001,
            /// <summary>
            /// Has no description; 1002 places it in the 1001 to 1003 block, before the login codes
            /// at 1101.
            /// </summary>
            EMatchDataRead = 1002,
            /** 有効なつくろう玉が存在しないため実行不可 */
            ETsukuroTamaExpriation = 1003,
            /** サービスは一時的な過負荷状態にあります */
            ELoginServiceUnavailable = 1101,
            /** 要求された処理を続行するには、ユーザ認証を行う必要があります */
            ELoginAuthenticationFailed = 1111,
            /** 要求された処理を続行するには、ユーザの再認証を行う必要があります */
            ELoginTokenExpired = 1112,
            /** ユーザがアクセスを試みたクライアント IP アドレスが、ユーザトークンのクライアント IP アドレスと一致しません */
            ELoginIpAddressMismatch = 1113,
            /// <summary>
            /// Opens the login account codes 1121 to 1125; of these, 1122 to 1125 also carry the
            /// Login_ aliases further down.
            /// </summary>
            ELoginUserNotFound = 1121,
            /** ログインIDは使用できません */
            ELoginUserAlreadyExists = 1122,
            /** サービスへのアクセスが中止されています */
            ELoginUserBlocked = 1123,
            /// <summary>
            /// 1124; Login_BanUpdate below is the same value.
            /// </summary>
            ELoginUserDisabled = 1124,
            /** 登録が済んでいません */
            ELoginServiceNotRegistered = 1125,
            /** パスワードが間違っています */
            ELoginIncorrectCodeOrPassword = 1191,
            /** 他の端末からログイン済みです */
            ELoginAlreadyAsigned = 1192,
            /** 資金が足りません */
            EBuildCostLack = 1201,
            /** パワーメーターが足りません */
            EBuildMpLack = 1202,
            /** 整地が済んでいません */
            EBuildObstacle = 1203,
            /** レベルアップの条件が足りません */
            EBuildLevelupCondition = 1204,
            /** 既に開拓済みのマスに拡張はできません */
            EMapExtension = 1205,
            /** 回数が足りません */
            EBuildTaskLack = 1206,
            /** 配置上限に達しました */
            EBuildCountMax = 1207,
            /** 交差点でない場所に道を設置することはできません */
            ERoadConnect = 1208,
            /** 球場の上に道を設置することはできません */
            ERoadStadium = 1209,
            /** 支払い方が不正です */
            EPaymentType = 1210,
            /** 表示と支払額が異なります */
            EBuildMismatchCost = 1211,
            /** 配置できる建物上限数を超えました */
            EBuildFrameNum = 1212,
            /** コインが足りません */
            EBuildYcLack = 1213,
            /** 上限を超えて配置できません */
            EHometownBulk = 1220,
            /** スターが足りません */
            EBuildStarLack = 1221,
            /** チーム名文字数下限エラー */
            ETeamNameLlimit = 1301,
            /** チーム名文字数上限エラー */
            ETeamNameUlimit = 1302,
            /** チーム名NGワード */
            ETeamNameNgWord = 1303,
            /** チーム名が重複しています */
            ETeamNameDuplicate = 1304,
            /** オーナー名文字数下限エラー */
            EOwnerNameLlimit = 1305,
            /** オーナー名文字数上限エラー */
            EOwnerNameUlimit = 1306,
            /** オーナー名NGワード */
            EOwnerNameNgWord = 1307,
            /** オーナー名が重複しています */
            EOwnerNameDuplicate = 1308,
            /** オーダー作成に必要な費用が不足しています */
            ETeamOrderCost = 1401,
            /** レジェンド選手をオーダーに登録できません */
            ETeamOrderLegend = 1402,
            /** オリジナル選手をオーダーにできません */
            ETeamOrderOriginal = 1403,
            /** レア選手をオーダーに登録できません */
            ETeamOrderRare = 1404,
            /** 交換選手をオーダーに登録できません */
            ETeamOrderExchange = 1405,
            /** 不明な選手が含まれています */
            ETeamUnknownPlayer = 1406,
            /** ポジション名が不正です */
            ETeamOrderPosition = 1407,
            /** オーダーセットNo.が不正です */
            ETeamMysetNo = 1408,
            /** 不正なコストアップ指定です */
            ETeamCostupMismatch = 1409,
            /** コストアップ期限が切れています */
            ETeamCostupLimDay = 1410,
            /** エキサイトマッチ参加資格を満たしていません */
            ETeamExciteMatchOrderCond = 1411,
            /** オーダーに空きがあります */
            ETeamOrderEmptyPosition = 1412,
            /** 監督が重複しています */
            ETeamManagerDuplication = 1413,
            /// <summary>
            /// Starts the scout block 1501 to 1511; 1507 and 1508 have no member, so those numbers
            /// fail Enum.IsDefined and print as digits.
            /// </summary>
            EScoutPointLack = 1501,
            EScoutPlayCount = 1502,
            EScoutPlayPoint = 1503,
            EScoutPlayCountOver = 1504,
            EScoutPlayTimeOver = 1505,
            EScoutPlayLevel = 1506,
            /// <summary>
            /// 1509, the first value after the gap.
            /// </summary>
            EScoutDiscountTimeOver = 1509,
            /** 高額ガチャを１００回実行する必要があります */
            EScoutHighCostNoPlayer = 1510,
            /// <summary>
            /// 1511, the last scout code; the pennant block starts at 1601.
            /// </summary>
            EScoutHighAndLowTimeOver = 1511,
            /** 試合が存在しません */
            EPennantUnknownGame = 1601,
            /** 試合の戦績が不正です */
            EPennantGameResult = 1602,
            /** まだ確認をできる試合があります */
            EPennantUnconfirmedGame = 1603,
            /** 試合が見つかりません */
            EPennantNotFoundGame = 1604,
            /** 選ぶことができない試合です */
            EPennantCannotPlay = 1605,
            /** 実施代が足りない */
            EAbroadPointLack = 1701,
            /** 留学させられる最大人数に達しました */
            EAbroadOverPlayer = 1702,
            /** 最大留学期間に到達しました */
            EAbroadOverDay = 1703,
            /** 選手権終了後にシーズン終了してしまう選手が存在します */
            EAbroadRemainingContract = 1704,
            /** 同時留学できない人数です */
            EAbroadOverCount = 1705,
            /** 帰国日が重複しています */
            EAbroadOverlapFrame = 1706,
            /** 同時留学不可の選手が選択されています */
            EAbroadOverlapPlayer = 1707,
            /** 即時帰国の留学予定を登録しようとしました */
            EAbroadImmediateWrongPlayer = 1708,
            /** 所持契約金が足りません */
            ESkillPossession = 1801,
            /** 素質数の上限に達しました */
            ESkillLimitOver = 1802,
            /** 対象の選手に付加できない素質です */
            ESkillPlayerType = 1803,
            /** 素質追加に必要な素材が足りません */
            ESkillMaterialLack = 1804,
            /** 素質の追加買取が可能な時間を過ぎています */
            ESkillTimeOver = 1805,
            /** 開放条件が足りません */
            ESkillOpenCond = 1806,
            /** 開放費用が足りません */
            ESkillOpenCost = 1807,
            /** 素質スロットは開放済みです */
            ESkillAlreadyOpen = 1808,
            /** 素材所持数が上限を超えます */
            ESkillMaterialMaxOver = 1809,
            /// <summary>
            /// 1901, first of the two sponsor codes.
            /// </summary>
            ESponsorFramOver = 1901,
            /** 選手からの広告設置の枠がずれています。 */
            ESponsorChanged = 1902,
            /** 練習場の指定ができていません */
            EPracticeFieldNone = 2001,
            /** 練習場は指定済みです */
            EPracticeAlreadySet = 2002,
            /// <summary>
            /// 2003, between the practice field codes 2001 and 2002 and the keyword codes 2004 and
            /// 2005.
            /// </summary>
            EPracticeKeywordCount = 2003,
            /** キーワードはすでに使用しています */
            EPracticeKeywordUse = 2004,
            /** 使用するキーワードが登録されていません */
            EPracticeKeywordNone = 2005,
            /** オリジナル入団における苗字が不正 */
            EOriginalPlayerLastnameError = 2101,
            /** オリジナル入団における名前が不正 */
            EOriginalPlayerFirstnameError = 2102,
            /** オリジナル入団における苗字のフリガナが不正 */
            EOriginalPlayerLastnameKanaError = 2103,
            /** オリジナル入団における名前のフリガナが不正 */
            EOriginalPlayerFirstnameKanaError = 2104,
            /** オリジナル入団における登録名が不正 */
            EOriginalPlayerBacknameError = 2105,
            /// <summary>
            /// 2111, alone between the name codes 2101 to 2105 and the training codes 2131 and
            /// 2132.
            /// </summary>
            EOriginalPlayerCadetRemoved = 2111,
            /** トレーニング回数回復指定数が残り回数を上回っている */
            EOriginalPlayerTrainingRecoverLimit = 2131,
            /** スタミナが最大の状態で回復トレーニング */
            EOriginalPlayerTrainingStaminaIsAlreadyFull = 2132,
            /// <summary>
            /// 2161; Player_Already_Scratched below is the same value.
            /// </summary>
            EOriginalPlayerDebutCostIsAlreadyFixed = 2161,
            /** FA契約期間が終了している */
            EOriginalPlayerFaContractExpired = 2191,
            /** エキサイトオーダーが未完成 */
            EExciteMatchOrderIncomplete = 2201,
            /** オーダー条件を満たしていない */
            EExciteMatchOrderCondition = 2203,
            /** 球団pが足りない */
            EBattlePointLack = 2204,
            /** 対戦ライバルのオーダーが変更された */
            EExciteMatchOpponentOrderChange = 2205,
            /** 自チームのオーダー条件が変更された */
            EExciteMatchOrderConditionChange = 2206,
            /** 終了している */
            EExciteMatchEventEnd = 2207,
            /** エキサイトマッチ・イベントが開催されていない */
            EExciteMatchEventClose = 2208,
            /** 対戦記録を受信した時点で自身が参戦記録を未送信 */
            EExciteMatchEventMismatch = 2209,
            /** 保有野球魂(通常ガチャ)が足りない */
            ESupportCenterBaseballSoulLack = 2301,
            /** 残り契約期間が1以下でガチャを引けない */
            ESupportCenterContractPeriodError = 2302,
            /** レアリティがSS以上なので、支援センターは引けない */
            ESupportCenterRarityAlreadyMax = 2303,
            /** 転生適用が不可能な条件のため、支援センターは引けない */
            ESupportCenterExempt = 2304,
            /// <summary>
            /// 2305, inside the support center run 2301 to 2308, which has no gaps.
            /// </summary>
            ESupportCenterNotSsRarity = 2305,
            /** 転生の条件が満たされていないため、支援センターは引けない */
            ESupportCenterExecRebirthVal = 2306,
            /** 保有野球魂(野球魂ガチャ)が足りない */
            ESupportCenterSpBaseballSoulLack = 2307,
            /** 転生上限数に達していたため、支援センターは引けない */
            ESupportCenterRebirthAlreadyMax = 2308,
            /// <summary>
            /// 2401 and 2402 open the baseball team block, which runs to 2414 without gaps.
            /// </summary>
            EBaseballTeamUnknownPlayer = 2401,
            EBaseballTeamNonePlayer = 2402,
            /** 野球チームの対象野球チームIDが存在しない */
            EBaseballTeamUnknownTeam = 2403,
            /** 野球チームのチームロゴパターン番号が不正 */
            EBaseballTeamUnknownTeamLogo = 2404,
            /** 応援球団が不正 */
            EBaseballTeamUnknownFanTeam = 2405,
            /** ホームタウンが不正 */
            EBaseballTeamUnknownHome = 2406,
            /** ユニフォーム番号が不正 */
            EBaseballTeamUnknownUniform = 2407,
            /** コメント文字数が上限を上回っている */
            EBaseballTeamCommentLimit = 2408,
            /** ユニフォーム名称文字数が上限を上回っている */
            EBaseballTeamUniformNameLimit = 2409,
            /** オーナー名がNGワード */
            EBaseballTeamNgwordOwnerName = 2410,
            /** 野球チーム名がNGワード */
            EBaseballTeamNgwordTeamName = 2411,
            /** ユニフォーム名称がNGワード */
            EBaseballTeamNgwordUniformName = 2412,
            /** オーナー名文字数上限 */
            EBaseballTeamLimitOwnerName = 2413,
            /** 野球チーム名文字数上限 */
            EBaseballTeamLimitTeamName = 2414,
            /** 課金エラー（状態不正 */
            EShopSc = 2501,
            /** 販売上限数を越えています。 */
            EShopLimitCountOver = 2502,
            /** 販売数を越えています。 */
            EShopCountOver = 2503,
            /** 販売時間を越えています */
            EShopTimeOver = 2504,
            /// <summary>
            /// 2505 and 2506, like EShopBadBirthday at 2508, sit in the shop block 2501 to 2519,
            /// which has no gaps.
            /// </summary>
            EShopAgeOverSc = 2505,
            EShopAgeNoSet = 2506,
            /** itemidエラー */
            EShopItemId = 2507,
            EShopBadBirthday = 2508,
            /** 残りプラチナチケット購入可能日数の制限を超えています */
            EShopPlatinumDaysLimitOver = 2509,
            /** SCMのチェックにひっかかった */
            EShopScmError = 2510,
            /** プラチナチケットの購入体数が足りません */
            EShopFewItemPlatinumTicket = 2511,
            /** 例外が発生しました */
            EShopException = 2512,
            /** Platformエラー */
            EShopPlatform = 2513,
            /** プラチナ永久会員の項目を誤ったプラットフォームで取得しようとしている */
            EShopBadPlatinumCommodityId = 2514,
            /** 指定されたガチャの情報が取得できない */
            EShopGachaNoInfo = 2515,
            /** 1: 定期メンテナンス, 2: 緊急補正処理 */
            EShopMaintenance = 2516,
            /** オーナーレベル制限エラー(不適切なリワードがあった場合) */
            EShopOwnerLevel = 2517,
            /** リーグランク制限エラー(不適切なリワードがあった場合) */
            EShopLeagueRank = 2518,
            /** 経過日数制限エラー(不適切なリワードがあった場合) */
            EShopElapsedDays = 2519,
            /** ファン倶楽部キャンセルリクエストに差異あり */
            EFanClubCancelError = 2601,
            /** この特典は既に使用済みです */
            EFanClubExecuteError = 2602,
            /** 試合結果が存在しない */
            EFanClubMatchError = 2603,
            /** 常時特典個数が上限値に達している */
            EFanClubMaxOverError = 2604,
            /** ファンフェスタ特典取得エラー */
            EFanClubNotFanFestaError = 2605,
            /** 挑戦できる回数を超えています */
            ETournamentEntryCountOver = 2701,
            /** 挑戦できる期間が終了しています */
            ETournamentEntryTimeOver = 2702,
            /// <summary>
            /// 2703, inside the tournament block 2701 to 2710, which has no gaps.
            /// </summary>
            ETournamentEntryOrderCondition = 2703,
            /** 既に挑戦済みなので、挑戦できません */
            ETournamentEntryDuplicate = 2704,
            /** 試合の終了を確認できていない */
            ETournamentUnconfirmedGameMy = 2705,
            /** 挑戦権ドリームトーナメントイベント対象の終了を確認できていない */
            ETournamentUnconfirmedGameRep = 2706,
            /** 挑戦できる時間を過ぎています。 */
            ETournamentTimeOver = 2707,
            /** 挑戦券が足りないので、挑戦できません */
            ETournamentEntryTicketNotEnough = 2708,
            /** 挑戦券使用回数が不正です */
            ETournamentEntryTicketError = 2709,
            /** トーナメントイベント挑戦資格権利を満たしていません */
            ETournamentConditionUnmatch = 2710,
            /** チュートリアルに既に達成済みです */
            ETutorialAlreadyCompleted = 2801,
            /** 申請中・フォロー状態 */
            EFriendFollow = 2901,
            /** フォロー可能数を満たしている、またはリクエストを送信済みの状態 */
            EFriendFollowOver = 2902,
            /** フォロワー上限 */
            EFriendFollowerOver = 2903,
            /** 名乗っているチームが存在しなかった */
            EFriendTeamNotFound = 2904,
            /** webcode有効期限切れ */
            EWebcodeExpired = 3001,
            /** 既に登録済 */
            EWebcodeAlreadyRegist = 3002,
            /** 他ユーザー使用済(出費が発生した分) */
            EWebcodeOtherUser = 3003,
            /** 不正 || レコード不整合 */
            EWebcodeFraud = 3004,
            /** 登録エラー(無効値) */
            EWebcodeInvalid = 3005,
            /** 引継認証済 */
            EWebcodeAlreadyAccept = 3006,
            /** プラットフォーム異常 */
            EWebcodePlatform = 3007,
            /** 使用済 */
            EWebcodeAlreadyUsed = 3008,
            /** WEBコードが違うので引き継げない */
            EWebcodeDifferentAccept = 3009,
            /** 交換チケットなくてドリームコインと交換できない */
            EWebcodeExchangeYc = 3010,
            /** 引き継ぎ完了後に引き継ぎを行おうとしていたユーザ */
            EWebcodeTakeoverComp = 3011,
            /** WEBコード未取得エラー */
            EWebcodeTakeoverNone = 3012,
            /** 交換対象チームとドリームコインが一致しなかった */
            EWebcodeExchangeYcMismatch = 3013,
            /** 期間契約推奨選手が相手チームに存在する */
            EContractFreeInFreePlayers = 3101,
            /** つくろうチーム選手が相手チームに存在する */
            EContractFreeInTsukurouPlayer = 3102,
            /** 監督が相手チームに存在する */
            EContractFreeInRegistManager = 3103,
            /** 応援選手が相手チームに存在する */
            EContractFreeInEncouragedPlayers = 3104,
            /** Gvgオーダー組込み選手が相手チームに存在する */
            EContractFreeInGvg = 3105,
            /// <summary>
            /// 3201, the only code in its block; PRESENT_BOX_ALREADY_RECEIVED below is the same
            /// value.
            /// </summary>
            EPresentBoxItemLost = 3201,
            /** イベント終了のため、キャンプに参加できない */
            EBootcampEventEnd = 3301,
            /** キャンプ・イベント開催日以外のためキャンプに参加できない */
            EBootcampEventClose = 3302,
            /** 既に指定・変更済みのため、選択できない */
            EBootcampTrainerIsAlready = 3303,
            /** 経験値が不足 */
            EBootcampLackExpError = 3304,
            /** 既に引退済み */
            EBootcampPlayerAlreadyRetire = 3305,
            /** 対象アイテムの所持数が上限値に達している（獲得不可） */
            EBootcampReceivedTicket = 3306,
            /** ドリームスカウト終了のため、参加できない */
            EDreamScoutEventEnd = 3401,
            /** ドリームスカウト開催日以外のため参加できない */
            EDreamScoutEventClose = 3402,
            /// <summary>
            /// 3403 has no alias, while 3401 and 3402 have several further down.
            /// </summary>
            EDreamScoutEventUseApCondition = 3403,
            /** 不正値または計算エラーによるカテゴリ不正 */
            EItemscreenInvalidCategory = 3501,
            /** 不正値または計算エラーによるページ不正 */
            EItemscreenInvalidPage = 3502,
            /** 指定カテゴリにアイテムが無い */
            EItemscreenCategoryUnsetItem = 3503,
            /** 対象なし */
            EGuildSearchNoRecord = 4001,
            /** メンバー数が定員 */
            EGuildMemberNumIsLimit = 4002,
            /// <summary>
            /// 4003; GUILD_ALREADY_JOINED and AlreadyJoinedGuild below equal it.
            /// </summary>
            EGuildJoinedGuild = 4003,
            /** 参加制限中 */
            EGuildJoinRestriction = 4004,
            /** 参加制限中（永久制限）（永久制限未設定時はJOIN_RESTRICTION） */
            EGuildJoinRestrictionEternity = 4005,
            /** 同名のギルドが存在する */
            EGuildSameNameGuildIsExist = 4006,
            /** 招待が存在しない */
            EGuildInviteIsNotExist = 4007,
            /** ギルド参加リクエストが拒否されている */
            EGuildJoinRequestIsDenied = 4008,
            /** ギルド参加リクエストが受諾されている */
            EGuildJoinRequestIsApproved = 4009,
            /** 招待のオーナーが、ギルドに参加している */
            EGuildInviteOwnerIsJoinedGuild = 4010,
            /** ギルド参加リクエストのオーナーが、ギルドに参加している */
            EGuildJoinRequestOwnerIsJoinedGuild = 4011,
            /** オーナーが脱退済み */
            EGuildOwnerIsAlreadySecession = 4012,
            /** 招待が受諾されている */
            EGuildInviteIsApproved = 4013,
            /** ギルド参加リクエストが取り消されている */
            EGuildJoinRequestIsCanceled = 4014,
            /** ギルドに参加していない */
            EGuildNotJoinedGuild = 4015,
            /** 解散済み */
            EGuildDissolution = 4016,
            /** NGワードを含んでいる */
            EGuildNgWord = 4017,
            /** プロフィールにNGワードを含んでいる */
            EGuildProfileNgWord = 4018,
            /// <summary>
            /// 4019, one below EGuildGvgEventIsBeingHeldNotKick.
            /// </summary>
            EGuildGvgEventIsBeingHeld = 4019,
            /** 開催中(キック不可)（ギルド間交流戦） */
            EGuildGvgEventIsBeingHeldNotKick = 4020,
            /** ギルドが存在しない */
            EGuildNotFoundGuild = 4021,
            /** 休眠（ギルド間交流戦） */
            EGuildMemberIsSleep = 4022,
            /** チャットにNGワードを含んでいる */
            EGuildChatNgWord = 4081,
            /// <summary>
            /// 4101 and 4102 open the GVG block, which ends at 4110, the highest described value;
            /// every later member either aliases an earlier one or takes a new value from 4117 up.
            /// </summary>
            EGvgEventEnd = 4101,
            EGvgEventClose = 4102,
            /** 試合対象チーム無し */
            EGvgTargetTeamNone = 4103,
            /** オーダー総コスト超過 */
            EGvgCostOver = 4104,
            /** オーダー未完成 */
            EGvgOrderIncomplete = 4105,
            /** 試合対象ギルド無し */
            EGvgTargetGuildNone = 4106,
            /** ギルド間交流戦中 */
            EGvgInTheMatch = 4107,
            /** ギルド間交流戦レンタル選手不正 */
            EGvgOrderRentalPlayerError = 4108,
            /** ギルド間交流戦ブースト使用回数エラー */
            EGvgBoostLimitOver = 4109,
            /** ギルド間交流戦対戦ギルド不戦勝中エラー */
            EGvgMatchTruce = 4110,
            /// <summary>
            /// Aliases add names but no numbers, so a switch over StatusCode cannot list OK and EOk
            /// as separate cases.
            /// </summary>
            OK = EOk,
            Success = EOk,
            /// <summary>
            /// Alias of EDreamScoutEventClose, 3402. EVENT_3402_RANKING_SEASON_ALREADY_OVER,
            /// EVENT_END, DREAM_SCOUT_EVENT_END and Ignore are also aliases of it, so all six names
            /// compare equal.
            /// </summary>
            NOT_EXIST_EVENT = EDreamScoutEventClose,
            /// <summary>
            /// Alias of EVmLack, 111; PointOrEpisodeInsufficiency_111 is a third name for it.
            /// </summary>
            USE_MONEY_POINT_SHORT = EVmLack,
            SUCCEED = EOk,
            EVENT_3402_RANKING_SEASON_ALREADY_OVER = EDreamScoutEventClose,
            /// <summary>
            /// Alias of Success, itself an alias of EOk, so the chain resolves to 0.
            /// </summary>
            SUCCESS = Success,
            EVENT_END = EDreamScoutEventClose,
            /// <summary>
            /// Takes 3401 from EDreamScoutEventEnd, while DREAM_SCOUT_EVENT_END on the next line
            /// takes 3402 from EDreamScoutEventClose, so the two are not equal.
            /// </summary>
            DREAM_SCOUT_TERM_IS_NOT_IN = EDreamScoutEventEnd,
            DREAM_SCOUT_EVENT_END = EDreamScoutEventClose,
            /// <summary>
            /// Alias of EFriendFollowOver, 2902.
            /// </summary>
            FollowSetLimitOver = EFriendFollowOver,
            /// <summary>
            /// 4117, the lowest new value after the GVG block; none of the new values up to 4186
            /// repeats an earlier code.
            /// </summary>
            FollowSetSelfError = 4117,
            NoError = EOk,
            EventStatusInvalid = 4118,
            /// <summary>
            /// 4119, a named code, unlike an unlisted number, which casts without error but has no
            /// name.
            /// </summary>
            Unknown = 4119,
            /// <summary>
            /// Alias of ELoginAlreadyAsigned, 1192.
            /// </summary>
            Login_Already_In_Use = ELoginAlreadyAsigned,
            /// <summary>
            /// 4121; 4120 has no member.
            /// </summary>
            Common_Close = 4121,
            Login_Not_Regist = ELoginServiceNotRegistered,
            Login_Already_Regist = ELoginUserAlreadyExists,
            Login_BAN = ELoginUserBlocked,
            /// <summary>
            /// Alias of ENg, 1.
            /// </summary>
            Login_Fatal_Error = ENg,
            Login_BanUpdate = ELoginUserDisabled,
            /// <summary>
            /// 4127, followed by DorbetorCode_Ban at 4128.
            /// </summary>
            Service_Fail = 4127,
            DorbetorCode_Ban = 4128,
            NO_ERROR = NoError,
            Ok = OK,
            /// <summary>
            /// Alias of EGuildJoinRestriction, 4004. GuildSubscriptionLimitPerDay,
            /// GUILD_JOIN_REQUEST_CLOSED and E_GUILD_JOIN_RESTRICTION are also aliases of it, so
            /// all five names compare equal.
            /// </summary>
            GUILD_PROHIBIT = EGuildJoinRestriction,
            GUILD_ALREADY_JOINED = EGuildJoinedGuild,
            NOT_JOINED_GUILD = EGuildNotJoinedGuild,
            /// <summary>
            /// 4132, the only new value among the guild aliases from GUILD_PROHIBIT to
            /// GUILD_NOT_EXIST.
            /// </summary>
            GUILD_BREAKUP_MEMBER_OVER_ERROR = 4132,
            GUILD_SECESSION_ERROR_FOR_NOT_JOIN = EGuildNotJoinedGuild,
            GuildSubscriptionLimitPerDay = EGuildJoinRestriction,
            AlreadyJoinedGuild = EGuildJoinedGuild,
            GuildMemberAlreadyFull = EGuildMemberNumIsLimit,
            GUILD_JOIN_REQUEST_CLOSED = EGuildJoinRestriction,
            GUILD_DISSOLVED = EGuildDissolution,
            GUILD_NOT_EXIST = EGuildNotFoundGuild,
            GuildJoinRequestAlreadySent = 4140,
            E_GUILD_JOIN_RESTRICTION = EGuildJoinRestriction,
            /// <summary>
            /// 4141, a new value, so unlike E_GUILD_JOIN_RESTRICTION it is not 4004.
            /// </summary>
            E_GUILD_JOIN_RESTRICTION_OK = 4141,
            PRESENT_BOX_ALREADY_RECEIVED = EPresentBoxItemLost,
            NORMAL = EOk,
            /// <summary>
            /// Alias of EDayCrossing, 301; it and the next two names take 301, 302 and 303 in
            /// order.
            /// </summary>
            SC_PLAYER_NOT_FOUND = EDayCrossing,
            SC_CLARIFY_DOESNT_BELONG_TEAM = EDailyProcessing,
            SC_THE_TEAM_OF_IS_NOT_TAKE_THE_RIGHT_ACTION = EDailyProcessingTeamCost,
            SC_OK = EOk,
            /// <summary>
            /// 4148 and 4149 are new values, outside the tournament block 2701 to 2710.
            /// </summary>
            OUT_OF_PERIOD_TOURNAMENT = 4148,
            TOURNAMENT_ENTRY_NOT_EXIST = 4149,
            /// <summary>
            /// Alias of EMaintenance, 2; it is a StatusCode, not a DialogType member.
            /// </summary>
            DialogMaintenance = EMaintenance,
            /// <summary>
            /// 4151 to 4156 run without gaps.
            /// </summary>
            AlreadyEnable = 4151,
            AbroadNotSameTeam = 4152,
            AbroadNotList = 4153,
            AbroadNotSamePlace = 4154,
            Critical = 4155,
            BP_AMOUNT_ERROR = 4156,
            /// <summary>
            /// Alias of ETournamentEntryTicketNotEnough, 2708; the next three names are the new
            /// values 4158 to 4160.
            /// </summary>
            TICKET_NOT_ENOUGH = ETournamentEntryTicketNotEnough,
            TOURNAMENT_END = 4158,
            TOURNAMENT_TEAM_OVER = 4159,
            TOURNAMENT_ENTRY_OVER = 4160,
            /// <summary>
            /// Alias of EBaseballTeamLimitOwnerName, whose value is 2413; E2414 likewise equals
            /// 2414.
            /// </summary>
            E2413 = EBaseballTeamLimitOwnerName,
            E2414 = EBaseballTeamLimitTeamName,
            /// <summary>
            /// Another name for 3402, so a test for Ignore matches EDreamScoutEventClose and each
            /// of its aliases.
            /// </summary>
            Ignore = EDreamScoutEventClose,
            PointOrEpisodeInsufficiency_111 = EVmLack,
            NoBuildBulkTarget_1220 = EHometownBulk,
            /// <summary>
            /// Alias of EBootcampEventEnd, 3301; the next name aliases 3302.
            /// </summary>
            BreakAwayVisitTownTimeOut_3301 = EBootcampEventEnd,
            BreakAwaySomethingMode_3302 = EBootcampEventClose,
            /// <summary>
            /// Alias of EDreamScoutEventEnd, 3401.
            /// </summary>
            Sugorokuventory = EDreamScoutEventEnd,
            Player_Already_Scratched = EOriginalPlayerDebutCostIsAlreadyFixed,
            GUILD_NOT_FOUND = EGuildNotFoundGuild,
            /// <summary>
            /// 4169 and 4170 are new values.
            /// </summary>
            Error_Guild_GvgInfo_NotExist = 4169,
            Error_Guild_GvgInfo_OutPeriod = 4170,
            /// <summary>
            /// Four names map to two values: both OwnerName names equal 2413 and both TeamName
            /// names equal 2414, the same values as E2413 and E2414.
            /// </summary>
            OwnerInformation_isNoOwnerName = EBaseballTeamLimitOwnerName,
            OwnerInformation_isNoTeamName = EBaseballTeamLimitTeamName,
            OwnerInformation_overOwnerName = EBaseballTeamLimitOwnerName,
            OwnerInformation_overTeamName = EBaseballTeamLimitTeamName,
            /// <summary>
            /// Alias of EBaseballTeamCommentLimit, 2408.
            /// </summary>
            OwnerInformation_overCommnet = EBaseballTeamCommentLimit,
            COMMUNITY_NO_SKILL_DATA = 4176,
            InsufficientYpError = 4177,
            /// <summary>
            /// Alias of ESkillMaterialLack, 1804.
            /// </summary>
            SynthesisLackParts = ESkillMaterialLack,
            SynthesisLackOwnerLevel = 4179,
            TournamentNotOpen = 4180,
            /// <summary>
            /// 4181 and 4182 follow TournamentNotOpen at 4180.
            /// </summary>
            TouramentGetErrorBest16RoundTournamentTree = 4181,
            TouramentGetErrorFinalRoundTournamentTree = 4182,
            /// <summary>
            /// Equals EOk; since default(StatusCode) is 0, an unset StatusCode reads as EOk and
            /// None alike.
            /// </summary>
            None = EOk,
            /// <summary>
            /// Alias of EBootcampPlayerAlreadyRetire, 3305.
            /// </summary>
            PLAYER_ALREADY_RETIRE = EBootcampPlayerAlreadyRetire,
            EVENT_CLOSE = EBootcampEventClose,
            /// <summary>
            /// 4186, the highest StatusCode value.
            /// </summary>
            ErrorTrainingCampPlayerIsNotExist = 4186
        }
    }
}
