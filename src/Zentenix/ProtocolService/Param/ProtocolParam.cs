/*
 * Declares plain serializable records for protocol data. Each class has only public fields and no
 * methods or constructors, so it only holds values. Records nest into one another to build larger
 * payloads: a league result holds per-opponent results, a town event holds its choice and effect
 * set, and a match team order holds lists of player orders. Flags and codes are plain int or long
 * numbers. Times are unix-time longs in some classes and strings in others. The few enums and
 * constants declared here are kept apart from the fields and give names to numeric codes.
 */
using System.Collections.Generic;

namespace Zentenix.ProtocolService.Param
{
    /// <summary>
    /// The units here are mixed. The end and appearance times are absolute unix times held as long,
    /// while trainerTotalAppearanceTime and trainerInterval are spans in minutes. Adding
    /// trainerInterval to trainerAppearanceTime therefore needs the minutes converted first: 30
    /// minutes becomes 1800 when the unix times count seconds.
    /// </summary>
    [System.Serializable] 
    public class CampEventInfo  
    {
        /// <summary>
        /// This is an int, not a bool, with 1 for appearing and 0 for not, so tests should compare
        /// against those numbers.
        /// </summary>
        public int     isTrainerApperance              ;// 出現中かどうか(1：出現中、0：出現していない)
        public long    trainingCampEndTime             ;// 強化合宿終了時間(unix time)
        public long    trainingCampDelayEndTime        ;// 延長料金徴収期間終了時間(unix time)
        public long    bonusEndTime                    ;// ボーナス加算期間終了時間(unix time)
        public long    trainerAppearanceTime           ;// 強化コーチ出現時間(unix time)
        public long    trainerTotalAppearanceTime      ;// 強化コーチに接触できる合計時間(分)
        public int     trainerNum                      ;// 強化コーチ出現人数
        public int     maxTrainerNum                   ;// 最大強化コーチ出現人数
        public int     trainerInterval                 ;// 強化コーチ出現する間隔(分)
        /// <summary>
        /// This is an int flag as well; DreamScoutSummary has a field of the same name and kind for
        /// its own event.
        /// </summary>
        public int     eventOverSoon                   ;// 強化合宿終了直前フラグ
    }

    /// <summary>
    /// Pairs one player ID with that player's ability values, so a collection of these maps players
    /// to their parameters.
    /// </summary>
    [System.Serializable] 
    public class ColorEffectedPlayerInfo  
    {
        /// <summary>
        /// The list is read by position: index 0 is 攻 and index 7 is 制, in the listed order. Eight
        /// entries cover every ability, and a shorter list leaves the later abilities absent.
        /// </summary>
        public List<int> playerParams                  ; // 能力値(攻,走,守,ミ,ス,投,打,制)
        public long      playerId                      ; // プレイヤーID
    }

    /// <summary>
    /// playerId here is documented as an original card ID, so it is not interchangeable with the
    /// playerId fields of classes that document theirs as player IDs.
    /// </summary>
    [System.Serializable] 
    public class ComGetPlayerInfo  
    {
        public long teamId                              ;// チームID
        public long playerId                            ;// プレイヤー原紙ID
    }

    /// <summary>
    /// A season number paired with the league rank reached in that season.
    /// </summary>
    [System.Serializable] 
    public class ComeBackLeagueInfo  
    {
        public int season               ; //シーズン
        public int leagueRank           ; //リーグ順位
    }

    /// <summary>
    /// type selects what value applies to. Only codes 1 and 3 are listed, so a switch over type
    /// needs a default branch for any other number.
    /// </summary>
    [System.Serializable] 
    public class CompatibilityEffect 
    {
        public int      type            ; // 効果種別(1:評判,3:経営方針)
        public int      value           ; // 効果値
    }

    /// <summary>
    /// value is a string even though type is numeric, so a numeric filter value arrives as text and
    /// must be parsed before it is applied.
    /// </summary>
    [System.Serializable] 
    public class Conditions 
    {
        public int      type            ; // 絞り込み条件種別
        public string   value           ; // 絞り込み条件値
    }

    /// <summary>
    /// There is one row per opponent, and win, lose and draw count only games against
    /// partnerTeamId. A team's overall record is the sum over its resultList: rows of 3-1-0 and
    /// 2-2-1 give 5 wins, 3 losses and 1 draw.
    /// </summary>
    [System.Serializable] 
    public class ConfResult 
    {
        public long	partnerTeamId     ;    // 対戦相手
        public int	win               ;    // 勝利数
        public int	lose              ;    // 敗北数
        public int	draw              ;    // 引分数
    }

    /// <summary>
    /// Combines a league's identity, one team's identity and that team's results. Both the
    /// leagueName text and leagueNameId are carried, so either can label the league.
    /// </summary>
    [System.Serializable] 
    public class ConfResultInfo 
    {
        public long	        leagueId               ;    // リーグID
        public string       leagueName             ;    // リーグ名
        public int	        leagueNameId           ;    // リーグ名ID
        public int	        leagueRankType         ;    // リーグ区別
        public long	        teamId                 ;    // チームID
        public string       teamName               ;    // チーム名
        public int	        teamLogo               ;    // エンブレムID
        public long         ownerId                ;    // オーナーID
        public List<int>    rankInfo               ;    // 順位情報
        /// <summary>
        /// Like every list field in these classes, this is null on a freshly constructed instance,
        /// so check for null before iterating.
        /// </summary>
        public List<ConfResult> resultList         ;    // 対戦結果リスト
    }

    /// <summary>
    /// Two separate references, one per role; either may be null until it is assigned.
    /// </summary>
    [System.Serializable] 
    public class DailyMvp 
    {
        public MvpPlayer fielder    ; // 野手MVP
        public MvpPlayer pitcher    ; // 投手MVP
    }

    /// <summary>
    /// One day's entry: win, lose and draw are that day's counts, and rank is the standing given
    /// with them.
    /// </summary>
    [System.Serializable] 
    public class DailyResult 
    {
        public int	day             ;   // 試合日付
        public int	win             ;   // 勝利数
        public int	lose            ;   // 敗北数
        public int	draw            ;   // 引分数
        public int	rank            ;   // 順位
    }

    /// <summary>
    /// A card ID, a rarity and an int parameter list read by position. No order for the list is
    /// fixed in this class.
    /// </summary>
    [System.Serializable] 
    public class DebugCapturePlayerInfo 
    {
        public int      cardId          ; // カードID
        public int      rarity          ; // レアリティ
        public List<int>param           ; // プレイヤー能力値リスト
    }

    /// <summary>
    /// Gathers one original player's identity, nested info and record objects, skills and training
    /// state into a single instance.
    /// </summary>
    [System.Serializable] 
    public class DebutedOriginalPlayerInfo 
    {
        public long		                  playerId          ; // プレイヤーID
        public OriginalPlayerInfo         playerInfo        ; // プレイヤー情報
        public OriginalPlayerRecord       record            ; // 戦績
        /// <summary>
        /// The activation window is held as two strings rather than unix-time longs, so it must be
        /// parsed before it is compared with the long times in CampEventInfo.
        /// </summary>
        public string		              activateStartAt   ; // 運用フローベースの起動開始日時
        public string		              activateEndAt     ; // 運用フローベースの起動終了日時
        public int		                  contractFlag      ; // 契約済みフラグ
        public int		                  popularity        ; // 人気度
        /// <summary>
        /// This is only the original slot count; the skills in extendSkillList are not counted in
        /// it.
        /// </summary>
        public int		                  skillSlot         ; // 元々のスキルスロット数
        public List<int>                  skillList         ; // 習得スキルIDリスト
        public List<SkillSlot>            extendSkillList   ; // 外部から足されるスキルリスト
        public int		                  mvpNum            ; // リーグMVP獲得回数
        public int		                  dailyMvpNum       ; // 日間MVP獲得回数
        public int		                  personalTitleNum  ; // 個人タイトル獲得回数
        public int		                  isFirstTeam       ; // 一軍登録フラグ(1:登録中)
        public List<StudyInfo>	          studyInfoList     ; // 育成情報リスト
        public int		                  studyEnableCount  ; // 育成可能な残り件数
        /// <summary>
        /// potentialId and potentialLv are meaningful only after 武者修行 has ended. Before that,
        /// reading them gives whatever the payload holds, which is 0 for an int left unset.
        /// </summary>
        public int		                  potentialId       ; // 潜在能力タグID.武者修行終了時のみ参照可
        public int		                  potentialLv       ; // 被る数.武者修行終了時のみ参照可
        public int		                  isLeader          ; // リーダーかどうか
        /// <summary>
        /// Nine positions are described, so a complete list has nine on/off entries.
        /// </summary>
        public List<int> 	              positions         ; // 守備可能位置情報_1から9でON/OFF情報
    }


