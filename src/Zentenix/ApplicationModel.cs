/*
 * Holds the client-side game state and lookup data in one component class derived from
 * MonoBehaviourSingleton<ApplicationModel>. The fields fall into three groups. The first is cached
 * server responses with player and followed-user data. The second is countdown timers, each paired
 * with an end time and an active flag. The third is master spec tables, most of them a List of
 * rows marked [SerializeField] so Unity can assign them from serialized data, beside a Dictionary
 * or MultipleDictionary for keyed access. Fields without initializers start as null, zero or
 * false, and any member reading them must cope with those defaults until they are assigned.
 */
using UnityEngine;

using System.Collections.Generic;

using Zentenix;
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
/// <summary>
/// ゲームで管理するデータを扱うクラス
/// </summary>
public partial class ApplicationModel : MonoBehaviourSingleton<ApplicationModel> {

    /// <summary>
    /// プレイヤーのユーザー情報
    /// </summary>
    public UserInfo userInfo;

    /// <summary>
    /// プレイヤーのチーム情報
    /// </summary>
    private TeamInfo _teamInfo;

    /// <summary>
    /// YCセールフラグ
    /// </summary>
    public bool isYCSale = false;

    //タウンデータ更新案内タイマーより呼び出される スケジュール情報の更新中true 更新案内モーダルを表示しない
    public bool scheduleUpdating = false;

    /// <summary>
    /// Cached response of the guild summary request. It has no initializer, so it is null until a
    /// response object is assigned, and readers must check for that.
    /// </summary>
    public GetGuildSummaryInfo.Response guildInfo;

    /// <summary>
    /// ギルド対抗戦情報
    /// </summary>
    public GetGvgEventInfo.Response gvgEventInfoResponse;

    /// <summary>
    /// ギルド対抗戦ブースト残り時間
    /// </summary>
    public GetGvgBoostTimeRemainingSec.Response gvgBoostTimeRemainingSecResponse;

    /// <summary>
    /// ギルド対抗戦ボーナス残り時間
    /// </summary>
    public GetGvgBonusTimeRemainingSec.Response gvgBonusTimeRemainingSecResponse;

    /// <summary>
    /// ギルドポイント情報
    /// </summary>
    public GetGuildPointInfo.Response gvgGuildPointInfoResponse;

    /// <summary>
    /// プレイヤーのマネー情報
    /// </summary>
    private PointInfo _pointInfo;

    /// <summary>
    /// 通知バッジ更新用
    /// </summary>
    private int lastMp;
    /// <summary>
    /// Starts at 0 alongside lastMp. Any code comparing against these values sees that default
    /// until the first assignment.
    /// </summary>
    private float lastMpUpdateTime;
    /// <summary>
    /// Defaults to false and keeps its value for the life of the component until code reassigns it.
    /// </summary>
    private bool notificationUpdated;

    /// <summary>
    /// プレイヤーの施設マップ情報
    /// </summary>
    public List<MapInfo> mapInfo;

    /// <summary>
    /// プレイヤーの位置情報（建設／建設可能一覧）
    /// </summary>
    public List<RoadInfo> roadInfo;

    /// <summary>
    /// プレイヤーの所有施設情報
    /// </summary>
    private List<FacilityInfo> _facilityInfo;

    /// <summary>
    /// ミッションのステータス
    /// </summary>
    public List<TaskInfo> taskInfo;

    /// <summary>
    /// システムの効果状態
    /// </summary>
    public List<EffectInfo> effectInfo;

    /// <summary>
    /// プレイヤーが教われるイベントグループ
    /// </summary>
    public List<EventGroup> eventGroupInfo;

    /// <summary>
    /// スカウトボーナス情報
    /// </summary>
    private ScoutBonusInfo _scoutBonusInfo;

    /// <summary>
    /// プレイ情報（各種キャンペーンなどの進捗状況や、実装済みチャレンジ選手の情報）
    /// </summary>
    public NextGameInfo nextGameInfo;

    /// <summary>
    /// チュートリアル進捗状況
    /// </summary>
    public TutorialInfo tutorialInfo;

    /// <summary>
    /// ファン獲得総人数、獲得配分（ドリームスカウト）
    /// </summary>
    public DreamScoutSummary dreamScoutSummary;

    /// <summary>
    /// お知らせ用補正枠データデータ更新日時
    /// </summary>
    public string _updateBannerTime;

    /// <summary>
    /// 日時取得のみの場合 = True
    /// </summary>
    public bool LoadDateTime;

    /// <summary>
    /// フローティングテキストの情報リスト
    /// </summary>
    public List<FlowTextInfo> flowTextInfoList;
    
    /// <summary>
    /// レベルアップ直前のオーナーレベル
    /// </summary>
    public int preOwnerLevel = 0;
    
    /// <summary>
    /// メインページ情報
    /// </summary>
    public MainIconInfo mainIconInfo;

    /// <summary>
    /// 秘書を非表示にするかどうか
    /// </summary>
    public bool hideSecretary = false;

    /// <summary>
    /// オーナーレベルアップ情報
    /// </summary>
    public OwnerLevelUpInfo currentLevelInfo;

    /// <summary>
    /// オーナーレベルアップ次回情報
    /// </summary>
    public OwnerLevelUpInfo nextLevelInfo;

