/*
 * Declares plain data classes that hold values as public fields, with no constructors, properties
 * or methods apart from one nested enum and two constants. Each class is marked
 * [System.Serializable] so a serializer can fill it field by field. Classes nest one another:
 * HitInfo holds lists of HitPlayerInfo and HitManagerInfo, and those hold PlayerInfo and
 * ManagerStatus objects. A name-matching serializer binds to these exact field spellings, so names
 * such as afrerStatus, orverlapCount and replaseRepeatType must stay as written. No class
 * validates or derives anything, so flags, ranges and times keep the values they were given.
 */
namespace Zentenix.ProtocolService.Param
{
    /// <summary>
    /// Pairs one rank with its rewards. RankingRewardInfo further down covers a span of ranks with
    /// rankBegin and rankEnd instead of a single rank.
    /// </summary>
    [System.Serializable]
    public class GvgRankingRewardInfo {
        public int rank;
        /// <summary>
        /// The list is a reference and stays null until something assigns it, so check it before
        /// iterating.
        /// </summary>
        public System.Collections.Generic.List<RewardInfo> rewardItemList;
    }

    [System.Serializable]
    public class GvgResultInfo {
        /// <summary>
        /// startAt and endAt are raw strings that nothing here parses, so comparing or ordering
        /// times needs the caller to convert them first.
        /// </summary>
        public string startAt;
        public string endAt;
        public int rank;
        public int winNum;
        /// <summary>
        /// gp is a long while rank and winNum are ints, so storing gp in an int needs an explicit
        /// cast, which can drop the high bits.
        /// </summary>
        public long gp;
    }

    /// <summary>
    /// totalYp is its own field next to baseYp and the two double rates. Nothing here computes it
    /// from them, so changing one field leaves the others as they were.
    /// </summary>
    [System.Serializable]
    public class GvgYpInfo {
        public int baseYp;
        public double gpBonusRate;
        public double boostTimeRate;
        public int totalYp;
    }

    /// <summary>
    /// The two lists are independent: either may be null or empty on its own, and their lengths are
    /// not linked.
    /// </summary>
    [System.Serializable]
    public class HitInfo {
        public System.Collections.Generic.List<HitPlayerInfo> hitPlayerInfo;
        public System.Collections.Generic.List<HitManagerInfo> hitManagerInfo;
    }

    [System.Serializable]
    public class HitManagerInfo {
        public int managerId;
        public int compStatus;
        public bool isNew;
        /// <summary>
        /// beforeStatus and afrerStatus are two separate ManagerStatus objects. Comparing the same
        /// field in each, for example powerupCount 2 against 3, shows how they differ. Nothing here
        /// keeps the two consistent.
        /// </summary>
        public ManagerStatus beforeStatus;
        public ManagerStatus afrerStatus;
    }

    /// <summary>
    /// HitScoutPlayerInfo below has the same compStatus, player, evolutionPlayer and hitPlayer
    /// layout, but it uses ScoutPlayerInfo instead of PlayerInfo. Code that handles both cannot
    /// share one type without copying fields across.
    /// </summary>
    [System.Serializable]
    public class HitPlayerInfo {
        public int compStatus;
        public bool isNew;
        public PlayerInfo player;
        /// <summary>
        /// player, evolutionPlayer and hitPlayer are three independent references, and any of them
        /// may be null if not set.
        /// </summary>
        public PlayerInfo evolutionPlayer;
        public PlayerInfo hitPlayer;
    }

    [System.Serializable]
    public class HitScoutPlayerInfo {
        public int compStatus;
        public ScoutPlayerInfo player;
        public ScoutPlayerInfo evolutionPlayer;
        public ScoutPlayerInfo hitPlayer;
    }

    /// <summary>
    /// Holds a compatibility type and the town item it applies to.
    /// </summary>
    [System.Serializable]
    public class HomeTownCompatibilityEffect {
        /// <summary>
        /// Values of type: a plus (good compatibility) effect is 0 and a minus one 1, the same
        /// numbers as Define.CompatibilityType.
        /// </summary>
        public enum FillColorType {
            Plus = 0,
            Minus = 1,
        }

        /// <summary>
        /// type is a plain int, not FillColorType, so reading it needs a cast such as
        /// (HomeTownCompatibilityEffect.FillColorType)effect.type. C# does not check enum casts, so
        /// a value of 2 gives an unnamed enum value rather than an error.
        /// </summary>
        public int type;
        /// <summary>
        /// townItemId is a long, so matching it against an int id needs a widening or explicit
        /// conversion.
        /// </summary>
        public long townItemId;
    }

    [System.Serializable]
    public class HomeTownFacility {
        public int facilityId;
        public long townItemId;
        public int facilityType;
        public string explanation;
        /// <summary>
        /// effects, facilityCompatibilities, compatibilityEffects and effectId are four separate
        /// lists. Nothing here ties them by index, so their lengths need not match.
        /// </summary>
        public System.Collections.Generic.List<Effects> effects;
        public int specialOffer;
        public System.Collections.Generic.List<FacilityCompatibility> facilityCompatibilities;
        public System.Collections.Generic.List<CompatibilityEffect> compatibilityEffects;
        public int offerYp;
        public System.Collections.Generic.List<int> effectId;
        public int facilityStatus;
        public EventStatus eventStatus;
    }

