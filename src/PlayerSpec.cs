/*
 * Describes one player card as a flat serializable row: identity and names, profile, season
 * results, ability levels, eleven pitch slots, position and aptitudes, appearance, card images and
 * motion timings. Unity serializes the public instance fields, while the static team-name table is
 * shared by all rows and not stored. FullName and LastNameShort format names, and
 * GetPitchesVarietyType indexes the pitch slots. The Is methods classify a row by Type,
 * MainPosition and Supply, and CardToPersonalId masks a card ID. PlayerSpecList keeps the rows in
 * one ScriptableObject asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.Define.Player;
using Zentenix.Define.Manager;

[Serializable]
public class PlayerSpec {
	public int CardId;
	public int Version;
	public int PersonalId;
	/// <summary>
	/// IsLegend and IsSpecial read this field.
	/// </summary>
	public PlayerType Type;
	public int DisplayOreder;
	public int EffectId;
	/// <summary>
	/// A fresh instance starts with three zeroed slots, but a deserialized row brings its own
	/// array, so check Length before indexing.
	/// </summary>
	public int[] EventPowerId = new int[3];
	public string LastName;
	public string FirstName;
	public string LastNameKana;
	public string FirstNameKana;
	public string LastNameRoman;
	public string FirstNameRoman;
	public string Remarks;
	public int BirthYear;
	public int BirthMonth;
	public int BirthDay;
	public int BirthFiscalYear;
	public int Hometown;
	public BloodType BloodType;
	public int BodyHeight;
	public int BodyWeight;
	public TeamNo TeamNumber;
	public string JerseyNumber;
	public string BackName;
	public RightAndLeft ThrowsType;
	public RightAndLeft StrikesType;
	public int ResultsFiscalYear;
	public int Games;
	public int Victory;
	public int Defeat;
	public int Save;
	public double InningsPitched;
	public int EarnedRun;
	public int Strikeout;
	public double EarnedRunAvg;
	public int HitCount;
	public int Hit;
	public int HomeRun;
	public int Rbi;
	public int StealHome;
	public double BattingAvg;
	public double OnBasePer;
	public int Cost;
	/// <summary>
	/// IsSupply treats only the value 1 as true; 0, 2 and every other value read as false.
	/// </summary>
	public int Supply;
	public int Legend;
	public int Revival;
	public int Posting;
	public int Foreigner;
	public int PinchHitter;
	public StrengthType Strength;
	public CharacterType Character;
	public VersionInfo VersionInfo;
	public int VersionYearInfo;
	public int EmotionalStrengthLv;
	public int PhysicalStrengthLv;
	public int BallSpeedLv;
	public int BallPowerLv;
	public int BallControlLv;
	/// <summary>
	/// Pitch slots 0 through 10 each use three fields sharing a suffix: type, level and speed.
	/// </summary>
	public PitchesVarietyType PitchesVariety0;
	public int PitchesVarietyLv0;
	public int PitchesVarietySpeed0;
	public PitchesVarietyType PitchesVariety1;
	public int PitchesVarietyLv1;
	public int PitchesVarietySpeed1;
	public PitchesVarietyType PitchesVariety2;
	public int PitchesVarietyLv2;
	public int PitchesVarietySpeed2;
	public PitchesVarietyType PitchesVariety3;
	public int PitchesVarietyLv3;
	public int PitchesVarietySpeed3;
	public PitchesVarietyType PitchesVariety4;
	public int PitchesVarietyLv4;
	public int PitchesVarietySpeed4;
	public PitchesVarietyType PitchesVariety5;
	public int PitchesVarietyLv5;
	public int PitchesVarietySpeed5;
	public PitchesVarietyType PitchesVariety6;
	public int PitchesVarietyLv6;
	public int PitchesVarietySpeed6;
	public PitchesVarietyType PitchesVariety7;
	public int PitchesVarietyLv7;
	public int PitchesVarietySpeed7;
	public PitchesVarietyType PitchesVariety8;
	public int PitchesVarietyLv8;
	public int PitchesVarietySpeed8;
	public PitchesVarietyType PitchesVariety9;
	public int PitchesVarietyLv9;
	public int PitchesVarietySpeed9;
	public PitchesVarietyType PitchesVariety10;
	public int PitchesVarietyLv10;
	public int PitchesVarietySpeed10;
	public int Forerunner;
	public int Relay;
	public int Setupper;
	public int Prevention;
	public int RightHitLv;
	public int LeftHitLv;
	public int NiceHit;
	public int BattingEyeLv;
	public int LongHitLv;
	public int RunningLv;
	public int RunTechnologyLv;
	public int RunningAbility;
	public int BuntLv;
	public int DisplayDefense;
	public int CatchLv;
	public int ShoulderLv;
	public int PitchingLv;
	public int CatcherLeadLv;
	public int PitcherReactionLv;
	public int CatcherReactionLv;
	public int FirstReactionLv;
	public int SecondReactionLv;
	public int ThirdReactionLv;
	public int ShortstopReactionLv;
	public int OutfieldReactionLv;
	/// <summary>
	/// IsPitcher decides from this field alone.
	/// </summary>
	public MainPositionType MainPosition;
	public OutfielderType OutfieldPosition;
	public int HigherRank;
	public int Cleanup;
	public int LowRank;
	public int Potential;
	public PitchingFormType PitchingForm1;
	public PitchingFormType PitchingForm2;
	public BattingFormType BattingForm;
	public SkinType Skin;
	public FaceType Face;
	public HairModel HairModel;
	public HairTexture HairTexture;
	public BeardModel BeardModel;
	public GlassType Glass;
	public BodyType Body;
	public BatType Bat;
	public GlobeType Glove;
	public ElbowPadType ElbowCap;
	public WristbandType Wristband;
	public WristbandColor WristbandState;
	public ShinGuardType ShinGuard;
	public BattingGloveType BattingGlove;
	public PantsHemType PantsHem;
	public UndershirtType Undershirt;
	public string FrontPhotograph;
	public string FulllengthPhotograph;
	public string SpecialCard;
	public string BigCard;
	public string MiddleCard;
	public string MiniCard;
	public string CardEffect;
	public int Management;
	public BigImagePositionType BigImagePosition;
	public string BattingAct;
	public string BattingSet;
	public string BattingTb;
	public string PitchingTrwWu;
	public string PitchingTrwSp;
	public float TakebackTime;
	public float WindupReleaseTime;
	public float SetupReleaseTime;
	public float RunnerStartTime;
	public SPCardType SPType;
	public string SPTypeString;
	public string Profile;
	public LooksType LooksType;
	/// <summary>
	/// Static, so one table serves every instance, and Unity does not write it into assets. It has
	/// twelve TeamNo keys; indexing with any other TeamNo throws KeyNotFoundException, while
	/// TryGetValue reports the miss without throwing.
	/// </summary>
	public static Dictionary<TeamNo,string> BelongTeamName = new Dictionary<TeamNo,string>() {
		{ TeamNo.Seibu, TextId.COMM_NPB_TEAM_SEIBU },
		{ TeamNo.Softbank, TextId.COMM_NPB_TEAM_SOFTBANK },
		{ TeamNo.Nipponhamu, TextId.COMM_NPB_TEAM_NIPPONHAMU },
		{ TeamNo.Lotte, TextId.COMM_NPB_TEAM_LOTTE },
		{ TeamNo.Orix, TextId.COMM_NPB_TEAM_ORIX },
		{ TeamNo.Rakuten, TextId.COMM_NPB_TEAM_RAKUTEN },
		{ TeamNo.Chunichi, TextId.COMM_NPB_TEAM_CHUNICHI },
		{ TeamNo.Yaklt, TextId.COMM_NPB_TEAM_YAKLT },
		{ TeamNo.Kyojin, TextId.COMM_NPB_TEAM_KYOJIN },
		{ TeamNo.Hanshin, TextId.COMM_NPB_TEAM_HANSHIN },
		{ TeamNo.Hiroshima, TextId.COMM_NPB_TEAM_HIROSHIMA },
		{ TeamNo.Yokohama, TextId.COMM_NPB_TEAM_YOKOHAMA },
	};

	/// <summary>
	/// Adds the space only when FirstName is non-empty: "Last" and "First" give "Last First", while
	/// an empty FirstName gives just "Last". FirstName must not be null, because its Length is
	/// read.
	/// </summary>
	public string FullName {
		get {
			return(FirstName.Length > 0) ? LastName + " " + FirstName : LastName;
		}
	}
	/// <summary>
	/// An empty LastName returns string.Empty without calling the converter. Any other value, null
	/// included, is passed to StringConversion.ToKatakanaHalfFromKatakana and its result is
	/// returned.
	/// </summary>
	public string LastNameShort {
		get {
			if(LastName == string.Empty)return(string.Empty);
			return StringConversion.ToKatakanaHalfFromKatakana(LastName);
		}
	}

	/// <summary>
	/// Maps n from 1 to 10 onto PitchesVariety1 to PitchesVariety10. Every other n, including 0 and
	/// negatives, returns PitchesVarietyType.None, so slot 0 has to be read from PitchesVariety0
	/// directly.
	/// </summary>
	public PitchesVarietyType GetPitchesVarietyType(int n) {
		switch(n) {
		case 1:
			return PitchesVariety1;
		case 2:
			return PitchesVariety2;
		case 3:
			return PitchesVariety3;
		case 4:
			return PitchesVariety4;
		case 5:
			return PitchesVariety5;
		case 6:
			return PitchesVariety6;
		case 7:
			return PitchesVariety7;
		case 8:
			return PitchesVariety8;
		case 9:
			return PitchesVariety9;
		case 10:
			return PitchesVariety10;
		default:
			return PitchesVarietyType.None;
		}
	}

	/// <summary>
	/// Keeps only the low 24 bits of the given ID and ignores this instance. For example,
	/// 0x01000005 (16777221) gives 5. The result always lies between 0 and 16777215, even for
	/// negative input: -1 gives 16777215.
	/// </summary>
	public static int CardToPersonalId(int cardId) {
		return cardId & 0xffffff;
	}
	/// <summary>
	/// Long overload with the same mask, so every bit above bit 23 is dropped and the result always
	/// fits in an int.
	/// </summary>
	public static long CardToPersonalId(long cardId) {
		return cardId & 0xffffff;
	}

	/// <summary>
	/// True only for Starter, Middle, SetUpper and Closer; every other MainPosition value returns
	/// false.
	/// </summary>
	public bool IsPitcher() {
		switch(MainPosition) {
		case MainPositionType.Starter:
		case MainPositionType.Middle:
		case MainPositionType.SetUpper:
		case MainPositionType.Closer:
			return true;
		default:
			return false;
		}
	}
	public bool IsLegend() {
		return(Type == PlayerType.Legend);
	}
	/// <summary>
	/// True for both the Special and Revival types; a Legend player is answered by IsLegend
	/// instead.
	/// </summary>
	public bool IsSpecial() {
		return(Type == PlayerType.Special || Type == PlayerType.Revival) ? true : false;
	}
	public bool IsSupply() {
		return(Supply == 1) ? true : false;
	}
}

/// <summary>
/// Rows are kept in list order; nothing here indexes them by CardId or removes duplicates.
/// </summary>
public class PlayerSpecList : ScriptableObject {
	public List<PlayerSpec> list= new List<PlayerSpec>();
}