    /// <summary>
    /// 初心者リーグの状態
    /// </summary>
    public int beginnersLeagueState;

    /// <summary>
    /// ペナント杯（賞）抽選情報
    /// </summary>
    public PennantMedalInfo pennantMedalInfo;

    /// <summary>
    /// 機能ごとの操作制御フラグ
    /// </summary>
    public List<FunctionControlInfo> functionConrolInfoList;

    //-----------------------------------------
    #region 合宿（特訓所）
    /// <summary>
/// 合宿（特訓所）終了時間タイマー
/// </summary>
    private CountDownTimer trainingCampTimer = new CountDownTimer();
    /// <summary>
    /// 合宿（特訓所）終了時間
    /// </summary>
    private long _trainingCampEndTime;
    /// <summary>
    /// 合宿（特訓所）が起こっているかどうか
    /// </summary>
    private bool _trainingCamp = false;

    /// <summary>
    /// 合宿（特訓所）延期終了時間タイマー
    /// </summary>
    private CountDownTimer trainingCampDefermentTimer = new CountDownTimer();
    /// <summary>
    /// 合宿（特訓所）延期終了時間
    /// </summary>
    private long _trainingCampDefermentTime;
    /// <summary>
    /// 合宿（特訓所）延期が起こっているかどうか
    /// </summary>
    private bool _trainingCampDeferment = false;

    /// <summary>
    /// 合宿（特訓所）ボーナス終了時間タイマー
    /// </summary>
    private CountDownTimer trainingCampBonusTimer = new CountDownTimer();
    /// <summary>
    /// 合宿（特訓所）ボーナス終了時間
    /// </summary>
    private long _trainingCampBonusTime;
    /// <summary>
    /// 合宿（特訓所）ボーナスが起こっているかどうか
    /// </summary>
    private bool _trainingCampBonus = false;

    /// <summary>
    /// トレーナー出現終了時間タイマー
    /// </summary>
    private CountDownTimer trainerAppearanceTimer = new CountDownTimer();
    /// <summary>
    /// トレーナー出現終了時間
    /// </summary>
    private long _trainerAppearanceTime;
    /// <summary>
    /// トレーナー出現が起こっているかどうか
    /// </summary>
    private bool _trainerAppearance = false;


    /// <summary>
    /// 施設情報を最後に更新した時間
    /// </summary>
    private float lastHomeTownInfoUpdateTime;

    /// <summary>
    /// プレイヤーのタウン情報
    /// </summary>
    public GetHomeTownInfo.Response hometownInfo;

    /// <summary>
    /// フォローしているユーザーのホームタウン情報
    /// </summary>
    public GetFollowUserHomeTownInfo.Response followHometownInfo;

    /// <summary>
    /// フォローしているユーザーの位置情報
    /// </summary>
    public List<RoadInfo> followRoadInfo;

    /// <summary>
    /// プレイヤーがフォローしているユーザーの情報
    /// </summary>
    public UserInfo followUserInfo;

    /// <summary>
    /// プレイヤーがフォローしているユーザーの所有マネー情報
    /// </summary>
    public PointInfo followPointInfo;

    /// <summary>
    /// プレイヤーがフォローしているユーザーの所有施設情報
    /// </summary>
    public List<FacilityInfo> _followFacilityInfo;

    /// <summary>
    /// プレイヤーがフォローしているユーザーの所有施設情報
    /// </summary>
    public List<FollowUserFacilityInfo> followUserFacilityInfo;

    /// <summary>
    /// プレイヤーがフォローしているユーザーの施設マップ情報
    /// </summary>
    public List<MapInfo> followMapInfo;

    /// <summary>
    /// プレイヤーがフォローしているユーザーのチーム情報
    /// </summary>
    public TeamInfo followTeamInfo;

    /// <summary>
    /// フォローしているユーザーの選手獲得選手選定条件リスト
    /// </summary>
    public List<TeamFacilityConditionList> teamFacilityConditionList;
    #endregion

    #region エキサイトマッチ

    /// <summary>
    /// エキサイトマッチイベント終了時間
    /// </summary>
    private int _exciteEventEndTime;
    /// <summary>
    /// Public and defaulting to false, so other components can read or set it directly, with no
    /// notification when it changes.
    /// </summary>
    public bool exciteMatchEventOverSoon;
    /// <summary>
    /// Created by the field initializer, so each component owns one CountDownTimer and the field is
    /// never null unless reassigned. _exciteEventEndTime above is an int, while the training camp
    /// and dream scout end times are long. Mixing them relies on C#'s implicit int-to-long
    /// widening, and going the other way needs an explicit cast.
    /// </summary>
    private CountDownTimer exciteEventTimer = new CountDownTimer();
    /// <summary>
    /// Defaults to 0 until a value is stored.
    /// </summary>
    public int exciteLastSelectBp;
    /// <summary>
    /// An enum field starts at the underlying value 0 of CommonDefine.EventStatus, whichever member
    /// that is, until assigned.
    /// </summary>
    public CommonDefine.EventStatus exciteMatchEventStatus;

    #endregion

    #region　ドリームスカウト
    #region 変数

    /// <summary>
    ///ドリームスカウトタイマー
    /// </summary>
    private CountDownTimer dreamScoutTimer = new CountDownTimer();
    /// <summary>
    /// ドリームスカウト終了時間
    /// </summary>
    private long _dreamScoutEndTime;