    /// <summary>
    /// One fielder's defensive line for a game, keyed by name and card ID rather than by a player
    /// ID.
    /// </summary>
    [System.Serializable] 
    public class DefenseResult
    {
        public string	name            ;	// 野手名
        public int	playerCardId        ;	// カードマスタID
        public int	position            ;	// 守備位置
        /// <summary>
        /// The uniform number is a double, so 7 is held as 7.0 and needs a cast to int to show as a
        /// whole number.
        /// </summary>
        public double	no              ;	// 背番号
        public int	stabbing            ;	// 刺殺(アウト)
        public int	assist              ;	// 補殺(アシスト)
        public int	blunder             ;	// 失策(エラー)
        public int	doublePlay          ;	// 併殺(ダブルプレー)
        public int	stealhome           ;	// 残塁
        public int	prevention          ;	// 阻止
        /// <summary>
        /// Keeping the batting order beside position lets the rows be sorted into lineup order
        /// without another lookup.
        /// </summary>
        public int	battingOrder        ;	// 打順
    }
    /// <summary>
    /// Splits a point award into an integer base, one percentage, two multipliers and the total.
    /// specialEffectPer is a whole percent, so 20 means twenty percent, while a rate of 1.5 means
    /// one and a half times. Nothing here derives totalPoint from the other fields, so it is read
    /// as given.
    /// </summary>
    [System.Serializable] 
    public class DreamScoutGetPointInfo 
    {
        public int      basePoint               ;                // 基礎ポイント
        public int      specialEffectPer        ;                // 特殊効果(%指定)
        public double   useApBonusRate          ;                // ボーナスAP消費ポイント微増(倍率)
        public double   bonusTimeRate           ;                // 大盛り上がりタイム期間中上昇値(倍率)
        public int      totalPoint              ;                // 合計獲得ポイント
    }
    /// <summary>
    /// The next reward threshold: reaching requireWinNum wins is tied to every entry in rewards,
    /// which can hold several items.
    /// </summary>
    [System.Serializable] 
    public class DreamScoutNextAchievedReward 
    {
       public int                                requireWinNum           ;                // 報酬獲得条件の勝利数
       public List<RewardInfo>                   rewards                 ;                // 報酬
    }
    /// <summary>
    /// successNum out of successMax gives progress, so 4 of 12 events reached is one third.
    /// isRemainingReward is an int flag, not a bool.
    /// </summary>
    [System.Serializable] 
    public class DreamScoutNpbResult 
    {
        public int	    npbTeamId                   ;    // NPB球団ID
        public int	    successNum                  ;    // 到達イベント数
        public int	    successMax                  ;    // 全イベント数
        public int	    winNum                      ;    // 勝った球団数
        public int	    isRemainingReward           ;    // 全球団報酬達成フラグ
        public int	    nextRewardWinNum            ;    // 次の到達イベント勝利数
    }
    /// <summary>
    /// One option for starting a game: its cost, a point-rate multiplier, and an item given by
    /// getItemId with count getItemNum.
    /// </summary>
    [System.Serializable] 
    public class DreamScoutPlayGameCost 
    {
        public int      cost                ; // イベント開始コスト
        public double   getPointRate        ; // イベントポイント獲得率（倍率）
        public int      getWinBonus         ; // 獲得勝利数がカウントアップされるゲーム数
        public int      getComboBonus       ; // 獲得連勝数がカウントアップされるゲーム数
        public int	    getItemId           ; // アイテムID
        public int	    getItemNum          ; // 個数
        /// <summary>
        /// 0 means not opened and 1 means opened, so only an opened option carries the win-streak
        /// information.
        /// </summary>
        public int      lockStatus          ; // 連勝数を増やす情報を獲得する最低数か否か(0:非開放,1:開放)
    }
    /// <summary>
    /// Both ownerId and teamId are kept, so a row can point to either the owner or the owner's
    /// team.
    /// </summary>
    [System.Serializable] 
    public class DreamScoutRank 
    {
        /// <summary>
        /// Per its comment, 0 is a special value and not a place, so sorting by rank must not treat
        /// 0 as first.
        /// </summary>
        public int	rank    ; // ランク（10位以上は0）
        public string	name    ; // ユーザー名
        public long	ownerId   ; // オーナーID
        public long	teamId    ; // オーナーのチームID
        public int  point   ; // ポイント
    }
    /// <summary>
    /// nextRankPoint is the shortfall to nextRank, not that rank's total. The points at the next
    /// rank are totalPoint plus nextRankPoint: 800 plus 200 gives 1000.
    /// </summary>
    [System.Serializable] 
    public class DreamScoutRankingInfo 
    {
        public int                  rank                ; // 自分の順位
        /// <summary>
        /// This is a string, not a unix-time long like the times in DreamScoutSummary.
        /// </summary>
        public string	            lastUpdateAt        ; // 最終更新日時
        public int                  totalPoint          ; // 獲得ポイント
        public int                  nextRank            ; // 次ランクの順位
        public int                  nextRankPoint       ; // 次ランクまで必要なポイント
        public List<RewardInfo>     rewardList          ; // 達成報酬リスト
        public RewardInfo           rankReward          ; // 順位報酬
    }
    /// <summary>
    /// endTime and delayEndTime are unix times, so the extended-fee window runs from endTime to
    /// delayEndTime. apRecovaryRemainingTime is a span in seconds, not a point in time.
    /// </summary>
    [System.Serializable] 
    public class DreamScoutSummary 
    {
        public long	endTime                     ;    // イベント終了時刻(UnixTime)
        public long	delayEndTime                ;    // 延長料金徴収期間終了時刻(UnixTime)
        public long	bonusEndTime                ;    // ボーナス効果終了時刻
        /// <summary>
        /// ap may exceed maxAp, so 120 of 100 is a valid pair, and ap must not be clamped to maxAp
        /// before it is shown.
        /// </summary>
        public int	ap                          ;    // 所持AP(所持APが最大値を超える場合、超えた数値の表示を行う)
        public int	maxAp                       ;    // AP上限値
        public long	apRecovaryRemainingTime     ;    // AP回復残り秒数
        public int	eventOverSoon               ;    // イベント終了直前フラグ
    }
    /// <summary>
    /// prizeNum is the held count for item prizes, so rows sharing a prizeId must not be summed to
    /// get a granted total.
    /// </summary>
    [System.Serializable] 
    public class DreamScoutWinReward 
    {
        public int      winsNum             ;       // 勝利数
        public int      prizeType           ;       // 報酬種別
        public int      prizeId             ;       // 報酬ID
        public int      prizeNum            ;       // 報酬数(アイテムの場合は報酬IDに対する所持数)
        /// <summary>
        /// bestBargains is an int flag like the other yes/no fields here.
        /// </summary>
        public int	    bestBargains        ;       // おトク度MAX
    }
    /// <summary>
    /// A lighter form of the win reward: an AP amount plus an int flag for an item reward, tested
    /// against 0 rather than as a bool.
    /// </summary>
    [System.Serializable] 
    public class DreamScoutWinRewardSimple 
    {
        public int      winsNum             ;       // 勝利数
        public int      prizeAp             ;       // 付与AP量
        public int      isPrizeItem         ;       // アイテム報酬フラグ(true:アイテム報酬)
    }
    /// <summary>
    /// prize_id is snake_case beside camelCase names. A name-based serializer uses the field name
    /// as the payload key, so renaming prize_id would stop it from being filled.
    /// </summary>
    [System.Serializable] 
    public class DreamScoutWinRewardTotal 
    {
        public int      win               ; // 何勝したら？
        public int	    prize_id          ; // 報酬ID
        public int	    count             ; // 報酬ID毎の報酬数
        /// <summary>
        /// Per its comment, the clear values across all rows add up to 100, so each row's value is
        /// its share in whole percent.
        /// </summary>
        public int	    clear             ; // 報酬率(無勝点の1は除外)　※明細全部取ると100%になる
        public int	    type              ;
    }
    /// <summary>
    /// One drop entry: type says what kind of item itemId names, and itemNum says how many.
    /// ExciteMatchResult collects these in a list.
    /// </summary>
    [System.Serializable] 
    public class DropSkillMaterial 
    {
        public int	rarity              ;	// レアリティ
        public int	type                ;	// アイテム種別
        public int	itemId              ;	// アイテムID
        public int	itemNum             ;	// アイテム数
    }
    /// <summary>
    /// Two independent int flags; nothing here makes them exclusive, so both can be 1 at once.
    /// </summary>
    [System.Serializable] 
    public class EarnMiniEvent 
    {
        public int	yp                    ;	// YPを獲得できるかどうか(1:獲得可能)
        public int	mp                    ;	// MPを獲得できるかどうか(1:獲得可能)
    }
    /// <summary>
    /// Links an EventEffectSet to what caused it, through sourceType and sourceId.
    /// </summary>
    [System.Serializable] 
    public class EffectInfo 
    {
        public int             sourceType       ; // イベント発生元の種別
        public int             sourceId         ; // イベントID(選択肢で発生した場合はログのイベントID)
        public EventEffectSet  effectSet        ; // 効果
    }
    /// <summary>
    /// A type/value pair used in the effect lists of FacilityInfo, FacilityList and
    /// FollowUserFacilityInfo; what value measures depends on type.
    /// </summary>
    [System.Serializable] 
    public class Effects 
    {
        public int	type                ;	// 効果種別
        public int  value   ;   // 効果値
    }
    /// <summary>
    /// The condition change is afterCondition minus beforeCondition, so a move from 2 to 4 is +2.
    /// isRetire is an int flag.
    /// </summary>
    [System.Serializable] 
    public class EncouragementPlayerHisotry 
    {
        public long	        playerId            ;      // プレイヤーID
        public int          beforeCondition     ;      // 実施前調子
        public int          afterCondition      ;      // 実施後調子
        public int          isRetire            ;       // 引退フラグ 
    }