    /// <summary>
    /// Holds only the facility list, giving a single object around it.
    /// </summary>
    [System.Serializable]
    public class HomeTownFacilityLists {
        public System.Collections.Generic.List<HomeTownFacility> homeTownFacility;
    }

    [System.Serializable]
    public class HostInfo {
        public int type;
        public string ipAddress;
    }

    /// <summary>
    /// dateTime is kept as a string. errorCode and connectType are plain ints that this class does
    /// not interpret, and message carries the text as given.
    /// </summary>
    [System.Serializable]
    public class HttpError {
        public string dateTime;
        public int errorCode;
        public string message;
        public int connectType;
    }

    /// <summary>
    /// Keeps one value per inningNo. Scores and ResultInfo further down keep two numbers (num1,
    /// num2) per entry instead.
    /// </summary>
    [System.Serializable]
    public class InningInfo {
        public int inningNo;
        public int val;
    }

    /// <summary>
    /// Has exactly the same four fields as LeagueStatus below. The two are still separate types, so
    /// one cannot be assigned to the other; converting means copying leagueId, leagueName,
    /// leagueNameId and win.
    /// </summary>
    [System.Serializable]
    public class InterLeagueStatus {
        public long leagueId;
        public string leagueName;
        public int leagueNameId;
        public int win;
    }

    [System.Serializable]
    public class ItemInfo {
        public int id;
        public int mid;
        public int num;
    }

    /// <summary>
    /// Uses snake_case field names (item_type, order_no, is_max, expiration_at), unlike most
    /// classes here, and a name-based payload must use the same spelling. is_max is an int, not a
    /// bool.
    /// </summary>
    [System.Serializable]
    public class ItemInfoList {
        public int item_type;
        public int item_id;
        public int order_no;
        public int count;
        public int is_max;
        public string text;
        public int questlink;
        public string expiration_at;
    }

    [System.Serializable]
    public class ItemList {
        public int type;
        public int itemId;
        public int count;
        public string comment;
        public string commentId;
        public string replaceValue;
        public string date;
    }

    /// <summary>
    /// order_no is only carried along. Nothing here sorts itemInfoLists by it or by the order_no of
    /// each entry.
    /// </summary>
    [System.Serializable]
    public class ItemListCategory {
        public string name;
        public int order_no;
        public System.Collections.Generic.List<ItemInfoList> itemInfoLists;
    }

    [System.Serializable]
    public class KeyWordInfo {
        public int keywordId;
        public int count;
    }

    [System.Serializable]
    public class LeagueStatus {
        public long leagueId;
        public string leagueName;
        public int leagueNameId;
        public int win;
    }

    /// <summary>
    /// MoveCost further down has the same ap, vm, mp, kyoutouStar and compTime fields, but no
    /// level, conditions or effects. compTime is a string in both.
    /// </summary>
    [System.Serializable]
    public class LevelupCost {
        public int level;
        public System.Collections.Generic.List<Conditions> conditions;
        public int ap;
        public int vm;
        public int mp;
        public int kyoutouStar;
        public string compTime;
        public System.Collections.Generic.List<Effects> effects;
    }

    /// <summary>
    /// items, todayItems and nextdayItems are three independent LoginItemInfo lists. Nothing here
    /// ties curIndex to the length of items, so check it against items.Count before indexing; a
    /// curIndex of 5 with 5 items would be out of range.
    /// </summary>
    [System.Serializable]
    public class LoginBonusinfo {
        public int type;
        public int platformType;
        public int condType;
        public int memberKind;
        public long lid;
        public string titleId;
        public int mainFlag;
        public string startAt;
        public string endAt;
        public int stopFlag;
        public string bgIconName;
        /// <summary>
        /// totalCount and nextRemainCount are delivered values, not computed from the lists here.
        /// </summary>
        public int totalCount;
        public int nextRemainCount;
        public int curIndex;
        public int priority;
        public System.Collections.Generic.List<LoginItemInfo> items;
        public string startPlatinumDateTime;
        public System.Collections.Generic.List<LoginItemInfo> todayItems;
        public System.Collections.Generic.List<LoginItemInfo> nextdayItems;
    }

    [System.Serializable]
    public class LoginItemInfo {
        public int count;
        public long rewardId;
        public int itemType;
        public int itemId;
        public int itemCount;
        public int messageId;
        public int state;
    }

    /// <summary>
    /// Every value is a count or id as given. rookieQuestId is the only long among them; the rest
    /// are ints.
    /// </summary>
    [System.Serializable]
    public class MainIconInfo {
        public int presentNum;
        public int newNoticeNum;
        public int reqFriendNum;
        public int effectInvokeNum;
        public int rookieQuestNum;
        public long rookieQuestId;
        public int followerNum;
        public int noClearDailyQuestNum;
        public int clearDailyQuestIconTime;
        public int specialScoutId;
        public int gachaNewFlag;
    }

    /// <summary>
    /// The field here is called rarity, while ManagerStatus, PlayerInfo and ScoutPlayerInfo have a
    /// field named rare. Copying between these types needs the names mapped by hand.
    /// </summary>
    [System.Serializable]
    public class ManagerCardInfo {
        public int planLineId;
        public int rarity;
        public int remaining;
        public int contractFlag;
        public int orverlapCount;
        public int powerupCount;
        /// <summary>
        /// hasFlag, contractFlag and the regist fields are ints rather than bools, so code reads
        /// them as numbers.
        /// </summary>
        public int hasFlag;
        public int fielderNum;
        public int pitcherNum;
        public int startingFielderNum;
        public int startingPitcherNum;
        public int registPennant;
        public int registExciteMatch;
        public int registGvgEvent;
        public double eventPower;
    }