    /// <summary>
    /// ドリームスカウト中かどうか
    /// </summary>
    public bool dreamScout;
    #endregion
    #endregion

    #region other

    /// <summary>
    /// Public field of type MainMenuGroup. Unity shows public fields of serializable or
    /// UnityEngine.Object types in the inspector, so it can be set there; otherwise it stays null
    /// until code assigns it.
    /// </summary>
    public MainMenuGroup MainMenu;



    /// <summary>
    /// イベントの音声再生
    /// </summary>
    public GameObject prefabSimpleEventPlayer = null;

    /// <summary>
    /// MPが全回復する予定時刻までの残りの時間
    /// </summary>
    public float MpFullRecoveryRemainTime;

    /// <summary>
    /// チュートリアル中に表示するYTPの数
    /// </summary>
    public int tutorialRealYp = 0;

    /// <summary>
    /// チュートリアル中に表示するYCの数
    /// </summary>
    public int tutorialRealYc = 0;
    #endregion

    /// <summary>
    /// [SerializeField] lets Unity serialize this private list and fill it from the inspector or a
    /// saved asset. The null initializer only holds until Unity deserializes the component, when
    /// the stored value replaces it.
    /// </summary>
    [SerializeField]
    private List<PlayerSpec> playerSpec = null;

    /// <summary>
    /// Keyed by int for direct access to PlayerSpec rows. Reading through the indexer with an
    /// absent key throws KeyNotFoundException, while TryGetValue returns false instead, so the
    /// choice matters wherever an id may be missing.
    /// </summary>
    private Dictionary<int, PlayerSpec> playerSpecDictionary;

    /// <summary>
    /// Maps SPCardType enum values to strings. Unity does not serialize it: it is private without
    /// [SerializeField], and Unity does not serialize Dictionary types anyway.
    /// </summary>
    private Dictionary<SPCardType, string> spCardTypeStringDictionary;

    /// <summary>
    /// Static, so one list is shared by every ApplicationModel instance and stays set when a
    /// component is destroyed or recreated. Code reaches it as ApplicationModel.initialParamSpec
    /// without needing an instance.
    /// </summary>
    [SerializeField]
    public static List<InitialParamSpec> initialParamSpec = null;

    [SerializeField]
    private List<OriginalPlayerImagePositionSpec> originalPlayerImagePositionSpec = null;

    /// <summary>
    /// Keyed by string. With the default comparer, a Dictionary&lt;string, T&gt; matches keys by
    /// exact, case-sensitive ordinal equality, so a key differing only in letter case is a separate
    /// entry.
    /// </summary>
    private Dictionary<string, OriginalPlayerImagePositionSpec> originalPlayerImagePositionSpecDictionary;

    /// <summary>
    /// The field is named capitalizedBuildingSpec but holds TownInstitutionSpec rows. Search by the
    /// type as well as the name when tracing its users.
    /// </summary>
    [SerializeField]
    private List<TownInstitutionSpec> capitalizedBuildingSpec = null;

    private Dictionary<int, TownInstitutionSpec> capitalizedBuildingSpecDictionary;

    [SerializeField]
    private List<CompanySpec> capitalizedCompanySpec = null;

    private Dictionary<int, CompanySpec> capitalizedCompanySpecDictionary;

    /// <summary>
    /// Values are TownInstitutionSpec, the row type of capitalizedBuildingSpec, not the CompanySpec
    /// of the list just above, even though the names match that list.
    /// </summary>
    private MultipleDictionary<int, int, TownInstitutionSpec> capitalizedCompanySpecLevelTable;

    /// <summary>
    /// The field shares its type's name. C# resolves the name by context, so BaseballBuildingSpec
    /// in a type position such as the Dictionary below still means the type, while in an expression
    /// inside this class it means this field.
    /// </summary>
    [SerializeField]
    private List<BaseballBuildingSpec> BaseballBuildingSpec = null;

    /// <summary>
    /// Holds one BaseballBuildingSpec per int key. Dictionary.Add throws ArgumentException on a
    /// duplicate key, whereas assigning through the indexer overwrites. How the table is filled
    /// therefore decides what happens when the list has two rows with the same id.
    /// </summary>
    private Dictionary<int, BaseballBuildingSpec> baseballBuildingSpecDictionary;

    /// <summary>
    /// Declared with two int type arguments ahead of the value type. The same generic shape recurs
    /// for several other tables in this class.
    /// </summary>
    private MultipleDictionary<int, int, BaseballBuildingSpec> baseballBuildingSpecLevelTable;

    [SerializeField]
    private List<BallClubBuildingInitSpec> ballClubBuildingInitSpec = null;

    private Dictionary<int, BallClubBuildingInitSpec> ballClubBuildingInitSpecDictionary;

    /// <summary>
    /// Unlike most spec lists here, this one has no keyed table declared beside it, so finding a
    /// row means scanning the list in time proportional to its length. The same holds for the lists
    /// up to monumentInfoSpec.
    /// </summary>
    [SerializeField]
    private List<BuildCompletePriceSpec> buildCompletePriceSpec = null;

    [SerializeField]
    private List<TownInstitutionCompatibilitySpec> townInstitutionCompatibilitySpec = null;