    /// <summary>
    /// id and item are read according to type, choice IDs for a standard choice and
    /// effect-dependent values for a special one, so code must branch on type before using either.
    /// </summary>
    [System.Serializable] 
    public class EventChoice
    {
        public int			        type    ;		// 効果種別
        public int			        id      ;		// 標準の場合:選択項目ID 特殊の場合:効果種別に依存
        public int			        targetType  ;  // 対象の種別
        public long			        targetId    ;		// 対象のID
        /// <summary>
        /// Each EventChoiceItem carries its own type and a long value, so one choice can list
        /// several described options.
        /// </summary>
        public List<EventChoiceItem>item    ;	// 標準の場合:選択肢ID 特殊の場合:効果種別に依存
    }

    /// <summary>
    /// value is long while type is int, which leaves room for IDs as wide as targetId in
    /// EventChoice.
    /// </summary>
    [System.Serializable] 
    public class EventChoiceItem
    {
        public int	    type    ;	// 選択肢項目説明種別
        public long	    value   ;	// 選択肢項目説明値
    }

    /// <summary>
    /// id is long so it can hold original-player or facility IDs. value is a list because one
    /// effect can carry several numbers.
    /// </summary>
    [System.Serializable] 
    public class EventEffectDetail
    {
        public int		type    ;	// 効果の種類
        public long		id      ;	// 識別ID(オリジナル選手IDや施設IDなど)
        public List<int>value   ;    // 効果値
    }

    /// <summary>
    /// endTime is a string, unlike the unix-time longs in CampEventInfo, so it must be parsed
    /// before it is compared with them. detail lists each individual effect of the set.
    /// </summary>
    [System.Serializable] 
    public class EventEffectSet
    {
        public int			            type    ;		// 呪い・祝福の種別
        public int			            id      ;		// 呪い・祝福のID
        public string		            endTime ;  // 終了日時
        public List<EventEffectDetail>  detail  ;	// 詳細
    }

    /// <summary>
    /// The class only wraps a list of EventInfo, so an empty list and a null list are two separate
    /// states for whoever reads it.
    /// </summary>
    [System.Serializable] 
    public class EventGroup 
    {
        public List<EventInfo>  eventInfoList       ;                // タウンイベント情報
    }

    /// <summary>
    /// eventId names the kind of event, while userEventId names the occurrence a user triggered.
    /// Two occurrences of one event share eventId but differ in userEventId.
    /// </summary>
    [System.Serializable] 
    public class EventInfo 
    {
        /// <summary>
        /// The values run from Off at 0 to Finished at 3, and an int code converts with a cast:
        /// (Status)2 gives Open.
        /// </summary>
        public enum Status { Off = 0, Preparation = 1, Open = 2, Finished = 3 }
        public int				eventId             ;	            // イベントID
        public long				userEventId         ;      // ユーザーが発生させたイベントの識別ID
        public int				type                ;	            // 標準・特殊イベントの別
        public string			name                ;   // イベント名
        public int				pattern             ;	            // 問題・回答・結果
        public int				imageId             ;	            // 画像ID
        public int				specificOperation   ;	            // RPC関数ID
        public int				serifs1             ;	            // 側近セリフ
        public int				serifs2             ;	            // 側近セリフ
        public int				sourceType          ;	            // イベントの発生元の種別
        public int				sourceId            ;	            // イベントの発生元の識別ID
        public int				useOption           ;	            // オプションの使用
        public int				optionEventId       ;	            // オプションイベントID
        public string			optionUrl           ;  // オプション用URL
        public EventChoice		choice              ;	            // 選択項目
        public EventEffectSet	effectSet           ;	            // 効果
    }

    /// <summary>
    /// Each log entry pairs a category and event ID with an ordered list of text pieces. date is a
    /// string, not a unix-time long.
    /// </summary>
    [System.Serializable] 
    public class EventLog 
    {
        public int					category    ;	    // イベント種類
        public string				date        ;    // 日付
        public int					eventId     ;	    // イベントID
        public List<TextValue>      textValues  ;	    // イベント文章、アクション文章、ゲームデータ
    }

    /// <summary>
    /// point is long while rank is int, so point totals here can exceed the int range used for
    /// points in DreamScoutRank.
    /// </summary>
    [System.Serializable] 
    public class EventRankInfo
    {
        public long id		;// ID
        public string name  ;  // 名前   
        public int	rank	;	      // 順位 
        public long	point	;	    // ポイント  
    }
    /// <summary>
    /// Nested in FacilityInfo and FollowUserFacilityInfo to report events on one facility;
    /// nextVanishEvent is counted in days.
    /// </summary>
    [System.Serializable] 
    public class EventStatus 
    {
        public int	eventType           ;	// 1:残りイベントあり　2:対応必須イベント発生中
        public int	nextVanishEvent     ;	// 残るイベント日数
    }
    /// <summary>
    /// playerId is set only for original players, while playerCardId and originalPlayerId identify
    /// the card and the original player. cardInfo and result are doubles, so whole numbers arrive
    /// as doubles too.
    /// </summary>
    [System.Serializable] 
    public class ExcellentPlayerInfo 
    {
        public int	            rank                ;   // 順位
        public long	            teamId              ;	// チームID
        public string	        teamName            ;   // チーム名
        public long	            ownerId             ;	// オーナーID
        public string           ownerName           ;  // オーナー名
        public long             playerId            ;   // プレイヤーID（オリジナル選手のみ）
        public int	            playerCardId        ;   // プレイヤーカードID
        public long	            originalPlayerId    ;	// オリジナル選手ID
        public List<double>	    cardInfo            ;   // カード情報
        public double	        result              ;   // 結果
    }
    [System.Serializable] 
    public class ExcellentPlayerList 
    {
        public List<ExcellentPlayerInfo> playerList; // 優秀選手リスト
    }
    /// <summary>
    /// effectSec and maxEffectSec are in seconds. The gap between maxEffectSec and remaingBoostSec
    /// is the time still open: 3600 minus 1200 leaves 2400.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchBoostTicketInfo 
    {
        public int      type            ; // 強化チケット種別
        public int	    rate            ; // 増加率
        public int	    effectSec       ; // 効果時間
        public int	    maxEffectSec    ; // 最大効果時間
        public SimpleItemInfo itemInfo  ; // アイテム
        public int	    requireSC       ; // 使用SC
        public int      remaingBoostSec ; // 付与済効果時間
    }

    /// <summary>
    /// teamNumLimit, playerNumLimit and costLimit are caps for one trial condition, and isClear is
    /// an int flag for whether the condition has been met.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchCondition 
    {
        public int level            ;   // レベル
        public string name          ;   // 名称
        public int	type            ;   // 試行条件タイプ
        public int teamScope        ;   // チーム範囲
        public int playerScope      ;   // 選手範囲
        public int teamNumLimit     ;   // チーム数上限
        public int playerNumLimit   ;   // 選手枠
        public int costLimit        ;   // コスト上限
        public int isClear          ;   // クリアしてるか？
    }

    /// <summary>
    /// prizeName is display text, while prizeType and prizeId identify the reward, so two rows can
    /// share a name yet differ in what they grant.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchEventAchieveInfo 
    {
        public string title     ;// タイトル
        public string prizeName ;// 報酬内容
        public int	prizeType  ;// 報酬を識別するためのタイプ
        public int	prizeId    ;// アイテムとかの種別のID
        public int	prizeNum   ;// 報酬数
    }

    /// <summary>
    /// referenceId is read according to type, for example as an item ID.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchEventChanceBonus 
    {
        public int	type        ;// ボーナスの種別
        public int	referenceId ;// アイテムID等
        public int	num         ;// 個数
    }

    /// <summary>
    /// The two enums name the values carried by the int fields isHit and isOpenable, so a check
    /// reads (IsHit)isHit == IsHit.Hit for a value of 1. bonus is the prize inside the box.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchEventChanceBonusBox 
    {
        public enum IsHit { Miss = 0, Hit = 1 }
        public enum IsOpenable { NotOpenable = 0, Openable = 1 }
        public int type                     ;  // 宝箱の種別
        public ExciteMatchEventChanceBonus bonus   ;  // ボーナス
        public int	isHit                   ;  // 当たり入ったか
        /// <summary>
        /// Per its comment, a box opens only after the challenge level is used, so a box can be a
        /// hit and still not be openable.
        /// </summary>
        public int	isOpenable              ;  // 開けられるかどうか(チャレンジ度使用後なら開けられる)
    }

    [System.Serializable] 
    public class ExciteMatchEventDifficulty 
    {
        public int			difficultyLv    ;		// 優先度が高い難易度のチーム
        public long	        teamId          ;   // チームID
        public int			teamPower       ;		// チーム戦力
        public double		bonusRate       ;		// ボーナスレート
        /// <summary>
        /// -1 marks a team that yields no points, so test for a negative value before adding
        /// estimates; summing 100 with -1 gives 99 instead of leaving the team out.
        /// </summary>
        public int			estimateEventPoint  ;   // 獲得ポイント見込み(-1が入ってきて場合は、獲得禁止状態)
    }