    [System.Serializable]
    public class ManagerEffectInfo {
        public int managerEffectId;
        /// <summary>
        /// playerIds holds longs, matching the long playerId of PlayerInfo and MiniPlayerInfo.
        /// </summary>
        public System.Collections.Generic.List<long> playerIds;
    }

    [System.Serializable]
    public class ManagerStatus {
        public int rare;
        public int orverlapCount;
        public int powerupCount;
        public int remaining;
        public int contractFlag;
    }

    /// <summary>
    /// Holds two coordinate boxes, the map and the stadium, each given as start and end on X and Y.
    /// Nothing here checks that a start is not above its end.
    /// </summary>
    [System.Serializable]
    public class MapInfo {
        public int startY;
        public int endY;
        public int startX;
        public int endX;
        public int stadiumStartY;
        public int stadiumEndY;
        public int stadiumStartX;
        public int stadiumEndX;
    }

    /// <summary>
    /// The per-result winNum, loseNum and drawNum sit beside totalWinNum, totalLoseNum and
    /// totalDrawNum. Each is set on its own, and no total is summed here.
    /// </summary>
    [System.Serializable]
    public class MatchTeamResult {
        public long ownerId;
        public string ownerName;
        public long teamId;
        public string teamName;
        public int logo;
        public int winNum;
        public int loseNum;
        public int drawNum;
        public int totalWinNum;
        public int totalLoseNum;
        public int totalDrawNum;
        public int successive;
        public int runsScore;
        public int runsAgainst;
        public int hits;
        public int point;
        /// <summary>
        /// homerunPlayers and pitchersRelay share the PlayerNames type, while scores uses
        /// GameInningScore. Each may be null or empty on its own.
        /// </summary>
        public System.Collections.Generic.List<PlayerNames> homerunPlayers;
        public System.Collections.Generic.List<PlayerNames> pitchersRelay;
        public System.Collections.Generic.List<GameInningScore> scores;
    }

    /// <summary>
    /// exchangeableNum, possessionNum and requiredMedalNum are independent ints that nothing here
    /// checks against each other. parameters is a list of ints whose positions carry no names in
    /// this class.
    /// </summary>
    [System.Serializable]
    public class MedalPrize {
        public int prizeId;
        public string name;
        public int sortOrder;
        public string endAt;
        public int prizeType;
        public int prizeMasterId;
        public int prizeNum;
        public int requiredMedalType;
        public int requiredMedalNum;
        public int exchangeableNum;
        public int possessionNum;
        public string stockResetAt;
        public System.Collections.Generic.List<int> parameters;
    }

    /// <summary>
    /// Compact player record. Where PlayerInfo nests PlayerParam, PitcherAptitude and ReactionLevel
    /// objects, this class keeps lists of ints (pitcherAptitude, reactionLevel, capabilities and
    /// others). A payload for this type must therefore send arrays of numbers for those fields, not
    /// objects.
    /// </summary>
    [System.Serializable]
    public class MiniPlayerInfo {
        public long teamId;
        public long playerId;
        public int cardId;
        public long originalId;
        public int mainPosition;
        public int type;
        public int condition;
        public int rarity;
        public int remaining;
        public int popularity;
        public System.Collections.Generic.List<int> state;
        public int supportBonus;
        public System.Collections.Generic.List<int> pitcherAptitude;
        public System.Collections.Generic.List<int> battingOrderAptitude;
        public System.Collections.Generic.List<int> battingOrderLevel;
        public System.Collections.Generic.List<int> reactionLevel;
        public System.Collections.Generic.List<int> capabilities;
        public System.Collections.Generic.List<int> position;
        public System.Collections.Generic.List<int> battingOrder;
        public System.Collections.Generic.List<int> breakingBalls;
        public System.Collections.Generic.List<int> pitcherBreakingBallTypeList;
        public int exchange;
        public System.Collections.Generic.List<int> skills;
        public int slot;
        public System.Collections.Generic.List<SkillSlot> extendSkillList;
        /// <summary>
        /// spEffect is a list of doubles here. It is not the SpEffect class further down, which has
        /// named type and ratio fields.
        /// </summary>
        public System.Collections.Generic.List<double> spEffect;
        public int orverlapCount;
        public int powerupCount;
        public int rebirthMax;
        public int rebirthSpSoulMax;
        public int gameEventType;
        public int isEnabledEventPower;
        public int parameterEventPower;
        public int pointEventPower;
        public int potentialId;
        public int potentialLv;
        public int isLeader;
    }

    [System.Serializable]
    public class MoveCost {
        public int ap;
        public int vm;
        public int mp;
        public int kyoutouStar;
        public string compTime;
    }

    [System.Serializable]
    public class MpRecoverTicket {
        public int recoverType;
        public int count;
    }