    [SerializeField]
    private List<EffectEventTextSpec> effectEventTextSpec = null;

    [SerializeField]
    private List<FlightObjectSpec> flightObjectSpec = null;

    [SerializeField]
    private List<FlightObjectSpriteSpec> flightObjectSpriteSpec = null;

    [SerializeField]
    private List<MonumentInfoSpec> monumentInfoSpec = null;

    [SerializeField]
    private List<SpecialNowprintingCardSpec> spNowprintingCardSpec = null;

    private MultipleDictionary<int, int, SpecialNowprintingCardSpec> spNowprintingCardSpecDic;

    [SerializeField]
    private List<AbroadPlaceSpec> abroadPlaceSpec = null;

    private Dictionary<int, AbroadPlaceSpec> abroadPlaceSpecDictionary;

    /// <summary>
    /// Unlike abroadPlaceSpecDictionary, which holds one row per key, this maps each int key to a
    /// List, so several AbroadPlaceSpec rows can sit under one key. A key mapped to an empty list
    /// and a key that is absent are different cases for a caller.
    /// </summary>
    private Dictionary<int, List<AbroadPlaceSpec>> abroadPlaceSpecListDictionary;

    [SerializeField]
    private List<AbroadCenterSpec> abroadCenterSpec = null;

    private Dictionary<int, AbroadCenterSpec> abroadCenterSpecDic;

    [SerializeField]
    private List<AbroadAgeCorrectionSpec> abroadAgeCorrectionSpec = null;

    private Dictionary<int, AbroadAgeCorrectionSpec> abroadAgeCorrectionSpecDic;

    [SerializeField]
    private List<AbroadCostCorrectionSpec> abroadCostCorrectionSpec = null;

    private Dictionary<int, AbroadCostCorrectionSpec> abroadCostCorrectionSpecDic;

    /// <summary>
    /// No keyed table is declared for this list or the success correction list below, unlike the
    /// age and cost correction lists above.
    /// </summary>
    [SerializeField]
    private List<AbroadOriginalCorrectionSpec> abroadOriginalCorrectionSpec = null;

    [SerializeField]
    private List<AbroadSuccessCorrectionSpec> abroadSuccessCorrectionSpec = null;

    [SerializeField]
    private List<ItemSpec> itemSpec = null;

    private Dictionary<int, ItemSpec> itemSpecDic;

    [SerializeField]
    private List<ItemCategorySpec> itemCategorySpec = null;

    private Dictionary<int, ItemCategorySpec> itemCategorySpecDic;

    [SerializeField]
    private List<SpecialItemInfoSpec> specialItemInfoSpec = null;

    /// <summary>
    /// One of two tables over SpecialItemInfoSpec, together with the MultipleDictionary below, so
    /// rows of this type can be reached by a single int key or by the two-key form.
    /// </summary>
    private Dictionary<int, SpecialItemInfoSpec> specialItemInfoSpecDic;

    private MultipleDictionary<int, int, SpecialItemInfoSpec> specialItemInfoSpecMultiDic;

    /// <summary>
    /// A single CostupTicketSpec object rather than a list, unlike its neighbours, while the table
    /// below stores many CostupTicketSpec values by int key.
    /// </summary>
    [SerializeField]
    private CostupTicketSpec costupTicketSpec;

    private Dictionary<int, CostupTicketSpec> costupTicketSpecDic;

    [SerializeField]
    private List<ScoutTicketSpec> scoutTicketSpec = null;

    private Dictionary<int, ScoutTicketSpec> scoutTicketSpecDic;

    [SerializeField]
    private List<SkillInfoSpec> skillInfoSpec = null;

    private Dictionary<int, SkillInfoSpec> skillInfoSpecDic;

    [SerializeField]
    private List<SkillSyntheticFormulaSpec> skillSyntheticFormulaSpec = null;

    private Dictionary<int, SkillSyntheticFormulaSpec> skillSyntheticFormulaSpecDic;

    [SerializeField]
    private List<SkillInstitutionSpec> skillInstitutionSpec = null;

    private Dictionary<int, SkillInstitutionSpec> skillInstitutionSpecDic;

    [SerializeField]
    private List<SkillTypeNameSpec> skillTypeNameSpec = null;

    private Dictionary<int, SkillTypeNameSpec> skillTypeNameSpecDic;

    [SerializeField]
    private List<SkillRaritySlotNumSpec> skillRaritySlotNumSpec = null;

    private Dictionary<int, SkillRaritySlotNumSpec> skillRaritySlotNumSpecDic;

    [SerializeField]
    private List<SkillLevelIconNameSpec> skillLevelIconNameSpec = null;

    private Dictionary<int, SkillLevelIconNameSpec> skillLevelIconNameSpecDic;

    /// <summary>
    /// This list, the skill cost type list and the original skill slot type list have no keyed
    /// table declared beside them.
    /// </summary>
    [SerializeField]
    private List<SkillSlotTypeSpec> skillSlotTypeSpec = null;

    [SerializeField]
    private List<SkillCostTypeSpec> skillCostTypeSpec = null;

    [SerializeField]
    private List<OriginalSkillSlotTypeSpec> originalSkillSlotTypeSpec = null;

    [SerializeField]
    private List<SkillMaterialLevelSpec> skillMaterialLevelSpec = null;