    /// <summary>
    /// Two integer point values, one percentage, four multipliers and a total. eventPowerBonusPer
    /// 15 means fifteen percent, and each Rate field is a factor where 1.2 means twenty percent
    /// more. No code here combines them into totalPoint.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchEventGetPointInfo 
    {
        public int      basePoint               ;   		// 基礎ポイント
        public int      winNumBonusPoint        ;   		// 贈勝数ボーナスポイント
        public int      eventPowerBonusPer      ;		// イベント戦力差ボーナスにより獲得するポイントの加算率
        public double   conditionBonusRate      ;		// 試行条件ボーナス上昇値(倍率)
        public double   bonusTimeRate           ;		// 大盛り上がりタイム期間中上昇値(倍率)
        public double   rareTeamBonusRate       ;		// レアチーム勝利ボーナス上昇値(倍率)
        public double   victoryRoadRate         ;		// 必勝ロード上昇値(倍率)
        public int      totalPoint              ;   		// 合計獲得ポイント
    }

    /// <summary>
    /// The start, middle, end and reward times are strings, not unix-time longs. middleAt goes with
    /// the middle-ranking reward list and its detail info further down.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchEventInfo 
    {
        public int	eventId                         ;	// イベントID
        public string	eventName                   ;    // イベント名
        public string	eventPointName              ;    // イベントポイント名
        public int	secretarySerifId                ;	// 側近秘書のセリフID
        public string	startAt                     ;    // イベント開始日時
        public string	middleAt                    ;    // 中間日時
        public string	endAt                       ;    // イベント終了日時
        public string	rewardAt                    ;    // 報酬日時
        public int	status                          ;	// ステータス
        public string	rankingBannerUrl            ;    // ランキングバナーURL
        public string	achievedRewardBannerUrl     ;    // 達成報酬バナーURL
        public string	achievedRewardPageUrl       ;    // 達成報酬ページURL
        public string	questBannerUrl              ;    // ミッションバナーURL
        public string	shopBannerUrl               ;    // ショップバナーURL
        public string	eventExplain                ;    // イベント説明
        public string	overviewCaution             ;    // バナー注意書き
        public string	rankingCaution              ;    // ランキング注意書き
        public string	achievedCaution             ;    // 達成報酬注意書き
        public int	detailOpenStatus                ;	// 決定詳細表示状態
        public string	webUrl                      ;    // WEBのURL  
        /// <summary>
        /// The detail objects below all use GachaItemDetailInfo for the ranking, achieved,
        /// middle-ranking and treasure-box rewards, so one display routine can show all four.
        /// </summary>
        public List<BpRateInfo>	        bpRateInfoList;                             // BP変動率
        public List<RankingRewardInfo>	rankingRewardInfoList;                      // ランキング報酬リスト一覧
        public List<AchievedRewardInfo>	achievedRewardInfoList;                     // 達成報酬リスト一覧
        public GachaItemDetailInfo	    rankingDetailInfo;                          // ランキング報酬詳細情報
        public GachaItemDetailInfo	    achievedDetailInfo;                         // 達成報酬詳細情報
        public List<RankingRewardInfo>	middleRankingRewardInfoList; 		        // 中間発表ランキング報酬リスト一覧
        public GachaItemDetailInfo	    middleRankingDetailInfo;                    // 中間発表ランキング報酬詳細情報
        public GachaItemDetailInfo	    treasureBoxDetailInfo;                      // ボーナスボックス報酬詳細情報
    }

    [System.Serializable] 
    public class ExciteMatchEventRankInfo 
    {
        public int		        eventPoint          ;	        // イベントポイント
        public int		        eventRank           ;	        // 現在の順位
        /// <summary>
        /// rankedRewardId names the reward and rankedRewards lists its contents, so both describe
        /// one prize.
        /// </summary>
        public int		        rankedRewardId      ;	        // ランキング報酬ID
        public List<RewardInfo>	rankedRewards       ;            // ランキング報酬
        public int		        nextLeagueRank      ;	        // 次リーグの順位
        public int		        requireEventPoint   ;	        // 次リーグの順位到達に必要なポイント量
        public int		        rankingLimit        ;	        // 現在設定されているランキング枠
        public string	        lastUpdateAt        ;           // 最終更新日時
    }

    /// <summary>
    /// result uses 0 for loss, 1 for draw and 2 for win, the same coding as GameResult.result.
    /// sceneData is raw bytes whose format this class does not define.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchGameResult 
    {
        public long	gameId                             ;	        // 試合ID
        public int	isHomeGame                         ;	        // 自分がホームかどうか(0:ビジター 1:ホーム)
        public int	result                             ;	        // 自分の試合結果(0:負け 1:引分 2:勝利)
        public int	runsScore                          ;	        // 自分のスコア
        public int	runsAgainst                        ;	        // 対戦相手のスコア
        public byte[]    sceneData                     ;        // 設定情報(シーンデータ)
        public List<int> clearConditions               ; 	    // 勝利時に満たしていた試合条件一覧
    }

    /// <summary>
    /// rank is -1 for a user who has not joined, so -1 must be filtered out before ranking or
    /// display. estimatedWinNum is a projection, while winNum counts wins already taken.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchInfo 
    {
        public int	exciteMatchId               ;	// 燃えるプロ野球ID
        public string	name                    ;   // チーム名
        public string	startAt                 ;   // 期間開始
        public string	endAt                   ;   // 期間終了
        public int	rank                        ;	// 順位(未参加の場合に-1固定)
        public string	lastUpdateAt            ;   // 最終更新日時
        public int	estimatedWinNum             ;	// 獲得が見込める勝利数
        public int	winNum                      ;	// 取得済みの勝利数
        public int	rewardMedalNum              ;	// 獲得報酬数を表す
    }

    /// <summary>
    /// teamPower is one aggregate value for the opponent, and extraMedal is the surplus medals
    /// available against it.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchOpponentTeamInfo 
    {

        public long	opponentTeamId                  ;    // 対戦チームID
        public string	ownerName                   ;    // オーナー名
        public string	teamName                    ;    // チーム名
        public int	teamLogo                        ;	// ロゴ
        public int	leagueRank                      ;	// リーグ順位
        public int	teamPower                       ;	// 総合値
        public int	extraMedal                      ;	// 余剰獲得メダル数
    }

    /// <summary>
    /// A player is named by playerCardId and, for original players, originalPlayerId. The two power
    /// fields split strength into a parameter part and a point part.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchPlayerOrder 
    {
        public long	teamId                          ;	// チームID
        public int	playerCardId                    ;	// カードマスタID
        public long	originalPlayerId                ;	// オリジナル選手ID
        public int	rarity                         ;   // レアリティ
        public int	position                        ;	// 守備位置
        public int	parameterEventPower             ;	// パラメーター戦力
        public int	pointEventPower                 ;	// ポイント戦力
    }

    /// <summary>
    /// As in DreamScoutRank, rank 0 is a special value per its comment, not first place.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchRank 
    {
        public string	ownerName   ;    // オーナー名
        public long	teamId          ;	// チームID
        public string	teamName    ;    // チーム名
        public int	rank            ;	// 順位(10位以上は0)
        public int	winNum          ;	// 勝利数
    }

    /// <summary>
    /// rankBegin and rankEnd are both inclusive, so rank r qualifies when rankBegin &lt;= r
    /// &amp;&amp; r &lt;= rankEnd; a band of 11 to 20 covers ten ranks.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchRankedReward 
    {
        public int		         rankBegin          ;   // 達成報酬を付与する順位(以上)
        public int		         rankEnd            ;	    // 達成報酬を付与する順位(以下)
        public int		         addMedalNum        ;	    // 獲得できるメダルの数
        public long		         rewardId           ;	    // 付与する報酬ID(large_reward)
        public List<RewardInfo>	 rewards            ;       // 報酬情報のリスト
    }

    /// <summary>
    /// Keeps the winner by both name and ID, together with the user's own rank for that past
    /// period.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchRankingHistory 
    {
        public int exciteMatchId	;// 燃えるプロ野球ID
        public string name          ;  // チーム名    
        public string startAt       ;  // 期間開始    
        public string endAt         ;  // 期間終了    
        public string  winnerTeamName;// 優勝チーム名  
        public long  winnerTeamId     ;// 優勝チームID 
        public int playerRank         ;// プレイヤー順位 
    }

    /// <summary>
    /// medalBoostRate and ypBoostRate are ints, unlike the double rates in the point-info classes,
    /// so they hold whole-number increases rather than fractional factors.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchResult 
    {
        public int		                winNum                         ;		// 勝利数
        public int		                loseNum                        ;		// 敗北数
        public int		                drawNum                        ;		// 引分数
        public int		                medalNum                       ;		// 獲得メダル数
        public int		                medalBoostRate                 ;		// メダル増加率
        public int		                yp                             ;		// 獲得Yp
        public int		                ypBoostRate                    ;		// Yp増加率
        public List<DropSkillMaterial>	skillMaterials                 ;		// 獲得スキル素材一覧
        public int		                treasureBoxGauge               ;		// 宝箱ゲージ
        /// <summary>
        /// This is a single int here, while ExciteMatchGameResult lists its conditions in
        /// clearConditions.
        /// </summary>
        public int		                clearCondition                 ;		// クリアした試行条件
    }