    /// <summary>
    /// cardInfo and results are lists of doubles whose meaning depends only on position. itemList
    /// reuses RewardInfo, like the ranking reward classes.
    /// </summary>
    [System.Serializable]
    public class MvpPlayer {
        public long teamId;
        public string teamName;
        public int teamLogo;
        public long ownerId;
        public string ownerName;
        public long playerId;
        public int playerCardId;
        public long originalPlayerId;
        public System.Collections.Generic.List<double> cardInfo;
        public System.Collections.Generic.List<double> results;
        public System.Collections.Generic.List<RewardInfo> itemList;
    }

    [System.Serializable]
    public class NewsInfo {
        public int newsId;
        public System.Collections.Generic.List<WildCard> wildCards;
        public string gameDateTime;
    }

    [System.Serializable]
    public class NextGameInfo {
        public long teamId;
        public int icon;
        public int gameNum;
        public string nextTime;
        public int pennantStatusType;
    }

    /// <summary>
    /// Wraps a GvgGuildMemberInfo together with a condition and a teamId that sit outside it.
    /// </summary>
    [System.Serializable]
    public class OpponentGuildMemberInfo {
        public GvgGuildMemberInfo member;
        public int condition;
        public long teamId;
    }

    /// <summary>
    /// legendOver and originalOver are separate bools and are not computed from legend, legendMax,
    /// original or originalMax here. Updating legend alone therefore leaves legendOver unchanged.
    /// </summary>
    [System.Serializable]
    public class OrderPoint {
        public int maxcost;
        public int cost;
        public int costPlus;
        public int costPlusPlatinum;
        public int legend;
        public int legendMax;
        public bool legendOver;
        public int legendPlus;
        public int original;
        public int originalMax;
        public bool originalOver;
        /// <summary>
        /// costPlusLimit is a string and costPlusRestDays an int. Both are delivered as-is, with no
        /// conversion between them.
        /// </summary>
        public System.Collections.Generic.List<SimpleItemInfo> costPlusTickets;
        public int costPlusRestDays;
        public string costPlusLimit;
        public int team;
        public int overAge;
        public int underAge;
        public int forgin;
        public int normal;
        public int teamCount;
    }

    /// <summary>
    /// Keyed by the same long developmentId as OriginalPlayerDevelopmentInfo below, which also has
    /// a chanceTimeRemaining field of its own.
    /// </summary>
    [System.Serializable]
    public class OriginalPlayerChanceTimeInfo {
        public long developmentId;
        public int chanceTimeRemaining;
    }

    [System.Serializable]
    public class OriginalPlayerDevelopmentInfo {
        public long developmentId;
        public int status;
        public OriginalPlayerInfo playerInfo;
        public int stamina;
        /// <summary>
        /// recoverStaminaTime is a string. stamina, maxTrainingNum and restTrainingNum are plain
        /// ints, with no check here that rest stays within max.
        /// </summary>
        public string recoverStaminaTime;
        public int maxTrainingNum;
        public int restTrainingNum;
        public int isTraining;
        public int chanceTimeRemaining;
    }

    /// <summary>
    /// birthYear, birthMonth and birthDay are three separate ints with no date check, so a month of
    /// 13 passes through unchanged. Build a DateTime from them only after validating.
    /// </summary>
    [System.Serializable]
    public class OriginalPlayerInfo {
        public long originalPlayerId;
        public string familyName;
        public string firstName;
        public string familyNameKana;
        public string firstNameKana;
        public string uniformName;
        public int uniformNo;
        public int thowingType;
        public int battingType;
        public int hometown;
        public int birthYear;
        public int birthMonth;
        public int birthDay;
        public int pitchingForm;
        public int battingForm;
        public int height;
        public int cost;
        public int gift;
        public int mainPosition;
        public System.Collections.Generic.List<int> growthTypes;
        public System.Collections.Generic.List<int> pitchesVarieties;
        public int cardImageId;
        public int giftCommentId;
        public int growthTypeCommentId;
        public OriginalPlayerParameter parameter;
        public int teamNumber;
    }

    /// <summary>
    /// Every field is a PlayerParam except reactionVelocity (a ReactionLevel), pitchesVarieties (a
    /// list of PlayerParam), pitcherProper and battingOrderProper. Values therefore nest two levels
    /// deep, for example pitcherProper.relay.paramBase.
    /// </summary>
    [System.Serializable]
    public class OriginalPlayerParameter {
        public PlayerParam emotionalStrength;
        public PlayerParam physicalStrength;
        public PlayerParam catching;
        public PlayerParam pitching;
        public PlayerParam shoulder;
        public ReactionLevel reactionVelocity;
        public PlayerParam ballSpeed;
        public PlayerParam ballPower;
        public PlayerParam ballControl;
        public System.Collections.Generic.List<PlayerParam> pitchesVarieties;
        public PlayerParam battingEye;
        public PlayerParam rightHit;
        public PlayerParam leftHit;
        public PlayerParam longHit;
        public PlayerParam bunt;
        public PlayerParam runnung;
        public PlayerParam runTechnology;
        public PlayerParam catcherLead;
        public PitcherProper pitcherProper;
        public BattingOrderProper battingOrderProper;
    }

    /// <summary>
    /// Has the same seventeen fields as RetireOriginalPlayerRecord further down, but it is a
    /// distinct type. battingAvg and onBasePer are delivered doubles, not computed from hit and
    /// atBats here.
    /// </summary>
    [System.Serializable]
    public class OriginalPlayerRecord {
        public int game;
        public double defencePer;
        public int win;
        public int lose;
        public int save;
        public int holdPoint;
        public double pitchesInningNum;
        public int strike;
        public int bbhbp;
        public int pitchesNum;
        public double battingAvg;
        public int atBats;
        public int hit;
        public int homerun;
        public int rbi;
        public int stolenBase;
        public double onBasePer;
    }