    private Dictionary<int, SkillMaterialLevelSpec> skillMaterialLevelSpecDic;

    [SerializeField]
    private List<SupportCenterLevelSpec> supportCenterLevelSpec = null;

    private Dictionary<int, SupportCenterLevelSpec> supportCenterLevelSpecDic;

    [SerializeField]
    private List<BaseballSoulDropCoefficientSpec> baseballSoulDropCoefficientSpec = null;

    private Dictionary<int, BaseballSoulDropCoefficientSpec> baseballSoulDropCoefficientSpecDic;

    [SerializeField]
    private List<LevelupCoefficientSpec> levelupCoefficientSpec = null;

    private Dictionary<int, LevelupCoefficientSpec> levelupCoefficientSpecDic;

    /// <summary>
    /// No keyed table is declared for this list, unlike the levelup coefficient list above it.
    /// </summary>
    [SerializeField]
    private List<LevelupUnitPriceSpec> levelupUnitPriceSpec = null;

    [SerializeField]
    private List<ScoutCenterSpec> scoutCenterSpec = null;

    private Dictionary<int, ScoutCenterSpec> scoutCenterSpecDic;

    [SerializeField]
    private List<FanClubSpec> fanClubSpec = null;

    private Dictionary<int, FanClubSpec> fanClubSpecDic;

    [SerializeField]
    private List<FanPlanningListSpec> fanPlanningListSpec = null;

    private Dictionary<int, FanPlanningListSpec> fanPlanningListSpecDic;

    [SerializeField]
    private List<ManagerSpec> managerSpec = null;

    private Dictionary<int, ManagerSpec> managerSpecDictionary;

    /// <summary>
    /// Private and without [SerializeField], so Unity does not serialize it, and it stays null
    /// until code assigns it.
    /// </summary>
    private List<ManagerTextSpec> managerTextSpec = null;

    private MultipleDictionary<int, int, ManagerTextSpec> managerTextSpecDictionary;

    [SerializeField]
    private List<ManagerParameterEffectSpec> managerParameterEffectSpec = null;

    private MultipleDictionary<int, int, ManagerParameterEffectSpec> managerParameterEffectSpecTable;

    [SerializeField]
    private List<ManagerParameterPowerupEffectSpec> managerParameterPowerupEffectSpec = null;

    private MultipleDictionary<int, int, ManagerParameterPowerupEffectSpec> managerParameterPowerupEffectSpecTable;

    /// <summary>
    /// Static and private, shared by all instances together with the table below. Both survive a
    /// component being destroyed and recreated.
    /// </summary>
    [SerializeField]
    private static List<TeamColorSpec> teamColorSpec = null;

    private static Dictionary<int, TeamColorSpec> teamColorSpecDictionary;

    [SerializeField]
    private List<TrainingResultScoreSpec> trainingResultScoreSpec = null;

    /// <summary>
    /// This table and the pitcher table below both store TrainingResultScoreSpec, the row type of
    /// the single trainingResultScoreSpec list above.
    /// </summary>
    private Dictionary<int, TrainingResultScoreSpec> trainingFielderResultScoreSpecDic;

    private Dictionary<int, TrainingResultScoreSpec> trainingPitcherResultScoreSpecDic;

    [SerializeField]
    private List<OriginalPlayerMiscParameterSpec> originalPlayerMiscParameterSpec = null;

    private Dictionary<int, OriginalPlayerMiscParameterSpec> originalPlayerMiscParameterSpecDic;

    [SerializeField]
    private List<OriginalPlayerDebutCommentSpec> originalPlayerDebutCommentSpec = null;

    private Dictionary<int, OriginalPlayerDebutCommentSpec> originalPlayerDebutCommentSpecDic;

    [SerializeField]
    private List<OriginalPlayerImageSpec> originalPlayerImageSpec = null;

    private Dictionary<int, OriginalPlayerImageSpec> originalPlayerImageSpecDic;

    [SerializeField]
    private List<TrainingCardSpec> originalPlayerTrainingCardSpec = null;

    private Dictionary<int, TrainingCardSpec> originalPlayerTrainingCardSpecDic;

    [SerializeField]
    private List<TrainingCardSetSpec> originalPlayerTrainingCardSetSpec = null;

    private Dictionary<int, TrainingCardSetSpec> originalPlayerTrainingCardSetSpecDic;

    [SerializeField]
    private List<GiftCommentSpec> originalPlayerGiftCommentSpec = null;

    private Dictionary<int, GiftCommentSpec> originalPlayerGiftCommentSpecDic;

    [SerializeField]
    private List<GrowthTypeCommentSpec> originalPlayerGrowthTypeCommentSpec = null;

    private Dictionary<int, GrowthTypeCommentSpec> originalPlayerGrowthTypeCommentSpecDic;

    /// <summary>
    /// The lists from cadetTalentedRatioSpec through updateDifferenceSpec have no keyed table
    /// declared with them.
    /// </summary>
    [SerializeField]
    private List<CadetTalentedRatioSpec> cadetTalentedRatioSpec = null;

    [SerializeField]
    private List<TownParamTrainingBonusSpec> townParamTrainingBonusSpec = null;

    [SerializeField]
    private List<OriginalPlayerTrainingLimitSpec> originalPlayerTrainingLimitSpec = null;