    /// <summary>
    /// Pairs a clear-condition code with the rewards given for meeting it.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchSeriesAchievedReward 
    {
        public int clearCondition                  ;  // 達成条件
        public List<RewardInfo> rewardInfos        ;  // 報酬内容
    }

    /// <summary>
    /// checkId and range are read according to strongType, and isClear is an int flag.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchSeriesCondition 
    {
        public int strongType                      ;// 戦力タイプ  
        public int checkId                         ;// 判定情報    
        public int range                           ;// 範囲      
        public int playerCardId                    ;// カードマスタID
        public int clearCondition                  ;// 試行条件    
        public int conditionNum                    ;// 条件数     
        public int isClear                         ;// クリアフラグ  
    }

    /// <summary>
    /// playerBannerUrl is a list so one series can show several player banners. The last three
    /// lists give the strength options, the trial conditions and the rewards.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchSeriesInfo 
    {
        public int eventId                          ;// 燃えるプロイベントID
        public int logoId                           ;// 燃えるプロイベントに登場するエンブレムID
        public int npbTeamId                        ;// NPBチームID
        public string teamName                      ;// チーム名
        public int orderNo                          ;// 表示順番
        public string teamInfo                      ;// チーム紹介
        public string startAt                       ;// 期間開始
        public string endAt                         ;// 期間終了
        public List<string> playerBannerUrl         ;// 選手バナーURL
        public string gachaBannerUrl                ;// ガチャバナーURL
        public List<ExciteMatchSeriesStrongInfo> strongList     ;// 戦力リスト
        public List<ExciteMatchSeriesCondition> conditionList   ;// 試行条件リスト
        public List<ExciteMatchSeriesAchievedReward> rewardList ;// 達成報酬リスト
    }

    /// <summary>
    /// A list of these maps win counts to medals, for example 3 wins to 5 medals.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchSeriesMedalReward 
    {
        public int winNum               ;  // 勝利数
        public int medalNum             ;  // メダル獲得数
    }

    /// <summary>
    /// A reduced form of ExciteMatchSeriesInfo, with one banner URL and only the end time.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchSeriesSimpleInfo 
    {
        public int eventId             ; // 燃えるプロイベントID
        public string teamName         ; // チーム名
        public int logoId              ; // ロゴID
        public int npbTeamId           ; // NPB球団ID
        public string teamInfo         ; // 球団情報
        public string endAt            ; // 期間終了
        public string bannerUrl        ; // バナーURL
    }

    /// <summary>
    /// winYp and loseYp give the YP for each outcome. winAverage is a double ratio, and isWon is an
    /// int flag.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchSeriesStrongInfo 
    {
        public int strongType           ;// 戦力タイプ
        public int useBp                ;// 消費BP
        public int winYp                ;// 勝利獲得YP
        public int loseYp               ;// 敗北獲得YP
        public List<ExciteMatchSeriesMedalReward> medalList ;// 勝利数メダル獲得数リスト
        public int teamPower            ;// チーム総合力
        public int isWon                ;// 勝っているかどうか
        public double winAverage        ;// 勝率
    }

    /// <summary>
    /// Splits a lineup into three lists of ExciteMatchPlayerOrder: starters, bench fielders and
    /// pitchers. totalCost is the defensive total.
    /// </summary>
    [System.Serializable] 
    public class ExciteMatchTeamOrder 
    {
        public int	totalCost                       ;    // 守備総コスト
        public int	managerCardId                   ;	// 監督カードマスタID
        public List<ExciteMatchPlayerOrder>	starters        ;    // スタメン
        public List<ExciteMatchPlayerOrder>	benchFielders   ;    // 控え野手
        public List<ExciteMatchPlayerOrder>	pitchers        ;    // 投手
    }

    /// <summary>
    /// type 10 or 20 selects whether companyId refers to a management policy or an owner trait.
    /// </summary>
    [System.Serializable] 
    public class FacilityCompatibility 
    {
        public int	type                  ;	// 施設ステータス相性タイプ(10:経営方針,20:オーナーの特性)
        public int	companyId             ;	// 施設ステータス相性種別ID
    }

    /// <summary>
    /// value is the shortfall in lackCategory, so a value of 2 means two units short.
    /// </summary>
    [System.Serializable] 
    public class FacilityErrorInfo 
    {
        public int	type                 ;	//  要求ステータスタイプ(1：施設）
        public int	lackCategory           ;	// 不足カテゴリー
        public int  value   ;   // 不足値
    }

    /// <summary>
    /// Placement comes from startX, startY and direction, and levelUpStatus 1 marks construction in
    /// progress. eventStatus and earnMiniEvent are nested objects that stay null until assigned.
    /// </summary>
    [System.Serializable] 
    public class FacilityInfo 
    {
        public long	    townItemId          ;	// タウン配置施設ID
        public int	    facilityId          ;	// 施設ID
        public int	    facilityKind        ;	// 施設カテゴリー(1：施設、2：特別施設)
        public int	    facilityType        ;	// 施設種別
        public int	    level               ;	// 施設レベル
        public int	    startX              ;	// 配置場所X座標
        public int	    startY              ;	// 配置場所Y座標
        public int	    direction           ;	// 設置方向
        public int	    status              ;	// 施設状態
        public int	    levelUpStatus       ;	// 建設状態(1:建設中)
        public EventStatus      eventStatus ;   // イベント発生状態
        public EarnMiniEvent    earnMiniEvent;  // ミニゲーム獲得状態
        public List<Effects>    effects     ;   // 施設効果
    }

    /// <summary>
    /// When count equals countMax, the facility count has reached the number allowed at the level
    /// cap. compTime is a string time, and newFlag 1 allows new construction.
    /// </summary>
    [System.Serializable] 
    public class FacilityList 
    {
        public int			    facilityId              ;	        // 施設ID
        public int			    facilityType            ;	        // 施設カテゴリー(大括り)
        public string		    explanation             ;    // 施設の説明文章
        public int			    ap                      ;	        // APの数
        public int			    vm                      ;	        // VMの数
        public int			    mp                      ;	        // MPの数
        public int			    kyoutouStar             ;	        // 強化合宿可能星
        public int			    count                   ;	        // 現在の施設数
        public int			    countMax                ;	        // レベル上限での施設数
        public string		    compTime                ;    // 強化合宿終了時刻
        public List<Effects>	effects                 ;	        // 効果一覧
        public LevelupCost		levelupCost             ;	        // 次のレベルへの変化値
        public int			    specialOffer            ;	        // 施設委託中かどうか
        public List<FacilityCompatibility>	facilityCompatibilities;           // 施設とオーナーの相性
        public int			    offerYp                 ;	        // 施設委託により獲得できるYp
        public List<int>	    effectId                ;	        // 効果ID
        public List<FacilityErrorInfo>	facilityErrorInfo   ;       // 施設エラー情報
        public int			    newFlag                 ;	        // 新規建設可能フラグ(1:建設可能)
    }

    /// <summary>
    /// Only wraps the facility list, so a null list must be told apart from an empty one.
    /// </summary>
    [System.Serializable] 
    public class FacilityLists 
    {
        public List<FacilityList>   facilityList        ;    // 施設リスト
    }

    /// <summary>
    /// upper and lower bound a population band, and times is the win multiplier given for that
    /// band.
    /// </summary>
    [System.Serializable] 
    public class FanClubBonusInfo
    {
        public int	upper	;	            // 人口上限
        public int	lower	;	            // 人口下限
        public double times	;	            // 勝利倍率
    }

    /// <summary>
    /// Four int values for a fan club: membership, population and two forecasts.
    /// </summary>
    [System.Serializable] 
    public class FanClubInfo 
    {
        public int	membership              ;    // メンバーシップ
        public int	population              ;    // 人口
        public int	forecastSpectator       ;    // 観客数予想
        public int	forecastPoint           ;    // 推定ポイント
    }

    /// <summary>
    /// result 0 means not yet decided, so 1 to 3 are the decided outcomes. This coding differs from
    /// GameResult, where 0 is a loss.
    /// </summary>
    [System.Serializable] 
    public class FanClubPlan
    {
        public int	planId            ;		// 計画ID
        public long	frameID           ;	   // 枠ID
        public long	teamId            ;	// 対戦Teamid
        public int	teamLogo          ;		// ロゴ
        public int	result            ;		// 結果(0:未定、1:勝ち、2:負け、3:引き分け)
        public string	startTime       ;   // 開始時刻
    }

    /// <summary>
    /// team_id is snake_case beside teamName. A name-based serializer matches payload keys by field
    /// name, so the spelling must stay as written.
    /// </summary>
    [System.Serializable] 
    public class FanClubPlanMatch
    {
        public long	team_id                 ;   // チームID
        public string	teamName            ;    // チーム名
        public int	teamLogo                ;	    // エンブレムID
        public int	rank                    ;	    // 順位
        public PlayerInfo	playerInfo      ;    // プレイヤー情報
    }