    [System.Serializable]
    public class OriginalPlayerSummaryInfo {
        public long developmentId;
        public long originalPlayerId;
        public string familyName;
        public string recoverStaminaTime;
    }

    /// <summary>
    /// Embeds a full MapInfo, so the map bounds arrive together with each level's limits.
    /// </summary>
    [System.Serializable]
    public class OwnerLevelUpInfo {
        public int level;
        public MapInfo mapInfo;
        public int maxMp;
        public int maxFriend;
        public int exp;
        public int grade;
        public int grade_level;
        public int facilityLevel;
    }

    [System.Serializable]
    public class PennantMedalInfo {
        public int itemId;
        public int count;
        public string endDate;
        public string alertDate;
    }

    /// <summary>
    /// gameBehind is a double, so it can hold halves such as 1.5. magicNumber and teamRank are
    /// ints.
    /// </summary>
    [System.Serializable]
    public class PennantRanking {
        public long teamId;
        public string teamName;
        public int teamIcon;
        public int teamRank;
        public double gameBehind;
        public int magicNumber;
        public int leagueNumber;
    }

    [System.Serializable]
    public class PennantRankingList {
        public int leagueRank;
        public System.Collections.Generic.List<PennantRanking> pennantRankings;
    }

    [System.Serializable]
    public class PennantTeam {
        public long teamId;
        public string teamName;
        public int teamIcon;
        public long ownerId;
        public string ownerName;
        public long leagueId;
        public string leagueName;
        public int leagueNameId;
    }

    [System.Serializable]
    public class PennantTeamRegion {
        public int season;
        public int leagueRank;
        public string leagueName;
        public int leagueNameId;
        public long leagueId;
        public int teamLogo;
        public long teamId;
        public string teamName;
        public long groupNo;
        public string groupName;
        public int groupNameId;
        public int groupNameIndex;
    }

    /// <summary>
    /// Has the same four PlayerParam fields as PitcherProper below. PlayerInfo uses this type and
    /// OriginalPlayerParameter uses PitcherProper, so the two are not interchangeable without
    /// copying.
    /// </summary>
    [System.Serializable]
    public class PitcherAptitude {
        public PlayerParam forerunner;
        public PlayerParam relay;
        public PlayerParam setupper;
        public PlayerParam prevention;
    }

    [System.Serializable]
    public class PitcherOrder {
        public long playerId;
        public int rotation;
    }

    [System.Serializable]
    public class PitcherProper {
        public PlayerParam forerunner;
        public PlayerParam relay;
        public PlayerParam setupper;
        public PlayerParam prevention;
    }

    /// <summary>
    /// pitchingtime is a double while every other tally is an int.
    /// </summary>
    [System.Serializable]
    public class PitcherResult {
        public string name;
        public int playerCardId;
        public int result;
        public double pitchingtime;
        public int hitsAllowed;
        public int lost;
        public int earned;
        public int fourballs;
        public int strikeout;
        public int homerunsAllowed;
        public int pitchesnum;
        public int bats;
        public int pitchingOrder;
    }

    [System.Serializable]
    public class PitcherTrainingEffectInfo {
        public int position;
        public int index;
        public int batteryFit;
    }

    [System.Serializable]
    public class PitcherTrainingResult {
        public int position;
        public int index;
        public int frameNum;
    }

    [System.Serializable]
    public class PlayStyle {
        public System.Collections.Generic.List<int> subscribeTypes;
        public int chatStyle;
        public int eventDegree;
        public System.Collections.Generic.List<int> activeTimes;
    }