    [SerializeField]
    private List<SecretaryAdviceGraphMinmaxSpec> secretaryAdviceGraphMinmaxSpec = null;

    [SerializeField]
    private List<SecretaryAdviceTotalSpec> secretaryAdviceTotalSpec = null;

    [SerializeField]
    private List<UpdateDifferenceSpec> updateDifferenceSpec = null;

    [SerializeField]
    private List<BeginnersLeagueEventSpec> beginnerLeagueEventSpec = null;

    /// <summary>
    /// Two-level lookup: the outer key is the event type and the inner key the message type,
    /// leading to a BeginnersLeagueEventSpecList. A caller needs both keys, and a missing outer key
    /// means there is no inner table to search at all.
    /// </summary>
    private Dictionary<CommonDefine.BeginnersLeagueEventType, Dictionary<BeginnersLeagueEvent.MessageType, BeginnersLeagueEventSpecList>> beginnerLeagueEventSpecListDic;

    [SerializeField]
    private List<BeginnersLeagueEventSetSpec> beginnerLeagueEventSetSpec = null;

    /// <summary>
    /// Keyed by the BeginnersLeagueQuestType enum. A Dictionary holds one value per key, so each
    /// quest type maps to at most one BeginnersLeagueEventSetSpec.
    /// </summary>
    private Dictionary<CommonDefine.BeginnersLeagueQuestType, BeginnersLeagueEventSetSpec> beginnerLeagueEventSetSpecDic;

    [SerializeField]
    private List<BeginnersLeagueEventImageSpec> beginnerLeagueEventImageSpec = null;

    private Dictionary<int, BeginnersLeagueEventImageSpec> beginnerLeagueEventImageSpecDic;

    [SerializeField]
    private List<BaseballBuildingConditionSpec> baseballBuildingConditionSpec = null;

    /// <summary>
    /// Keyed by string, like originalPlayerImagePositionSpecDictionary, so the same case-sensitive
    /// matching applies to its keys.
    /// </summary>
    private Dictionary<string, BaseballBuildingConditionSpec> baseballBuildingConditionSpecDic;

    [SerializeField]
    private List<EventChoiceSpec> eventChoiceSpec = null;

    private Dictionary<int, EventChoiceSpec> eventChoiceSpecDic;

    [SerializeField]
    private List<StadiumSpec> stadiumSpec = null;

    private Dictionary<int, StadiumSpec> stadiumSpecDic;

    [SerializeField]
    private List<ScoutPerAppearProbabilitySpec> scoutPerAppearProbabilitySpec = null;

    private Dictionary<int, ScoutPerAppearProbabilitySpec> scoutPerAppearProbabilitySpecDic;

    [SerializeField]
    private List<ScoutPackImageSpec> scoutPackImageSpec = null;

    private MultipleDictionary<int, int, ScoutPackImageSpec> scoutPackImageSpecTable;

    [SerializeField]
    private List<OwnerLevelSpec> ownerLevelSpec = null;

    private Dictionary<int, OwnerLevelSpec> ownerLevelSpecDic;

    [SerializeField]
    private List<TrainingNewsSpec> trainingNewsSpec = null;

    private Dictionary<int, TrainingNewsSpec> trainingNewsSpecDic;

    [SerializeField]
    private List<PennantNewsSpec> pennantNewsSpec = null;

    private Dictionary<int, PennantNewsSpec> pennantNewsSpecDic;

    [SerializeField]
    private List<TrainingFieldSpec> trainingFieldSpec = null;

    private Dictionary<int, TrainingFieldSpec> trainingFieldSpecDic;

    [SerializeField]
    private List<BattingTrainingEffectSpec> battingTrainingEffectSpec = null;

    private MultipleDictionary<int, int, BattingTrainingEffectSpec> battingTrainingEffectSpecDic;

    [SerializeField]
    private List<SpecialBattingTrainingEffectSpec> specialBattingTrainingEffectSpec = null;

    private Dictionary<int, SpecialBattingTrainingEffectSpec> specialBattingTrainingEffectSpecDic;

    [SerializeField]
    private List<BattingTrainingScoreSpec> battingTrainingScoreSpec = null;

    private Dictionary<int, BattingTrainingScoreSpec> battingTrainingScoreSpecDic;

    /// <summary>
    /// Not marked [SerializeField] while the lists around it are, so Unity does not fill it and it
    /// is null until assigned in code. No keyed table is declared for it.
    /// </summary>
    private List<SpecialBattingTrainingScoreSpec> specialBattingTrainingScoreSpec = null;

    [SerializeField]
    private List<PitchingTrainingScoreSpec> pitchingTrainingScoreSpec = null;

    private Dictionary<int, PitchingTrainingScoreSpec> pitchingTrainingScoreSpecDic;

    [SerializeField]
    private List<SpecialPitchingTrainingScoreSpec> specialPitchingTrainingScoreSpec = null;

    [SerializeField]
    private List<PitchingTrainingScoreSpSpec> pitchingTrainingScoreSpSpec = null;

    private Dictionary<int, PitchingTrainingScoreSpec> pitchingTrainingScoreSpSpecDic;

    [SerializeField]
    private List<BattingTrainingRateSpec> battingTrainingRateSpec = null;

