/*
 * Gives the integer status codes a response can carry one enum type, and many members are aliases
 * of others: several names share one number, either as the same literal or by being set equal to
 * another member. A switch or comparison works on the number, so every alias of a value matches
 * the same case, and a C# switch cannot list two aliases of one value as separate cases.
 * Enum.ToString on a shared value may return any of its names, so logs cannot rely on which alias
 * appears.
 */
namespace Zentenix
{
	public enum ProtocolStatusCode
	{
		/// <summary>
		/// Members are not sorted by value. Names that share a prefix sit in the same hundred: the
		/// ErrorBuild names lie between 1201 and 1213, and the ErrorWebCode names between 3001 and
		/// 3012.
		/// </summary>
		E_BASEBALL_TEAM_NONE_PLAYER = 2402,
		E_BASEBALL_TEAM_UNKNOWN_FAN_TEAM = 2405,
		E_BASEBALL_TEAM_UNKNOWN_HOME = 2406,
		E_BASEBALL_TEAM_COMMENT_LIMIT = 2408,
		E_BASEBALL_TEAM_UNKNOWN_PLAYER = 2401,
		E_BASEBALL_TEAM_UNKNOWN_TEAM = 2403,
		E_BASEBALL_TEAM_UNKNOWN_TEAM_LOGO = 2404,
		E_BASEBALL_TEAM_UNIFORM_NAME_LIMIT = 2409,
		E_BASEBALL_TEAM_UNKNOWN_UNIFORM = 2407,
		ErrorFriendFollow = 2901,
		ErrorFriendFollowerOver = 2903,
		ErrorFriendFollowOver = 2902,
		ErrorFriendTeamNotFound = 2904,
		ErrorBaseballTeamNGWordOwnerName = 2410,
		ErrorBaseballTeamNGWordTeamName = 2411,
		ErrorBaseballTeamNGWordUniformName = 2412,
		ErrorBulkCheckMiniEvent = 1220,
		ErrorBuildCostLack = 1201,
		ErrorBuildCountMax = 1207,
		ErrorBuildFrameNum = 1212,
		ErrorBuildLevelupCondition = 1204,
		ErrorBuildMismatchCost = 1211,
		ErrorBuildMpLack = 1202,
		ErrorBuildObstacle = 1203,
		ErrorBuildTaskLack = 1206,
		ErrorBuildYCLack = 1213,
		ErrorConnectStaging = 8,
		ErrorDailyProcessing = 302,
		ErrorDayCrossing = 301,
		ErrorDiscountTimeEnd = 1509,
		ErrorExciteMatchOpponentOrder = 2205,
		ErrorExciteMatchOrder = 2201,
		ErrorExciteMatchOrderCondition = 2203,
		ErrorExciteMatchOrderConditionChanged = 2206,
		ErrorExciteMatchTicket = 2204,
		ErrorFanClubCancel = 2601,
		ErrorFanClubExecute = 2602,
		ErrorFanClubFanFes = 2605,
		ErrorFanClubLimitOver = 2604,
		ErrorFanClubNoMatch = 2603,
		ErrorHighCostNoPlayer = 1510,
		ErrorLogin = 1101,
		ErrorLoginAuthenticationFailed = 1111,
		ErrorLoginIncorrectCodeOrPassword = 1191,
		ErrorLoginIpAddressMismatch = 1113,
		ErrorLoginServiceNotRegistered = 1125,
		/// <summary>
		/// This has the same number as ErrorLogin, so (ProtocolStatusCode)1101 equals ErrorLogin,
		/// ErrorLoginServiceUnavailable, LOGIN_FAIL and LOGIN_GAME_CLOSED alike.
		/// </summary>
		ErrorLoginServiceUnavailable = 1101,
		ErrorLoginTokenExpired = 1112,
		ErrorLoginUserAlreadyExists = 1122,
		ErrorLoginUserBlocked = 1123,
		ErrorLoginUserDisabled = 1124,
		ErrorLoginUserNotFound = 1121,
		ErrorMaintenance = 2,
		ErrorMapExtension = 1205,
		/// <summary>
		/// NG is 1 and is the target of both PROTOCOL_STATUS_ERROR and LOGIN_FATAL_ERROR, so those
		/// two names are one value.
		/// </summary>
		NG = 1,
		ErrorOPCadetRemoved = 2104,
		ErrorOPDebutCostFixed = 2161,
		ErrorOPFAContractExpired = 2191,
		ErrorOPNGWordName = 2101,
		ErrorOPNGWordNameFurigana = 2102,
		ErrorOPNGWordUniformName = 2103,
		ErrorOPTrainingRecoverLimit = 2131,
		ErrorOPTrainingStaminaFull = 2132,
		ErrorOrderMatchCondition = 1411,
		ErrorOwnerNameDuplicate = 1308,
		ErrorOwnerNameLLimit = 1305,
		ErrorOwnerNameNgWord = 1307,
		ErrorOwnerNameULimit = 1306,
		ErrorPennantGameResult = 1602,
		ErrorPennantUnconfirmedGame = 1603,
		ErrorReqestError = 6,
		ErrorRoadCNnect = 1208,
		ErrorScoutPlaySpecialTime = 1507,
		ErrorSessionNg = 3,
		ErrorSessionTimeout = 4,
		ErrorShopAgeNoSet = 2506,
		ErrorShopAgeOver = 2505,
		ErrorShopCountOver = 2503,
		ErrorShopItemId = 2507,
		ErrorShopLimitCountOver = 2502,
		ErrorShopSC = 2501,
		ErrorShopTimeOver = 2504,
		ErrorSkillLimitOver = 1802,
		ErrorSkillMaterialLack = 1804,
		ErrorSkillPlayerType = 1803,
		ErrorSkillPossession = 1801,
		ErrorSupportHigherRarity = 2303,
		ErrorSupportNotCovered = 2304,
		ErrorSupportRemainingLack = 2302,
		ErrorSupportSoulLack = 2301,
		ErrorSupportSSPlayerLack = 2305,
		ErrorTeamNameDuplicate = 1304,
		ErrorTeamNameLLimit = 1301,
		ErrorTeamNameNgWord = 1303,
		ErrorTeamNameULimit = 1302,
		ErrorUnFinishedBuild = 1215,
		ErrorUnknownGameResult = 1601,
		ErrorUserId = 101,
		ErrorVersionInvalid = 5,
		ErrorVmLack = 111,
		ErrorWebCodeAlreadyAccept = 3006,
		ErrorWebCodeAlreadyRegist = 3002,
		ErrorWebCodeAlreadyUsed = 3008,
		ErrorWebCodeDifferentAccept = 3009,
		ErrorWebCodeExchangeYc = 3010,
		ErrorWebCodeExpired = 3001,
		ErrorWebCodeFraud = 3004,
		ErrorWebCodeInvalid = 3005,
		ErrorWebCodeOtherUser = 3003,
		ErrorWebCodePlatform = 3007,
		ErrorWebCodeTakeoverComp = 3011,
		ErrorWebCodeTakeoverNone = 3012,
		/// <summary>
		/// Names the login, title and takeover code uses, joined to the codes above by meaning
		/// (Define.ErrorCode.StatusCode gives the meaning of each number).
		/// </summary>
		NONE = OK,
		PROTOCOL_STATUS_SUCCESS = OK,
		PROTOCOL_STATUS_ERROR = NG,
		PROTOCOL_STATUS_MAINTENANCE = ErrorMaintenance,
		PROTOCOL_STATUS_INVALID_SESSION = ErrorSessionNg,
		PROTOCOL_STATUS_INVALID_DEBUG = ErrorConnectStaging,
		PROTOCOL_STATUS_INVALID_VERSION = ErrorVersionInvalid,
		LOGIN_FAIL = ErrorLogin,
		LOGIN_FATAL_ERROR = NG,
		LOGIN_MAINTENANCE = ErrorMaintenance,
		LOGIN_GAME_CLOSED = ErrorLoginServiceUnavailable,
		LOGIN_INVALID_PARAMETER = ErrorLoginAuthenticationFailed,
		LOGIN_NOT_REGIST = ErrorLoginServiceNotRegistered,
		LOGIN_ALREADY_REGIST = ErrorLoginUserAlreadyExists,
		LOGIN_BAN = ErrorLoginUserBlocked,
		LOGIN_BANUPDATE = ErrorLoginUserDisabled,
		/// <summary>
		/// 1192: already logged in from another device (ErrorCode.StatusCode.ELoginAlreadyAsigned);
		/// for a takeover, the account is already taken over.
		/// </summary>
		LOGIN_ALREADY_IN_USE = 1192,
		/// <summary>
		/// This is an alias of LOGIN_ALREADY_IN_USE, so a takeover result of 1192 and the login
		/// case compare equal and cannot be told apart by value.
		/// </summary>
		TAKEOVER_RECEIVE_ALREADY = LOGIN_ALREADY_IN_USE,
		Maintenance = ErrorMaintenance,
		/// <summary>
		/// The four NotConnect names resolve to 3, 4, 6 and 8 in turn, so a check that covers all
		/// of them must test each of these values.
		/// </summary>
		NotConnect1 = ErrorSessionNg,
		NotConnect2 = ErrorSessionTimeout,
		NotConnect3 = ErrorReqestError,
		NotConnect4 = ErrorConnectStaging,
		NotSuspendingId = ErrorLoginUserBlocked,
		NotLinkingIdG = ErrorLoginUserNotFound,
		NotLinkingIdDorbetor = ErrorLoginServiceNotRegistered,
		NotPassword = ErrorLoginIncorrectCodeOrPassword,
		STATUS_OK = OK,
		/// <summary>
		/// Scout: 1506 the scout needs a higher level, 1503 not enough play points (AP)
		/// (Define.ErrorCode.StatusCode.EScoutPlayLevel / EScoutPlayPoint). Support center: YP (the
		/// points a support costs) not enough, the next free support code after 2301-2308.
		/// </summary>
		PlayScoutErrorNoLevel = 1506,
		PlayScoutGachaErrorNoAp = 1503,
		YPLACK = 2309,
		/// <summary>
		/// Another name for YPLACK, so both read as 2309.
		/// </summary>
		LACK_OF_POINT = YPLACK,
		/// <summary>
		/// Zero is declared last, yet the members above can still refer to it because C# resolves
		/// enum member references regardless of order. Since 0 is default(ProtocolStatusCode), a
		/// field that was never set reads as OK, NONE, STATUS_OK and PROTOCOL_STATUS_SUCCESS.
		/// </summary>
		OK = 0
	}
}