    /// <summary>
    /// Full player record in which each ability is a PlayerParam. pitcher_param1 to pitcher_param16
    /// and fielder_param1 to fielder_param12 are named slots rather than a list, so code must
    /// select one by its field name, not by an index.
    /// </summary>
    [System.Serializable]
    public class PlayerInfo {
        public long teamId;
        public long playerId;
        public int cardId;
        public long originalPlayerId;
        public int team;
        public int type;
        public int mainPositionId;
        public int positionId;
        public System.Collections.Generic.List<int> position;
        public System.Collections.Generic.List<int> originalConditions;
        public System.Collections.Generic.List<int> currentConditions;
        public int remaining;
        public int contractFlag;
        public int exchange;
        public int popularity;
        public int rare;
        public int legend;
        public int fatigue;
        public int fatigueFlag;
        public int orverlapCount;
        public int powerupCount;
        public int flashRate;
        public PlayerParam pitcher_param1;
        public PlayerParam pitcher_param2;
        public PlayerParam pitcher_param3;
        public PlayerParam pitcher_param4;
        public PlayerParam pitcher_param5;
        public PlayerParam pitcher_param6;
        public PlayerParam pitcher_param7;
        public PlayerParam pitcher_param8;
        public PlayerParam pitcher_param9;
        public PlayerParam pitcher_param10;
        public PlayerParam pitcher_param11;
        public PlayerParam pitcher_param12;
        public PlayerParam pitcher_param13;
        public PlayerParam pitcher_param14;
        public PlayerParam pitcher_param15;
        public PlayerParam pitcher_param16;
        public System.Collections.Generic.List<int> pitcher_breaking_ball_type_list;
        public PlayerParam fielder_param1;
        public PlayerParam fielder_param2;
        public PlayerParam fielder_param3;
        public PlayerParam fielder_param4;
        public PlayerParam fielder_param5;
        public PlayerParam fielder_param6;
        public PlayerParam fielder_param7;
        public PlayerParam fielder_param8;
        public PlayerParam fielder_param9;
        public PlayerParam fielder_param10;
        public PlayerParam fielder_param11;
        public PlayerParam fielder_param12;
        public PitcherAptitude pitcherAptitude;
        public System.Collections.Generic.List<int> battingOrder;
        /// <summary>
        /// battingOrderAptitude and battingOrderLevel share the BattingOrderAptitude type but are
        /// separate objects.
        /// </summary>
        public BattingOrderAptitude battingOrderAptitude;
        public BattingOrderAptitude battingOrderLevel;
        public int battingLinkageBonus;
        public ReactionLevel reactionLevel;
        /// <summary>
        /// resultList and latestResultList are lists of doubles, while personalResultList is a list
        /// of ints. Each is positional.
        /// </summary>
        public System.Collections.Generic.List<double> resultList;
        public System.Collections.Generic.List<double> latestResultList;
        public System.Collections.Generic.List<int> personalResultList;
        public int mvp_count;
        public int daily_count;
        public int skillSlot;
        public System.Collections.Generic.List<int> skillList;
        public System.Collections.Generic.List<SkillSlot> extendSkillList;
        public System.Collections.Generic.List<StudyInfo> studyInfoList;
        public int studyEnableCount;
        public int supportedFlag;
        public int revival;
        public System.Collections.Generic.List<double> spEffect;
        public int rebirthMax;
        public int rebirthSpSoulMax;
        public int gameEventType;
        public int isEnabledEventPower;
        public int parameterEventPower;
        public int pointEventPower;
        public string eventPowerInfoUrl;
        public int potentialId;
        public int potentialLv;
        public int isLeader;
    }

    /// <summary>
    /// val is a long while total_val is an int, so moving val into total_val needs an explicit
    /// cast.
    /// </summary>
    [System.Serializable]
    public class PlayerNames {
        public string name;
        public int inningNo;
        public long val;
        public int total_val;
    }

    /// <summary>
    /// Splits one ability into seven int parts. The class never combines them, so any total or
    /// displayed value is computed by whichever code reads it.
    /// </summary>
    [System.Serializable]
    public class PlayerParam {
        public int paramBase;
        public int paramSkill;
        public int paramStudyAbroad;
        public int paramEventValue;
        public int paramOther;
        public int paramGameEventPower;
        public int paramRealEventValue;
    }

    [System.Serializable]
    public class PlayerResultInfo {
        public long playerId;
        public int cardId;
        public long originalPlayerId;
        /// <summary>
        /// basebakkTeamId is an int, unlike the long teamId used in most other classes.
        /// </summary>
        public int basebakkTeamId;
        public int cost;
        public int rarity;
        public System.Collections.Generic.List<double> resultList;
    }

    /// <summary>
    /// mp and maxmp are independent ints, with no check here that mp stays at or below maxmp.
    /// </summary>
    [System.Serializable]
    public class PointInfo {
        public int ap;
        public int vm;
        public int maxmp;
        public int mp;
        public int mpupspeed;
        public int ticket;
        public int experience;
        public int baseballsoul;
        public int spbaseballsoul;
        public int currentLevel;
        public int grade;
        public int grade_level;
    }

    [System.Serializable]
    public class PreparationCondition {
        public int isComplete;
        public string conditionId;
    }

    /// <summary>
    /// presentId is a long here, while QuestPresentInfo further down has an int presentId.
    /// storageDate is a string that nothing here parses.
    /// </summary>
    [System.Serializable]
    public class PresentBoxInfo {
        public long presentId;
        public int presentType;
        public int playerCardId;
        public int itemId;
        public int possesionPlayer;
        public int contractedDays;
        public string storageDate;
        public int presentCount;
        public string presentComment;
        public string presentCommentId;
        public string presentReplaceValue;
        public System.Collections.Generic.List<int> parameters;
    }

    /// <summary>
    /// currentAchievement and achievementMax are ints, so a ratio such as 3 / 10 gives 0 under C#
    /// integer division. Cast to double first to get 0.3.
    /// </summary>
    [System.Serializable]
    public class QuestInfo {
        public int questType;
        public long questId;
        public string questTitleId;
        public int questLink;
        public int clear;
        public int currentAchievement;
        public int achievementMax;
        public int questLv;
        public System.Collections.Generic.List<QuestPresentInfo> presents;
    }

    [System.Serializable]
    public class QuestPresentInfo {
        public int presentId;
        public int presentType;
        public int presentCount;
    }

    /// <summary>
    /// rankBegin and rankEnd bound a span of ranks. Nothing here checks that rankBegin is not
    /// greater than rankEnd.
    /// </summary>
    [System.Serializable]
    public class RankingRewardInfo {
        public int rankBegin;
        public int rankEnd;
        public System.Collections.Generic.List<RewardInfo> rewardItemList;
    }

    [System.Serializable]
    public class RarityUpCostInfo {
        public int baseball_soul;
        public int yp;
    }