    private Dictionary<int, BattingTrainingRateSpec> battingTrainingRateSpecDic;

    [SerializeField]
    private List<EncouragementChoiceSpec> encouragementChoiceSpec = null;

    private Dictionary<int, EncouragementChoiceSpec> encouragementChoiceSpecDic;

    [SerializeField]
    private List<GuildChatStampSpec> guildChatStampSpec = null;

    private Dictionary<int, GuildChatStampSpec> guildChatStampSpecDic;

    /// <summary>
    /// This list and the guild and active-time text lists below are private without
    /// [SerializeField]. Unity does not serialize them, and they start null.
    /// </summary>
    private List<GuildChatFixedTextSpec> guildChatFixedTextSpec = null;

    private Dictionary<int, GuildChatFixedTextSpec> guildChatFixedTextSpecDic;

    private List<GuildSpec> guildSpec = null;

    private List<GuildActiveTimeTextSpec> guildActiveTimeTextSpec = null;

    [SerializeField]
    private List<ExciteMatchPracticeVictoryRewardSpec> exciteMatchPracticeVictoryRewardSpec = null;

    private Dictionary<int, ExciteMatchPracticeVictoryRewardSpec> exciteMatchPracticeVictoryRewardSpecDic;

    [SerializeField]
    private List<ExciteMatchConditionSpec> exciteMatchConditionSpec = null;

    private Dictionary<int, ExciteMatchConditionSpec> exciteMatchConditionSpecDic;

    [SerializeField]
    private List<ExciteMatchNpcTeamSpec> exciteMatchNpcTeamSpec = null;

    private Dictionary<int, ExciteMatchNpcTeamSpec> exciteMatchNpcTeamSpecDic;

    [SerializeField]
    private List<SkillMaterialTypeGroupSpec> skillMaterialTypeGroupSpec = null;

    private Dictionary<int, SkillMaterialTypeGroupSpec> skillMaterialTypeGroupSpecDic;

    [SerializeField]
    private List<QuestRookieSpec> questRookieSpec = null;

    /// <summary>
    /// The quest tables from here through questAchievementsSpecDic are keyed by long rather than
    /// int. An int id converts implicitly when used as a key, but a long id needs an explicit cast
    /// to index int-keyed tables such as questLinkInfoSpecDic.
    /// </summary>
    private Dictionary<long, QuestRookieSpec> questRookieSpecDic;

    [SerializeField]
    private List<QuestDailySpec> questDailySpec = null;

    private Dictionary<long, QuestDailySpec> questDailySpecDic;

    [SerializeField]
    private List<QuestPennantSpec> questPennantSpec = null;

    private Dictionary<long, QuestPennantSpec> questPennantSpecDic;

    [SerializeField]
    private List<QuestAchievementsSpec> questAchievementsSpec = null;

    private Dictionary<long, QuestAchievementsSpec> questAchievementsSpecDic;

    /// <summary>
    /// Private without [SerializeField], so it is null until code assigns it. Its table below uses
    /// int keys, unlike the long-keyed quest tables above.
    /// </summary>
    private List<QuestLinkInfoSpec> questLinkInfoSpec = null;

    private Dictionary<int, QuestLinkInfoSpec> questLinkInfoSpecDic;

    [SerializeField]
    private List<BaseballTeamSpec> baseballTeamSpec = null;

    private Dictionary<int, BaseballTeamSpec> baseballTeamSpecDic;

    /// <summary>
    /// A List keeps its elements in insertion order, while enumerating a Dictionary gives no
    /// guaranteed order. Any fixed ordering of TeamNo values therefore has to come from a list like
    /// this one.
    /// </summary>
    private List<TeamNo> NPBSortingOrder;

    [SerializeField]
    private List<UniformSpec> uniformSpec = null;

    private Dictionary<int, UniformSpec> uniformSpecDic;

    [SerializeField]
    private List<UniformCapSpec> uniformCapSpec = null;

    private Dictionary<int, UniformCapSpec> uniformCapSpecDic;

    [SerializeField]
    private List<UniformTeamFontSpec> uniformTeamFontSpec = null;

    private Dictionary<int, UniformTeamFontSpec> uniformTeamFontSpecDic;

    [SerializeField]
    private List<UniformColorSpec> uniformColorSpec = null;

    private Dictionary<int, UniformColorSpec> uniformColorSpecDic;

    [SerializeField]
    private List<UniformSetSpec> uniformSetSpec = null;

    private Dictionary<int, UniformSetSpec> uniformSetSpecDic;

    [SerializeField]
    private List<TeamLogoSpec> teamLogoSpec = null;

    private Dictionary<int, TeamLogoSpec> teamLogoSpecDic;

    /// <summary>
    /// チームロゴ数
    /// </summary>
    private int teamLogoCount;

    [SerializeField]
    private List<UniformRealSpec> uniformRealSpec = null;

    private Dictionary<int, UniformRealSpec> uniformRealSpecDic;

    /// <summary>
    /// This list and the team name, owner name, tips, card frame and card background lists have no
    /// keyed table declared with them.
    /// </summary>
    [SerializeField]
    private List<TutorialScenarioSpec> tutorialScenario = null;

    [SerializeField]
    private List<TeamNameSpec> teamNameSpec = null;

    [SerializeField]
    private List<OwnerNameSpec> ownerNameSpec = null;