    /// <summary>
    /// fanClubSkillList holds one FanClubSkillList object, while fanClubPlayerLists holds a list of
    /// FanClubPlayerList entries.
    /// </summary>
    [System.Serializable] 
    public class FanClubPlanResultInfo
    {
        public int	result              ;	   // 結果
        public int	planId              ;	   // 計画ID
        public int	ypGain              ;	   // 獲得YP
        public int	membership          ;	   // メンバーシップ数
        public FanClubSkillList	    fanClubSkillList    ;    // ファンクラブスキルリスト
        public List<FanClubPlayerList>	    fanClubPlayerLists  ;    // プレイヤー人気データ
    }

    /// <summary>
    /// startTime is in yyyyMMddHHmmss form, so it parses with DateTime.ParseExact and that format.
    /// stadium uses 0 for away and 1 for home, the same coding as GameResult.stadium.
    /// </summary>
    [System.Serializable] 
    public class FanClubPlanSchedule
    {
        public int	planId                           ;    // 計画ID
        public int	gameCnt                          ;	   // 試合回数
        public int	win                              ;	   // 勝利数
        public int	lose                             ;	   // 敗北数
        public int	draw                             ;	   // 引き分け数
        public string	startTime                    ;    // 試合開始日時(yyyyMMddHHmmss)
        public int	stadium                          ;	   // 球場種別(0:アウェイ　1:ホーム)
        public FanClubPlanMatch	ownFanClubPlanMatch  ;    // 自チーム情報
        public FanClubPlanMatch	targetFanClubPlanMatch;   // 対戦情報
    }

    /// <summary>
    /// originalplayerId has a lowercase p where other classes write originalPlayerId; name-based
    /// matching needs this exact spelling.
    /// </summary>
    [System.Serializable] 
    public class FanClubPlayerList
    {
        public int	cardId          ;	// カードID
        public long	originalplayerId;	// オリジナルプレイヤーID
        public int	popularity      ;	// 人気度
    }

    /// <summary>
    /// count holds the skill level, not a number of skills.
    /// </summary>
    [System.Serializable] 
    public class FanClubSkillList
    {
        public int	skillId     ;            // スキルID
        public int	count       ;            // スキルレベル
    }

    /// <summary>
    /// One lineup slot: a player with a batting order and a position.
    /// </summary>
    [System.Serializable] 
    public class FieldOrder 
    {
        public long	playerId    ;    // プレイヤーID
        public int	order       ;    // 打順
        public int	position    ;    // 守備位置
    }
    [System.Serializable] 
    public class FielderTrainingEffectInfo 
    {
        public int battingOrder         ;   // 打順
        public int battingLinkage       ;   // 同じ配列
    }
    /// <summary>
    /// Both fields hold batting-order numbers: battingOrder for a turn in the order and
    /// battingResult for an out.
    /// </summary>
    [System.Serializable] 
    public class FielderTrainingResult 
    {
        public int	battingOrder     ;	// 打順の場合、打順番号が入る
        public int	battingResult    ;	// 打撃のアウトの場合、打順番号が入る
    }
    /// <summary>
    /// battingOrder 0 marks a bench player, so the starting lineup is the rows whose battingOrder
    /// is above 0.
    /// </summary>
    [System.Serializable] 
    public class FirstTeamPlayerInfo 
    {
        public long	playerId        ;	// プレイヤーID
        public string	name        ;    // プレイヤー名
        public int	battingOrder    ;	// 打順(0:ベンチ)
        public int	position        ;	// 守備位置
    }
    [System.Serializable] 
    public class FlexibleSecretarySerif 
    {
        public int	imageId     ;    // 画像ID
        public string	serif   ;    // セリフ
    }
    /// <summary>
    /// startTime and endTime are strings that bound when the text is shown.
    /// </summary>
    [System.Serializable] 
    public class FlowTextInfo 
    {
        public string		text   ;    // お知らせのタイトル
        public string		startTime;  // 開始時刻
        public string		endTime;    // 終了時刻
    }

    /// <summary>
    /// Most fields are snake_case, while invitationCard and lastAccesSec are camelCase. Both
    /// spellings must stay as written for name-based matching.
    /// </summary>
    [System.Serializable] 
    public class FollowInfo
    {
        public long	    team_id             ;	// チームID
        public string   team_name           ;  // チーム名
        public int	    owner_level         ;	// Ownerレベル
        public int	    home_id             ;	// ホームID
        public int	    fan_team_id         ;	// 応援団ID
        public int	    league_rank         ;	// リーグ順位
        public int	    logo                ;	// エンブレムID
        public int	    follow_status       ;	// フォロー状態
        public int	    invitationCard      ;	// フォロー申請返信通知カード
        public long	    lastAccesSec        ;	// 最終アクセス日時
        public int	    grade               ;	// ユーザーのグレード
        public int	    grade_level         ;	// 経営方針に対するレベル	
    }

    /// <summary>
    /// Repeats FacilityInfo's fields and adds three compatibility lists and effectId, so code
    /// shared by both classes can rely only on the fields they have in common. Here status 0 means
    /// open and 1 means under construction.
    /// </summary>
    [System.Serializable] 
    public class FollowUserFacilityInfo
    {
        public long	    townItemId      ;   // タウン配置施設ID
        public int	    facilityId      ;	// 施設ID
        public int	    facilityKind    ;	// 施設カテゴリー(1：施設、2：特別施設)
        public int	    facilityType	;	// 施設種別
        public int	    level           ;	// 施設レベル
        public int	    startX          ;	// 配置場所X座標
        public int	    startY          ;	// 配置場所Y座標
        public int	    direction       ;	// 設置方向
        public int	    status          ;	// 施設状態(0:オープン済み、1:未完成(工事中))
        public int	    levelUpStatus   ;	// 建設状態(1:建設中)
        public EventStatus      eventStatus     ;   // イベント発生状態
        public EarnMiniEvent    earnMiniEvent   ;   // ミニゲーム獲得状態
        public List<Effects>    effects         ;   // 施設効果
        public List<FacilityCompatibility>  facilityCompatibility       ;   // 施設ステータス相性情報
        public List<HomeTownCompatibilityEffect>    homeTownCompatibilityEffect ;   // 施設ステータス相性タイプ指定用フィールド
        public List<CompatibilityEffect>	compatibilityEffect         ;   // 評判相性による効果
        public List<int> 	effectId        ;   // 効果ID
    }

    /// <summary>
    /// controlState is the status code for functionId, and url is carried with it.
    /// </summary>
    [System.Serializable] 
    public class FunctionControlInfo
    {
        public int functionId   ;   // エラー機能ID
        public int controlState ;   // ステータスコード
        public string url       ;   // URL
    }

    /// <summary>
    /// readFlag 0 means some entries are unread and 1 means all are read. playInfo holds one
    /// GachaPlayInfo per draw button.
    /// </summary>
    [System.Serializable] 
    public class GachaInfo
    {
        public int			gachaId       ;	// ガチャID
        public int			stepupGachaId ;	// ステップアップガチャID
        public int			step          ;	// ステップ
        public string		bannerUrl     ;    // バナーURL
        public List<GachaPlayInfo>	playInfo;    // ガチャ回し情報リスト
        public int			readFlag      ;	// 確認済みフラグ(0：未確認有り、1：全て確認済み)
        public int			detailOpenStatus;	// 確率表示状態
        public string		endAt         ;    // ガチャの終了日時
        public int			gachaNo       ;	// ガチャNo
    }

    /// <summary>
    /// One list per reward kind, covering mini players, manager cards and items, plus the current
    /// step.
    /// </summary>
    [System.Serializable] 
    public class GachaItemDetailInfo
    {
        public List<GachaMiniPlayerInfo>	miniPlayerInfoList	;	        // ミニプレイヤーリスト
        public List<GachaManagerCardInfo>   managerCardInfoList;            // 監督カードリスト
        public List<GachaRewardInfo>        itemInfoList       ;            // アイテムリスト
        public int			step               ;	                        // 現在ステップ
    }

    [System.Serializable] 
    public class GachaLineUpInfo
    {
        public int		itemType    ;    // 報酬タイプ
        public int		itemId      ;	// 報酬ID
        public string	itemText    ;    // 報酬テキスト
    }

    /// <summary>
    /// minInfo and maxInfo bracket the parameters a drawn manager card can have, and isSelectable 1
    /// marks a selectable reward.
    /// </summary>
    [System.Serializable] 
    public class GachaManagerCardInfo
    {
        public ManagerCardInfo      minInfo         ;   // 最小パラメータ
        public ManagerCardInfo      maxInfo         ;   // 最大パラメータ
        public int		            isSelectable    ;	// 選択可能フラグ(0:ノーマル報酬、1:選択報酬)
        public int		            order           ;	// オーダ
    }

    /// <summary>
    /// The same min/max bracket and selectable flag as GachaManagerCardInfo, here for mini players.
    /// </summary>
    [System.Serializable] 
    public class GachaMiniPlayerInfo
    {
        public MiniPlayerInfo	minInfo      ;	// 最小パラメータ
        public MiniPlayerInfo	maxInfo      ;	// 最大パラメータ
        public int		        isSelectable ;	// 選択可能フラグ(0：ノーマル報酬、1：選択報酬)
        public int		        order        ;	// オーダ
    }