    /// <summary>
    /// Holds one PlayerParam for each of seven fielding positions, each with the same seven-part
    /// breakdown.
    /// </summary>
    [System.Serializable]
    public class ReactionLevel {
        public PlayerParam pitcher;
        public PlayerParam catcher;
        public PlayerParam firstBase;
        public PlayerParam secondBase;
        public PlayerParam thirdBase;
        public PlayerParam shortBase;
        public PlayerParam outfield;
    }

    [System.Serializable]
    public class RecoverItemInfo {
        public SimpleItemInfo itemInfo;
        public int recoverPoint;
    }

    /// <summary>
    /// fielders and pitchers are separate MiniPlayerInfo lists under one teamId and teamLogo.
    /// </summary>
    [System.Serializable]
    public class RentablePlayerInfo {
        public long teamId;
        public int teamLogo;
        public System.Collections.Generic.List<MiniPlayerInfo> fielders;
        public System.Collections.Generic.List<MiniPlayerInfo> pitchers;
    }

    [System.Serializable]
    public class RequestSkillExchangeInfo {
        public int exchangeId;
        public int itemNum;
    }

    /// <summary>
    /// Same shape as Scores further down, except that the first field is named no instead of
    /// inningNo.
    /// </summary>
    [System.Serializable]
    public class ResultInfo {
        public int no;
        public int num1;
        public int num2;
    }

    [System.Serializable]
    public class RetireOriginalPlayerInfo {
        public OriginalPlayerInfo playerInfo;
        public RetireOriginalPlayerRecord record;
        public string activateStartAt;
        public string activateEndAt;
        public int contractFlag;
        public int popularity;
        public int skillSlot;
        public System.Collections.Generic.List<int> skillList;
        public int mvpNum;
        public int dailyMvpNum;
        public int personalTitleNum;
    }

    [System.Serializable]
    public class RetireOriginalPlayerRecord {
        public int game;
        public double defencePer;
        public int win;
        public int lose;
        public int save;
        public int holdPoint;
        public double pitchesInningNum;
        public int strike;
        public int bbhbp;
        public int pitchesNum;
        public double battingAvg;
        public int atBats;
        public int hit;
        public int homerun;
        public int rbi;
        public int stolenBase;
        public double onBasePer;
    }

    /// <summary>
    /// targetPlayerInfo uses the compact ScoutPlayerInfo while targetPlayerInfoOwn uses the full
    /// PlayerInfo, so the same player may arrive in either shape. baseball_soul and yp match the
    /// field names in RarityUpCostInfo.
    /// </summary>
    [System.Serializable]
    public class RevivalPlayerInfo {
        public int state;
        public string startTime;
        public string endTime;
        public ScoutPlayerInfo revivalPlayer;
        public ScoutPlayerInfo targetPlayerInfo;
        public PlayerInfo targetPlayerInfoOwn;
        public int baseball_soul;
        public int yp;
    }

    /// <summary>
    /// Shared reward triple used by GvgRankingRewardInfo, MvpPlayer, RankingRewardInfo and
    /// RewardItemInfo.
    /// </summary>
    [System.Serializable]
    public class RewardInfo {
        public int type;
        public int id;
        public int num;
    }

    [System.Serializable]
    public class RewardItemInfo {
        public int no;
        public System.Collections.Generic.List<RewardInfo> item;
    }

    [System.Serializable]
    public class RoadInfo {
        public int startX;
        public int startY;
        public int endX;
        public int endY;
    }

    [System.Serializable]
    public class ScItem {
        /// <summary>
        /// const members are static and not instance fields, so they are not written with each
        /// ScItem. Compare them against scKind, as in item.scKind == ScItem.SCKIND_PASSPORT; any
        /// other scKind value passes through untouched.
        /// </summary>
        public const int SCKIND_TAMA = 0;
        public const int SCKIND_PASSPORT = 1;
        public int scid;
        public string scName;
        public int type;
        public int paySC;
        public int presentSC;
        public int max_count;
        public string productId;
        public int price;
        public int scKind;
        public int passPurchased;
    }

    /// <summary>
    /// firstTeam, secondTeam and the three GamePitcherInfo references are independent objects, and
    /// any of them may be null if the payload leaves them out.
    /// </summary>
    [System.Serializable]
    public class ScoreboardInfo {
        public int spectator;
        public int point;
        public MatchTeamResult firstTeam;
        public MatchTeamResult secondTeam;
        public GamePitcherInfo winPitcher;
        public GamePitcherInfo losePitcher;
        public GamePitcherInfo savePitcher;
        public int teamInformation;
        public int stadiumLevel;
        public int population;
        public int fanclubMember;
    }

    [System.Serializable]
    public class Scores {
        public int inningNo;
        public int num1;
        public int num2;
    }

    [System.Serializable]
    public class ScoutBonusInfo {
        public int state;
        public string remainTime;
    }

    [System.Serializable]
    public class ScoutInfo {
        public int scoutId;
        public string name;
        public int lockFlag;
        public int level;
        public int onePlay;
        public int tenPlay;
        public int platinumCount;
        public int platinumMaxCount;
    }