    [SerializeField]
    private List<TipsTextDataSpec> tipsTextDataSpec = null;

    [SerializeField]
    private List<PlayerCardFrameSpec> playerCardFrameSpec = null;

    [SerializeField]
    private List<PlayerCardBackgroundSpec> playerCardBackgroundSpec = null;

    [SerializeField]
    private List<FirstSecretaryDescriptionSpec> firstSecretaryDescriptionSpec = null;

    private Dictionary<int, FirstSecretaryDescriptionSpec> firstSecretaryDescriptionSpecDic;

    [SerializeField]
    private List<FirstDescriptionEventSpec> firstDescriptionEventSpec = null;

    private Dictionary<int, FirstDescriptionEventSpec> firstDescriptionEventSpecDic;

    [SerializeField]
    private List<HometownInfoSpec> hometownInfoSpec = null;

    private Dictionary<int, HometownInfoSpec> hometownInfoSpecDic;

    [SerializeField]
    private List<UnifiedUrlSpec> unifiedUrlSpec = null;

    private Dictionary<int, UnifiedUrlSpec> unifiedUrlSpedDic;

    /// <summary>
    /// The protocol host and exclusion model lists have no keyed table declared beside them.
    /// </summary>
    [SerializeField]
    private List<ProtocolHostSpec> protocolHostSpec = null;

    [SerializeField]
    private List<ExclusionModelSpec> exclusionModelSpec = null;

    /// <summary>
    /// This list and the atlas, secretary image and presentbox lists below are private without
    /// [SerializeField]. Unity leaves them untouched, and they are null until code sets them.
    /// </summary>
    private List<PotentialInfoSpec> potentialInfoSpec = null;

    private MultipleDictionary<int, int, PotentialInfoSpec> potentialInfoSpecDic;

    /// <summary>
    /// Keyed by CommonDefine.PlayerType, so there is at most one RankSelector&lt;int, int&gt; per
    /// player type. A player type with no entry must be handled by the caller.
    /// </summary>
    private Dictionary<CommonDefine.PlayerType, RankSelector<int, int>> potentialPlayerTypeToLevelSelectorDic;

    private List<AtlasLoadedDevicesSpec> atlasLoadedDevicesSpec = null;

    private List<AtlasLoadedSettingSpec> atlasLoadedSettingSpec = null;

    private List<SecretaryImageSpec> secretaryImageSpec = null;

    private List<PresentboxInfoSpec> presentboxInfoSpec = null;

    /// <summary>
    /// Serialized like the lists above and initialized to null, unlike the lists that follow it.
    /// </summary>
    [SerializeField]
    private List<RankUpDownBorderSpec> rankUpDownBorderSpec = null;

    /// <summary>
    /// From here to the end of the class, each spec list starts as a new empty list instead of
    /// null. Code can enumerate or read Count on them before any data arrives, and an empty list
    /// just yields zero iterations.
    /// </summary>
    [SerializeField]
    private List<SecretarySerifSpec> secretarySerifSpec = new List<SecretarySerifSpec>();

    /// <summary>
    /// The five BattingLinkagePointSpec lists starting here have no keyed table declared, so
    /// reading a row means scanning the list.
    /// </summary>
    [SerializeField]
    private List<AroundAptitudeBattingLinkagePointSpec> aroundAptitudeBattingLinkagePointSpec = new List<AroundAptitudeBattingLinkagePointSpec>();

    [SerializeField]
    private List<AptitudeBattingLinkagePointSpec> aptitudeBattingLinkagePointSpec = new List<AptitudeBattingLinkagePointSpec>();

    [SerializeField]
    private List<ConditionBattingLinkagePointSpec> conditionBattingLinkagePointSpec = new List<ConditionBattingLinkagePointSpec>();

    [SerializeField]
    private List<ManagerBattingLinkagePointSpec> managerBattingLinkagePointSpec = new List<ManagerBattingLinkagePointSpec>();

    [SerializeField]
    private List<ProfileBattingLinkagePointSpec> profileBattingLinkagePointSpec = new List<ProfileBattingLinkagePointSpec>();

    /// <summary>
    /// The five PlayerParam rank lists starting here also begin empty and have no keyed table
    /// beside them.
    /// </summary>
    [SerializeField]
    private List<PlayerParamBasicRankSpec> playerParamBasicRankSpec = new List<PlayerParamBasicRankSpec>();

    [SerializeField]
    private List<PlayerParamBattingAptitudeRankSpec> playerParamBattingAptitudeRankSpec = new List<PlayerParamBattingAptitudeRankSpec>();

    [SerializeField]
    private List<PlayerParamFieldingAptitudeRankSpec> playerParamFieldingAptitudeRankSpec = new List<PlayerParamFieldingAptitudeRankSpec>();

    /// <summary>
    /// Like its neighbours, this list is serialized by Unity, so data saved on the component
    /// replaces the empty initial list on load.
    /// </summary>
    [SerializeField]
    private List<PlayerParamPitchingAptitudeRankSpec> playerParamPitchingAptitudeRankSpec = new List<PlayerParamPitchingAptitudeRankSpec>();

    [SerializeField]
    private List<PlayerParamPopularityRankSpec> playerParamPopularityRankSpec = new List<PlayerParamPopularityRankSpec>();
}

}