    /// <summary>
    /// gachaType 0 is paid in Yp and 1 in SC. playCount is what remains of playMax, so 2 remaining
    /// of 5 means 3 plays used.
    /// </summary>
    [System.Serializable] 
    public class GachaPlayInfo
    {
        public int	            buttonId                    ;	        // Button取得ID(ガチャ種別特定用)
        public int	            gachaType                   ;	        // ガチャタイプ(0:Yp、1:SC)
        public int	            price                       ;	        // ガチャ価格
        public int	            ticketId                    ;	        // イベントガチャボタン使用アイテムID
        public int	            ticketCount                 ;	        // アイテム所持数
        public int	            ticketAmount                ;	        // アイテム消費数
        public int	            gachaCount                  ;	        // ガチャ回数
        public int	            limitPrice                  ;	        // お代わり価格
        public int	            limitTicketCount            ;	        // お代わり消費アイテム数
        public int	            playCount                   ;	        // 残りプレイ可能件数
        public int	            playMax                     ;	        // プレイ最大数
        /// <summary>
        /// playCounResetType has the same spelling in GachaSummaryInfo; name-based matching needs
        /// it exactly as written.
        /// </summary>
        public int	            playCounResetType           ;	        // プレイ回数リセット区分
        public string	        resetDate                   ;        // リセット日時
        public int	            campaignType                ;	        // キャンペーン分類(0:なし、1:割引)
        public string	        message                     ;        // メッセージ
        public List<GachaSelectBonusInfo>	selectBonusInfo ;            // 選択ボーナス情報
        public int	            stepup                      ;	        // ステップアップフラグ(1:ステップアップガチャ)
    }

    /// <summary>
    /// The field named cost holds the rarity code 1 to 4 and keys each probability row.
    /// </summary>
    [System.Serializable] 
    public class GachaPlayerProbability
    {
        public int		cost        ;	// レアリティ(1:未取得, 2:レア, 3:ストロング, 4:スーパーヒーロー)
        public double	probability ;	// 確率
    }

    [System.Serializable] 
    public class GachaProbabilityInfo
    {
        public int		itemType           ;	// 報酬タイプ
        public int		itemId             ;	// 報酬ID
        public int		itemCount          ;	// 報酬個数
        public double	probability        ;	// 確率
    }

    /// <summary>
    /// PlayerProbabilityList starts with a capital letter unlike the other fields, and a name-based
    /// serializer matches that exact spelling.
    /// </summary>
    [System.Serializable] 
    public class GachaProbabilitySummaryInfo
    {
        public double	itemProbability            ;	// アイテム報酬確率
        public double	managerProbability         ;	// 監督報酬確率
        public double	legendManagerProbability   ;	// レジェンド監督報酬確率
        public double	legendPlayerProbability    ;	// レジェンド選手報酬確率
        public List<GachaPlayerProbability>	PlayerProbabilityList        ;  // プレイヤー排出割合
        public List<GachaSpPlayerProbability>	spPlayerProbabilityList      ;  // スペシャルプレイヤー排出割合
    }

    /// <summary>
    /// parameters is a plain int list whose meaning depends on itemType.
    /// </summary>
    [System.Serializable] 
    public class GachaResult
    {
        public int		        itemType         ;	// アイテム種別
        public int		        itemId           ;	// アイテムID
        public int		        itemCount        ;	// アイテム個数
        public int		        rareType         ;	// レア度
        public List<int>        parameters       ;   // パラメータ
    }

    [System.Serializable] 
    public class GachaRewardInfo
    {
        public RewardInfo	itemInfo     ;	// アイテム情報
        public string   text         ;    // 獲得時メッセージ
        public int		isSelectable ;	// 選択可能フラグ(0:ノーマル報酬、1:選択報酬)
        public int		order        ;	// オーダ
    }

    /// <summary>
    /// isHold 1 means the holding limit given by limitCount is reached, so no more of this bonus
    /// can be taken.
    /// </summary>
    [System.Serializable] 
    public class GachaSelectBonusInfo
    {
        public int		  bonusId       ;	// 特典情報ID
        public int		  itemType      ;	// 報酬種別
        public int		  itemId        ;	// 報酬ID
        public int		  itemCount     ;	// 報酬個数
        public int		  limitCount    ;	// 所持上限数
        public List<int>  parameters    ;   // パラメータ
        public int		  getCount      ;	// 獲得数
        public int		  isHold        ;	// 獲得上限到達フラグ(0:取得可能、1:上限到達)
    }

    /// <summary>
    /// spCardType 1, 2 or 3 selects the rare, ace or legend special-player reward.
    /// </summary>
    [System.Serializable] 
    public class GachaSpPlayerProbability
    {
        public int		spCardType  ;	// 1：スペシャルプレイヤーレア報酬、2：スペシャルプレイヤーエース報酬、3：スペシャルプレイヤーレジェンド報酬
        public double	probability ;	// 確率
    }

    /// <summary>
    /// isStepup is a state code, 1 for running and 2 for result, not a boolean. omakeSummary lists
    /// the bonus rewards.
    /// </summary>
    [System.Serializable] 
    public class GachaSummaryInfo
    {
        public int			step                ;	    // ステップ
        public int			isStepup            ;	    // ガチャ開催状態(1:開催中、2:結果)
        public int			isStepupTerm        ;	    // 天井期間フラグ(1:ステップアップの上限)
        public int			gachaCount          ;	    // ガチャ回数
        public int			gachaType           ;	    // ガチャタイプ(0:Yp、1:SC)
        public int			price               ;	    // ガチャ価格
        public int			ticketId            ;	    // イベントガチャボタン使用アイテムID
        public int			ticketCount         ;	    // アイテム所持数
        public int			limitExist          ;	    // お代わり有無
        public int			limitPrice          ;	    // お代わり価格
        public int			limitTicketCount    ;	    // お代わり消費アイテム数
        public int			playMax             ;	    // プレイ最大数
        public int			playCounResetType   ;	    // プレイ回数リセット区分
        public string		resetDate           ;    // リセット日時
        public int			isPickup            ;	    // ピックアップ確認フラグ
        public List<RewardInfo>		omakeSummary        ;            // おまけ報酬リスト
    }

    /// <summary>
    /// Holds a single gameId, so a list of games is a list of these records.
    /// </summary>
    [System.Serializable] 
    public class GameIdList 
    {
        public long	gameId   ;	// 試合ID
    }
    /// <summary>
    /// Runs, hits and errors, the three columns of a line score.
    /// </summary>
    [System.Serializable] 
    public class GameInningScore 
    {
        public int	runsScore   ;	// 得点
        public int	hitNum      ;	// ヒット数
        public int	errorNum    ;	// エラー数
    }
    /// <summary>
    /// A pitcher's name with win, save and loss counts.
    /// </summary>
    [System.Serializable] 
    public class GamePitcherInfo 
    {
        public string	name        ;    // 選手名
        public int	winNum      ;	// 勝ち数
        public int	saveNum     ;	// セーブ数
        public int	loseNum     ;	// 負け数
    }
    /// <summary>
    /// Two win and loss counters.
    /// </summary>
    [System.Serializable] 
    public class GameRecord 
    {
        public int winCount ;  // 勝利数 
        public int loseCount;  // 敗北数
    }

    /// <summary>
    /// Describes one scheduled game from both sides. Each home field has a visitor twin, so code
    /// that reads one side should read the matching visitor field for the other.
    /// </summary>
    [System.Serializable] 
    public class GameResult
    {
        /// <summary>
        /// Notplay and the Result constants are const, so they are compile-time values, not
        /// instance fields a serializer writes.
        /// </summary>
        public const int Notplay = 0;
        /// <summary>
        /// Result groups three int constants, Undecided 0, Home 1 and Visitor 2, in a static class
        /// so they read as GameResult.Result.Home.
        /// </summary>
        public static class Result { public const int Undecided = 0; public const int Home = 1; public const int Visitor = 2; }
        public int	        day                 ;	// 日
        public int	        gameSeries          ;	// 対戦コード
        public int	        round               ;	// 節
        public long	        gameId              ;	// 試合ID
        public int	        gameCnt             ;	// 試合回数
        public int	        stadium             ;	// 球場(0:ビジター 1:ホーム)
        public int	        result              ;	// 勝敗(0:負け 1:引分 2:勝ち)
        /// <summary>
        /// schedule is a 14-character string in year, month, day, hour, minute, second order.
        /// </summary>
        public string	    schedule            ;    // 試合日時(YYYYMMDDHHMMSS)
        public int	        homeTeamLogo        ;	// ホームチームロゴ
        public int	        homeTeamScore       ;	// ホームチームスコア
        public long	        homeTeamId          ;	// ホームチームID
        public string	    homeTeamName        ;    // ホームチーム名
        public int	        homeTeamRank        ;	// ホームチーム順位
        public int	        homeTeamUpdown      ;	// ホームチーム順位の変動幅
        public int	        homeTeamWin         ;	// ホームチーム勝利数
        public int	        homeTeamLose        ;	// ホームチーム敗北数
        public int	        homeTeamSuccessive  ;	// ホームチーム連勝
        public long	        homeTeamLeagueId    ;	// ホームチームリーグID
        public int	        homeTeamLeagueNameId;	// ホームチームリーグ名ID
        public int	        visitorTeamLogo         ;	// ビジターチームロゴ
        public int	        visitorTeamScore        ;	// ビジターチームスコア
        public long	        visitorTeamId           ;	// ビジターチームID
        public string	    visitorTeamName         ;    // ビジターチーム名
        public int	        visitorTeamRank         ;	// ビジターチーム順位
        public int	        visitorTeamUpdown       ;	// ビジターチーム順位の変動幅
        public int	        visitorTeamWin          ;	// ビジターチーム勝利数
        public int	        visitorTeamLose         ;	// ビジターチーム敗北数
        public int	        visitorTeamSuccessive   ;	// ビジターチーム連勝
        public long	        visitorTeamLeagueId     ;	// ビジターチームリーグID
        public int	        visitorTeamLeagueNameId ;	// ビジターチームリーグ名ID
        public int	        point               ;	// いただくポイント
        public int	        cutIn               ;	// 裏ボスかどうかのフラグ(1:裏ボス)
        public int	        change              ;	// 対戦チーム変更フラグ(1:変更可能)
        public int	        confirmed           ;	// 対戦カード決定済みフラグ(1:確定)
        public int	        planId              ;	// 計画ID
        public int	        medal               ;	// 獲得できるメダル
        /// <summary>
        /// Per its comment, medalPlatinum is 0 or 1, so it acts as a flag.
        /// </summary>
        public int	        medalPlatinum       ;	// 連勝ボーナスのメダルの獲得率(0 or 1)
    }