    /// <summary>
    /// The aptitude, reaction and parameter fields here are lists of ints, unlike the nested
    /// objects in PlayerInfo. pitcher_param and fielder_param each hold all slots in one list.
    /// </summary>
    [System.Serializable]
    public class ScoutPlayerInfo {
        public long playerId;
        public int cardId;
        public int type;
        public int currentCondition;
        public int remaining;
        public int contractFlag;
        public int rare;
        public int fatigue;
        public int orverlapCount;
        public int powerupCount;
        public int isLeader;
        public System.Collections.Generic.List<int> pitcherAptitude;
        public System.Collections.Generic.List<int> battingOrderAptitude;
        public System.Collections.Generic.List<int> reactionLevel;
        public System.Collections.Generic.List<int> pitcher_param;
        public System.Collections.Generic.List<int> fielder_param;
    }

    /// <summary>
    /// Holds three TeamResult objects and a PennantTeamRegion. seasonResult and leagueRankUp are
    /// ints that this class does not interpret.
    /// </summary>
    [System.Serializable]
    public class SeasonResult {
        public PennantTeamRegion region;
        public TeamResult pennantResult;
        public TeamResult interleagueResult;
        public TeamResult trainingResult;
        public int seasonResult;
        public int leagueRankUp;
    }

    [System.Serializable]
    public class Select {
        public int id;
        public string name;
        public int price;
    }

    [System.Serializable]
    public class SetSponsorInfo {
        public int no;
        public int facilityId;
    }

    [System.Serializable]
    public class ShopInfo {
        public int isNewItemArrival;
    }

    /// <summary>
    /// own_count and max_count are independent ints, with no check here that one stays within the
    /// other.
    /// </summary>
    [System.Serializable]
    public class ShopItem {
        public int itemtype;
        public int itemid;
        public int item_count;
        public int own_count;
        public int max_count;
    }

    /// <summary>
    /// The replaseRepeat fields describe a repeat schedule with ints, except replaseRepeatTime,
    /// which is a string. restriction_under and restriction_over are plain ints that nothing here
    /// applies.
    /// </summary>
    [System.Serializable]
    public class ShopItemList {
        public int shopItemid;
        public int type;
        public int numRemain;
        public string itemName;
        public string itemDetail;
        public int price;
        public System.Collections.Generic.List<ShopItem> itemList;
        public string expiredDate;
        public int cautionFlag;
        public int readFlag;
        public string imageName;
        public int rookie_condition;
        public int restriction_under;
        public int restriction_over;
        public int replaseRepeatType;
        public int replaseRepeatDay;
        public int replaseRepeatWeek;
        public int replaseRepeatDayOfWeek;
        public string replaseRepeatTime;
    }

    [System.Serializable]
    public class ShopPurchasedSCDetail {
        public int id;
        public int kind;
        public int changeSC;
        public int itemid;
        public string detail;
        public string updateDate;
    }

    [System.Serializable]
    public class ShopTicket {
        public int ticketid;
        public string ticketName;
        public string bannerUrl;
    }

    /// <summary>
    /// All three values are longs. A progress ratio such as currentValue 4 over condValue 8 needs a
    /// cast to double to give 0.5 rather than an integer result.
    /// </summary>
    [System.Serializable]
    public class ShowTownQuest {
        public long questId;
        public long condValue;
        public long currentValue;
    }

    [System.Serializable]
    public class SimpleItemInfo {
        public int itemId;
        public int itemNum;
    }

    /// <summary>
    /// playerId is an int here, while PlayerInfo.playerId is a long, so copying a PlayerInfo id
    /// into this field needs an explicit cast.
    /// </summary>
    [System.Serializable]
    public class Skill {
        public long teamId;
        public int inningNo;
        public int inning;
        public int playerId;
        public long originalPlayerId;
        public int skillId;
    }

    [System.Serializable]
    public class SkillExchangeInfo {
        public int exchangeId;
        public int category;
        public int itemId;
        public int showOrder;
        public int materialId;
        public int materialNum;
        public int itemNum;
        public int yp;
    }

    [System.Serializable]
    public class SkillPlayerInfo {
        public MiniPlayerInfo miniPlayer;
        public System.Collections.Generic.List<int> skills;
        public int slot;
    }

    [System.Serializable]
    public class SkillSlot {
        public int slotNo;
        public int openSlot;
        public int condition;
    }

    /// <summary>
    /// ratio is a double paired with an int type. This is a separate type from the positional
    /// spEffect list of doubles in PlayerInfo and MiniPlayerInfo.
    /// </summary>
    [System.Serializable]
    public class SpEffect {
        public int type;
        public double ratio;
    }

    /// <summary>
    /// Wraps an EncouragementPlayerHisotry and adds execYcNum and a string execAt. The type name
    /// must keep its spelling wherever it is referenced.
    /// </summary>
    [System.Serializable]
    public class SpecialEncouragementPlayerHisotry {
        public EncouragementPlayerHisotry baseHistory;
        public int execYcNum;
        public string execAt;
    }

    [System.Serializable]
    public class SpecialMedalCampaign {
        public int campaignId;
        public string startAt;
        public string endAt;
        public string bannerUrl;
    }

    [System.Serializable]
    public class SpecialTrainingCardSetInfo {
        public int id;
        public int num;
    }

    /// <summary>
    /// execNum and execMaxNum are independent ints, with no check here that execNum stays within
    /// execMaxNum.
    /// </summary>
    [System.Serializable]
    public class SpecialTrainingRoomInfo {
        public int execNum;
        public int execMaxNum;
        public int execCost;
    }
}