    /// <summary>
    /// senderType 0 is a personal message and 1 to 4 are the listed member events. deletedFlag and
    /// unreadFlag are int flags, so a deleted message still has a row.
    /// </summary>
    [System.Serializable] 
    public class GuildChatLog
    {
        public long	id              ;	// メッセージID
        public long	timestamp       ;	// 投稿日時
        public int	senderType      ;	// 投稿者種別(0:個人 1:計画 2:解任 3:脱退 4:加入)
        public long	ownerId         ;	// ギルドメンバーのオーナーID
        public string	ownerName   ;    // ギルドメンバーのオーナー名
        public long	teamId          ;	// ギルドメンバーのチームID
        public string	teamName    ;    // ギルドメンバーのチーム名
        public int	teamIcon        ;	// ギルドメンバーのチームロゴ
        public string	message     ;    // メッセージ
        public int	stampId         ;	// スタンプID
        public int	treasureBoxPoint;	// 宝箱ゲージ
        public int	deletedFlag     ;	// 削除済みフラグ(0:通常 1:削除)
        public int	unreadFlag      ;	// 未読フラグ(0:読了 1:未読)
    }

    /// <summary>
    /// playStyle is a nested PlayStyle object, and memberCount is the current number of members.
    /// </summary>
    [System.Serializable] 
    public class GuildInfo
    {
        public long guildId             ;	// ギルドID
        public string guildName         ;    // ギルド名
        public long leaderTeamId        ;	// リーダーチームID
        public string leaderOwnerName	;	// リーダーオーナーネーム
        public PlayStyle playStyle      ;   // playstyle指標	
        public int leaderTeamLogo       ;	// リーダーチームロゴID
        public int memberCount          ;	// 現在のメンバー数
        public string profile           ;    // ギルド説明文
    }

    /// <summary>
    /// Nests GuildMemberInfo for the team ID, names and logo, then adds owner and ranking fields.
    /// teamName appears both here and inside memberInfo.
    /// </summary>
    [System.Serializable] 
    public class GuildMemberDetail
    {
        public GuildMemberInfo	memberInfo      ;   // メンバー基本情報
        public long	ownerId                     ;	// ギルドメンバーのオーナーID
        public string	teamName                ;    // チーム名
        public int	grade                       ;	// ユーザーのグレード
        public int	gradeLevel                  ;	// 経営方針に対するレベル
        public int	ownerLevel                  ;	// Ownerレベル
        public long	lastAccesSec                ;	// 最終アクセス時間
        public int	leagueRank                  ;	// リーグ順位
    }

    [System.Serializable] 
    public class GuildMemberInfo
    {
        public long	teamId                      ;	// ギルドメンバーのチームID
        public string	ownerName               ;    // ギルドメンバーのオーナー名
        public string	teamName                ;    // ギルドメンバーのチーム名
        public int	teamLogo                    ;	// ギルドメンバーのチームロゴ
    }
    /// <summary>
    /// Pairs a guild point amount with four double rates that cover event points, parameters, YP
    /// and skill materials.
    /// </summary>
    [System.Serializable] 
    public class GuildPointBoostSetting
    {
        public int  useGuildPoint           ; // ギルドポイント使用量
        public double eventPointRate        ; // イベントポイント獲得率
        public double parameterRate         ; // パラメーター値加算率
        public double ypRate                ; // ＹＰ獲得増加率
        public double skillMaterialRate     ; // 特殊素材獲得率
    }
    /// <summary>
    /// lastAccesSec has the same spelling here as in FollowInfo and GuildMemberDetail, and
    /// name-based matching needs it exactly.
    /// </summary>
    [System.Serializable] 
    public class GuildTeamInfo
    {
        public PlayStyle    playStyle           ;   // playstyle指標	
        public string	comment                 ;    // ユーザーコメント
        public int	isSubscriptionLimit         ;	// 申請受付状態(1：申請受付中)
        public long	teamId                      ;	// ギルドメンバーのチームID
        public string	name                    ;	// ギルドメンバーのチーム名
        public int	ownerLevel                  ;	// ギルドメンバーのオーナーレベル
        public int	leagueRank                  ;	// リーグ順位
        public int	logo                        ;	// エンブレム
        public int	followStatus                ;	// フォロー状態
        public long	lastAccesSec                ;	// 最終アクセス時間
        public int	grade                       ;	// ユーザーのグレード
        public int	gradeLevel                  ;	// 経営方針に対するレベル
        public string	ownerName               ;    // ギルドメンバーのオーナー名
    }

    /// <summary>
    /// point is the threshold, rewards lists what it grants, and isAttention is an int flag for
    /// unclaimed rewards.
    /// </summary>
    [System.Serializable] 
    public class GvgAchievedRewardInfo
    {
        public long	point                       ; // 達成報酬を付与するポイント数
        public List<RewardInfo>	rewards         ; // 報酬情報のリスト
        public int	isAttention                 ; // 達成報酬に未受け取りがあるかどうか
    }

    /// <summary>
    /// logType 1 to 3 stand for register, unregister and entry. targetTeamName is either the other
    /// team or the user's own.
    /// </summary>
    [System.Serializable] 
    public class GvgGuildLog
    {
        public long	teamId                      ; // ギルド対抗ログを投稿したユーザーのチーム
        public string	teamName                ; // ギルド対抗ログを投稿したユーザーのチーム名
        public int	teamLogo                    ; // ギルド対抗ログを投稿したユーザーのチームロゴ
        public string	loggedAt                ; // ギルド対抗ログを投稿した日時
        public int	logType                     ; // ギルドのログパターン(１：編成登録／２：編成解除／３：出場登録）
        public string	targetTeamName          ; // 登録解除先の名前、または自チームの名前
        public int	beforeCondition             ; // ログ実施前の調子
        public int	afterCondition              ; // ログ実施後の調子
    }

    /// <summary>
    /// isLeaderTeam is fixed at 0 when the user has not created a guild, so a 0 here does not prove
    /// another team leads.
    /// </summary>
    [System.Serializable] 
    public class GvgGuildMemberInfo
    {
        public long	teamId                      ;// チームID
        public string	teamName                ;// チーム名
        public int	teamLogo                    ;// チームロゴID
        public int	isLeaderTeam                ;// ギルドオーナーフラグ(ギルド作成していないときは0固定)
        public int	isEntry                     ;// 出場登録フラグ
        public int	teamPower                   ;// チーム戦力
    }

    /// <summary>
    /// 0 means not registered for both position and battingOrder, so a slot counts as set only when
    /// its value is non-zero.
    /// </summary>
    [System.Serializable] 
    public class GvgOrderSetting
    {
        public long	teamId                      ;// チームID
        public long	playerId                    ;// プレイヤーID
        public int	position                    ;// 守備位置(初期値：0、0の場合は未登録)
        public int	battingOrder                ;// 打順(初期値：0、0の場合は未登録)
    }

    /// <summary>
    /// basePoint and totalPoint are long, specialEffectPer is an int percent, and the four rates
    /// are double factors. No code here combines them into totalPoint.
    /// </summary>
    [System.Serializable] 
    public class GvgPointInfo
    {
        public long	basePoint                   ; // 基礎ポイント
        public int	specialEffectPer            ; // 特殊効果(%指定)
        public double gpBonusRate               ; // ギルドポイント使用時上昇値(倍率)
        public double comboBonusRate            ; // コンボ効果発動時上昇値(倍率)
        public double bonusTimeRate             ; // 大盛り上がりタイム期間中上昇値(倍率)
        public double boostTimeRate             ; // レベルアップブースト効果付与上昇値(倍率)
        public long	totalPoint                  ; // 合計獲得ポイント
    }
}
