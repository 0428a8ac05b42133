/*
 * Turns player-related codes (team numbers, rarities, hometowns, pitch types, handedness,
 * positions and batting or pitching forms) into display text, and builds or patches PlayerInfo
 * records from PlayerSpec data held by ApplicationModel. Most lookups go through a table keyed by
 * an enum or int. Some tables store TextId keys and call TextManager.Instance.GetText on each
 * call; the position tables store text resolved once when the type is initialized, and the form
 * tables store text resolved in the constructor. A key missing from its table gives null, except
 * in GetHometown, which gives an empty string. CreatePlayerInfo fills a fresh PlayerInfo from a
 * spec, and UpdatePlayerInfo later overwrites the paramBase values of such a record from a flat
 * list of stats.
 */
using Zentenix.ProtocolService.Param;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zentenix.Define.Player {

/// <summary>
/// PlayerDefine class.
/// </summary>
public class PlayerDefines {


    /// <summary>
    /// team_noとチーム名
    /// </summary>
    Dictionary<TeamNo, string> TeamNoDict = null;

    /// <summary>
    /// 構えパターン：打席
    /// </summary>
    private Dictionary<int, string> BattingFormDict = null;


    /// <summary>
    /// 構えパターン：投球
    /// </summary>
    private Dictionary<int, string> PitchingFormDict = null;

	/// <summary>ランク補正値のスプライト名を返す辞書(SS〜Eまで)</summary>
	public static readonly RankSelector<int, string> rankSpriteSelector = new RankSelector<int, string>()
	{
		{0,"UIParts_icon_parameter_E"},
        {4,"UIParts_icon_parameter_D"},
        {5,"UIParts_icon_parameter_C"},
        {6,"UIParts_icon_parameter_B"},
        {7,"UIParts_icon_parameter_A"},
		{8,"UIParts_icon_parameter_S"},
		{9,"UIParts_icon_parameter_SS"},
		{10,"UIParts_icon_parameter_SSPlus"},
		{11,"UIParts_icon_parameter_SR"},
		{12,"UIParts_icon_parameter_SRPlus"},
	};

	/// <summary>
	/// レアリティ（←レジェンドの場合は、名称未定と同じ扱いとする。）
	/// </summary>
	static readonly Dictionary<CommonDefine.Rarity, string> rarityStringDict = new Dictionary<CommonDefine.Rarity, string>
	{
		{ CommonDefine.Rarity.C, TextId.COMM_RARITY_C },
		{ CommonDefine.Rarity.B, TextId.COMM_RARITY_B },
		{ CommonDefine.Rarity.A, TextId.COMM_RARITY_A },
		{ CommonDefine.Rarity.S, TextId.COMM_RARITY_S },
		{ CommonDefine.Rarity.SS, TextId.COMM_RARITY_SS },
		{ CommonDefine.Rarity.ALL_OR, TextId.COMM_RARITY_OR },
		{ CommonDefine.Rarity.RS, TextId.COMM_RARITY_RS },
		{ CommonDefine.Rarity.SP, TextId.COMM_RARITY_SP }
	};
    /// <summary>
    /// Builds the per-instance tables, so GetTeanNameAlphabet, GetBattingFormStance and
    /// GetPitchingFormStance need an instance; the static members do not. TextManager.Instance must
    /// be ready before construction, because the form texts are resolved here.
    /// </summary>
    public PlayerDefines()
    {
        // Values are TextId keys, not display text; GetTeanNameAlphabet resolves them through
        // TextManager on every call.
        TeamNoDict = new Dictionary<TeamNo, string>() {
            {TeamNo.TEAM_NO_SEIBU,             TextId.COMM_NPB_TEAM_SEIBU_ROMAN },
            {TeamNo.TEAM_NO_SOFTBANK,         	TextId.COMM_NPB_TEAM_SOFTBANK_ROMAN},
            {TeamNo.TEAM_NO_NIPPON_HAM,     	TextId.COMM_NPB_TEAM_NIPPONHAMU_ROMAN},
            {TeamNo.TEAM_NO_LOTTE,             TextId.COMM_NPB_TEAM_LOTTE_ROMAN},
            {TeamNo.TEAM_NO_ORIX,               TextId.COMM_NPB_TEAM_ORIX_ROMAN},
            {TeamNo.TEAM_NO_RAKUTEN,           TextId.COMM_NPB_TEAM_RAKUTEN_ROMAN},
            {TeamNo.TEAM_NO_CHUNICHI,           TextId.COMM_NPB_TEAM_CHUNICHI_ROMAN},
            {TeamNo.TEAM_NO_YAKULT,           TextId.COMM_NPB_TEAM_YAKLT_ROMAN},
            {TeamNo.TEAM_NO_KYOJIN,          	TextId.COMM_NPB_TEAM_KYOJIN_ROMAN},
            {TeamNo.TEAM_NO_HANSHIN,           TextId.COMM_NPB_TEAM_HANSHIN_ROMAN},
            {TeamNo.TEAM_NO_HIROSHIMA,         TextId.COMM_NPB_TEAM_HIROSHIMA_ROMAN},
            {TeamNo.TEAM_NO_YOKOHAMA,         	TextId.COMM_NPB_TEAM_YOKOHAMA_ROMAN},
			{TeamNo.TEAM_NO_LEGEND,         	TextId.COMM_LEGEND_ROMAN },
		};

        //選手情報：構えパターン：打席
        BattingFormDict = new Dictionary<int, string>()
        {
            { 1, TextManager.Instance.GetText(TextId.COMM_BATTING_FORM_SQUARE_STANCE)},           //スクエア気味スタンス
            { 2, TextManager.Instance.GetText(TextId.COMM_BATTING_FORM_OPEN_STANCE)},               //オープンスタンス
            { 3, TextManager.Instance.GetText(TextId.COMM_BATTING_FORM_CLOSED_STANCE)},              //クローズドスタンス
            { 4, TextManager.Instance.GetText(TextId.COMM_BATTING_FORM_STANDARD_STANCE)},             //基本スタンス
        };

        //選手情報：構えパターン：投球
        PitchingFormDict = new Dictionary<int, string>()
        {
            { 1, TextManager.Instance.GetText(TextId.COMM_PITCHING_FORM_OVERHAND_THROW)},               //オーバーハンド
            { 2, TextManager.Instance.GetText(TextId.COMM_PITCHING_FORM_THREE_QUARTER)},           //スリークウォーター
            { 3, TextManager.Instance.GetText(TextId.COMM_PITCHING_FORM_SIDE_THROW)},                  //サイドハンド
            { 4, TextManager.Instance.GetText(TextId.COMM_PITCHING_FORM_UNDER_THROW)},                //アンダースロー
        };
    }

	/// <summary>
	/// レアリティテキスト情報を取得
	/// </summary>
	/// <returns>レアリティ</returns>
	public static string GetRarityString(CommonDefine.Rarity rarity)
	{
		// A rarity missing from rarityStringDict gives null rather than throwing, so callers must
		// handle null.
		if(!rarityStringDict.ContainsKey(rarity))
		{
			return null;
		}
		// The table holds a TextId, so the localized text is fetched on each call rather than
		// cached.
		return TextManager.Instance.GetText(rarityStringDict[rarity]);
	}

	/// <summary>出身地のパターンから文言を返す</summary>
	/// <param name="pattern">出身地パターン</param>
	/// <returns>文言を返す　空の場合は、empty</returns>
	public static string GetHometown(int pattern)
	{
		// The int is cast to HometownType without a range check, so any value reaches the spec
		// lookup, which alone decides whether text comes back.
		return GetHometown((CommonDefine.HometownType)pattern);
	}


	/// <summary>
	/// Hometown names come from ApplicationModel's spec data rather than from a table in this
	/// class.
	/// </summary>
	public static string GetHometown(CommonDefine.HometownType pattern)
    {
		// A null spec means the pattern has no hometown entry.
		var spec = ApplicationModel.Instance.GetHometownInfoSpec(pattern);
		if( spec != null)
        {
			return TextManager.Instance.GetText(spec.NameTextId);
		}
		// Unlike most lookups here, a miss gives string.Empty, not null, so callers can show the
		// result without a null check.
		return string.Empty;
    }

	/// <summary>
	/// PitchesVarietyTypeTextTable maps each pitch type to a TextId; the text is resolved per call.
	/// </summary>
	public static string GetPitchesVariety(PitchesVarietyType pattern)
	{
		string textName = string.Empty;
		// The initial empty value of textName is overwritten by TryGetValue either way; only the
		// bool result decides the path.
		if(PitchesVarietyTypeTextTable.TryGetValue(pattern, out textName))
		{
			return TextManager.Instance.GetText(textName);
		}
		// A pitch type missing from PitchesVarietyTypeTextTable gives null.
		return null;	
	}


    /// <summary>チーム名を取得</summary>
    /// <param name="pattern">コードパターン</param>
    /// <returns>成功時には文言を返してます。失敗時には、nullを返します。</returns>
    public string GetTeanNameAlphabet(TeamNo pattern)
    {
        string name = string.Empty;
        // TeamNoDict is built in the constructor, so this lookup needs a constructed instance;
        // TEAM_NO_LEGEND is included here but not in longTeamNameDict.
        if (TeamNoDict.TryGetValue(pattern, out name))
        {
            // The stored value is a TextId, turned into display text on each call.
            return TextManager.Instance.GetText(name);
        }
        // Any TeamNo missing from the table gives null.
        return null;
    }

    /// <summary>
    /// 球団情報：システム内部名称(チーム名)
    /// </summary>
    static readonly Dictionary<TeamNo, string> longTeamNameDict = new Dictionary<TeamNo, string>()
    {
        { TeamNo.TEAM_NO_SEIBU,         TextId.NPB_NAME_LONG_JP_LIONS       },
        { TeamNo.TEAM_NO_SOFTBANK,      TextId.NPB_NAME_LONG_JP_HAWKS       },
        { TeamNo.TEAM_NO_NIPPON_HAM,    TextId.NPB_NAME_LONG_JP_FIGHTERS    },
        { TeamNo.TEAM_NO_LOTTE,         TextId.NPB_NAME_LONG_JP_MARINES     },
        { TeamNo.TEAM_NO_ORIX,          TextId.NPB_NAME_LONG_JP_BUFFALOES   },
        { TeamNo.TEAM_NO_RAKUTEN,       TextId.NPB_NAME_LONG_JP_EAGLES      },
        { TeamNo.TEAM_NO_CHUNICHI,      TextId.NPB_NAME_LONG_JP_DRAGONS     },
        { TeamNo.TEAM_NO_YAKULT,        TextId.NPB_NAME_LONG_JP_SWALLOWS    },
        { TeamNo.TEAM_NO_KYOJIN,        TextId.NPB_NAME_LONG_JP_GIANTS      },
        { TeamNo.TEAM_NO_HANSHIN,       TextId.NPB_NAME_LONG_JP_TIGERS      },
        { TeamNo.TEAM_NO_HIROSHIMA,     TextId.NPB_NAME_LONG_JP_CARPS       },
        { TeamNo.TEAM_NO_YOKOHAMA,      TextId.NPB_NAME_LONG_JP_BAYSTARS    },
    };

    /// <summary>
    /// 球団情報：システム内部名称(チーム名)を取得
    /// </summary>
    /// <param name="pattern">チーム番号</param>
    /// <returns>成功時には文言を返してます。失敗時には、nullを返します。</returns>
    public static string GetLongTeamName(TeamNo pattern)
    {
        string name = string.Empty;
        // longTeamNameDict covers the twelve NPB teams only, so TEAM_NO_LEGEND and any other value
        // fall through to null.
        if (longTeamNameDict.TryGetValue(pattern, out name))
        {
            return TextManager.Instance.GetText(name);
        }
        return null;
    }

	/// <summary>
	/// 右投げ 左投げ コードを画面表示名称にする
	/// </summary>
	/// <param name="pattern">右投げ 左投げ コード</param>
	/// <returns>成功時には文言を返してます。失敗時には、nullを返します。</returns>
	public static string GetRightAndLeft(RightAndLeft pattern)
	{
		// Two lookups are made here, ContainsKey and then the indexer; the result is null for any
		// value missing from RightAndLeftDict.
		if(RightAndLeftDict.ContainsKey(pattern))
		{
			return RightAndLeftDict[pattern];
		}
		return null;
	}

	/// <summary>
	/// 右投げ 左投げ コードを画面表示名称にする
	/// </summary>
	/// <param name="pitchingType">投げ</param>
	/// <param name="battingType">打ち</param>
	/// <returns>成功時には文言を返してます。失敗時には、nullを返します。</returns>
	public static string GetRightAndLeft(RightAndLeft pitchingType, RightAndLeft battingType)
	{
		// Picks an index into DominantBoth from a 3 by 3 grid: the pitching hand picks the row
		// (RIGHT 0, LEFT 3, BOTH 6) and the batting hand adds 0 for RIGHT, 1 for BOTH, 2 for LEFT.
		// For example, pitching LEFT with batting BOTH gives 3 + 1 = 4, which is
		// COMM_DOMINANT_BOTH_LS.
		if (pitchingType == RightAndLeft.RIGHT)
		{
			// The column order is RIGHT, BOTH, LEFT, which matches the R, S, L order in each row
			// of DominantBoth.
			if(battingType == RightAndLeft.RIGHT)
			{
				// Row RIGHT, column RIGHT: index 0.
				return TextManager.Instance.GetText(DominantBoth[0]);
			}
			else if(battingType == RightAndLeft.BOTH)
			{
				return TextManager.Instance.GetText(DominantBoth[1]);
			}
			else if(battingType == RightAndLeft.LEFT)
			{
				return TextManager.Instance.GetText(DominantBoth[2]);
			}

		}else if(pitchingType == RightAndLeft.LEFT)
		{
			if(battingType == RightAndLeft.RIGHT)
			{
				return TextManager.Instance.GetText(DominantBoth[3]);
			}
			else if(battingType == RightAndLeft.BOTH)
			{
				return TextManager.Instance.GetText(DominantBoth[4]);
			}
			else if(battingType == RightAndLeft.LEFT)
			{
				return TextManager.Instance.GetText(DominantBoth[5]);
			}
		}
		else if (pitchingType == RightAndLeft.BOTH)
		{
			if (battingType == RightAndLeft.RIGHT)
            {
				return TextManager.Instance.GetText(DominantBoth[6]);
			}
			else if (battingType == RightAndLeft.BOTH)
			{
				return TextManager.Instance.GetText(DominantBoth[7]);
			}
			else if (battingType == RightAndLeft.LEFT)
			{
				// Last cell of the grid, index 8; DominantBoth must keep exactly nine entries in
				// this order for the indexes to line up.
				return TextManager.Instance.GetText(DominantBoth[8]);
			}
		}


		// Reached when either hand is a value other than RIGHT, LEFT or BOTH.
		return null;
	}

	/// <summary>野手ポジション声掛け情報</summary>
	static Dictionary<FielderPositionPattern, string> FielderPositionBeeLineDict = new Dictionary<FielderPositionPattern, string>()
	{
		//ビーライン表現
		{ FielderPositionPattern.Catcher, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_CATCHER) },
		{ FielderPositionPattern.FirstBaseman, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_FIRST) },
		{ FielderPositionPattern.SecondBaseman, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_SECOND) },
		{ FielderPositionPattern.ThirdBaseman, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_THIRD) },
		{ FielderPositionPattern.ShortBaseman, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_SHORT) },
		{ FielderPositionPattern.LeftFielder, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_LEFT) },
		{ FielderPositionPattern.CenterFielder, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_CENTER) },
		{ FielderPositionPattern.RightFielder, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_RIGHT) },
		{ FielderPositionPattern.DH, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_DH) },
		{ FielderPositionPattern.SubstituteInfield, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_INFIELD) },
		{ FielderPositionPattern.SubstituteOutfield, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_OUTFIELD) },
	};
	/// <summary>野手ポジション声掛け情報</summary>
	static Dictionary<FielderPositionPattern, string> FielderPositionAllLineDict = new Dictionary<FielderPositionPattern, string>()
	{
		//フルライン表現
		{ FielderPositionPattern.Catcher, TextManager.Instance.GetText(TextId.COMM_POSITION_CATCHER) },
		{ FielderPositionPattern.FirstBaseman, TextManager.Instance.GetText(TextId.COMM_POSITION_FIRST) },
		{ FielderPositionPattern.SecondBaseman, TextManager.Instance.GetText(TextId.COMM_POSITION_SECOND) },
		{ FielderPositionPattern.ThirdBaseman, TextManager.Instance.GetText(TextId.COMM_POSITION_THIRD) },
		{ FielderPositionPattern.ShortBaseman, TextManager.Instance.GetText(TextId.COMM_POSITION_SHORT) },
		{ FielderPositionPattern.LeftFielder, TextManager.Instance.GetText(TextId.COMM_POSITION_LEFT) },
		{ FielderPositionPattern.CenterFielder, TextManager.Instance.GetText(TextId.COMM_POSITION_CENTER) },
		{ FielderPositionPattern.RightFielder, TextManager.Instance.GetText(TextId.COMM_POSITION_RIGHT) },
		{ FielderPositionPattern.DH, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_DH) },
		{ FielderPositionPattern.SubstituteInfield, TextManager.Instance.GetText(TextId.COMM_POSITION_INFIELD) },
		{ FielderPositionPattern.SubstituteOutfield, TextManager.Instance.GetText(TextId.COMM_POSITION_OUTFIELD) },
	};

	/// <summary>投手ポジション声掛け情報</summary>
	static Dictionary<PitcherPositionPattern, string> PitcherPositionBeeLineDict = new Dictionary<PitcherPositionPattern, string>()
	{
		//ビーライン表現						
		{ PitcherPositionPattern.Starting, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_STARTING) },
		{ PitcherPositionPattern.Closer, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_CLOSER) },
		{ PitcherPositionPattern.Setupman, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_SETUPPER) },
		{ PitcherPositionPattern.MiddleRelief, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_RELIEVER) },
	};

	/// <summary>投手ポジション声掛け情報</summary>
	static Dictionary<PitcherPositionPattern, string> PitcherPositionAllLineDict = new Dictionary<PitcherPositionPattern, string>()
	{
		//フルライン表現				
		{ PitcherPositionPattern.Starting, TextManager.Instance.GetText(TextId.COMM_POSITION_STARTING) },
		{ PitcherPositionPattern.Closer, TextManager.Instance.GetText(TextId.COMM_POSITION_CLOSER) },
		{ PitcherPositionPattern.Setupman, TextManager.Instance.GetText(TextId.COMM_POSITION_SETUPPER) },
		{ PitcherPositionPattern.MiddleRelief, TextManager.Instance.GetText(TextId.COMM_POSITION_RELIEVER) },
	};

	/// <summary>監督判断用</summary>
	static Dictionary<MainPositionType, string> SpecMainPositionAllLineDict = new Dictionary<MainPositionType, string>()
	{
		{ MainPositionType.Starter, TextManager.Instance.GetText(TextId.COMM_POSITION_STARTING) },
		{ MainPositionType.Closer, TextManager.Instance.GetText(TextId.COMM_POSITION_CLOSER) },
		{ MainPositionType.Setup, TextManager.Instance.GetText(TextId.COMM_POSITION_SETUPPER) },
		{ MainPositionType.Relief, TextManager.Instance.GetText(TextId.COMM_POSITION_RELIEVER) },
		{ MainPositionType.Catcher, TextManager.Instance.GetText(TextId.COMM_POSITION_CATCHER) },
		{ MainPositionType.FirstBaseman, TextManager.Instance.GetText(TextId.COMM_POSITION_FIRST) },
		{ MainPositionType.SecondBaseman, TextManager.Instance.GetText(TextId.COMM_POSITION_SECOND) },
		{ MainPositionType.ThirdBaseman, TextManager.Instance.GetText(TextId.COMM_POSITION_THIRD) },
		{ MainPositionType.ShortBaseman, TextManager.Instance.GetText(TextId.COMM_POSITION_SHORT) },
		{ MainPositionType.Outfield, TextManager.Instance.GetText(TextId.COMM_POSITION_OUTFIELD) },
	};

	/// <summary>監督判断用</summary>
	static Dictionary<MainPositionType, string> SpecMainPositionBeeLineDict = new Dictionary<MainPositionType, string>()
	{
		{ MainPositionType.Starter, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_STARTING) },
		{ MainPositionType.Closer, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_CLOSER) },
		{ MainPositionType.Setup, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_SETUPPER) },
		{ MainPositionType.Relief, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_RELIEVER) },
		{ MainPositionType.Catcher, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_CATCHER) },
		{ MainPositionType.FirstBaseman, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_FIRST) },
		{ MainPositionType.SecondBaseman, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_SECOND) },
		{ MainPositionType.ThirdBaseman, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_THIRD) },
		{ MainPositionType.ShortBaseman, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_SHORT) },
		{ MainPositionType.Outfield, TextManager.Instance.GetText(TextId.COMM_SHORT_POSITION_OUTFIELD) },
	};


	/// <summary>野手ポジション声掛け情報</summary>
	/// <param name="pattern">コードパターン</param>
	/// <param name="linePattern">ビーライン表示か、フルライン表示か</param>
	/// <returns>野手ポジション声掛け情報 取得には失敗した場合には、nullを返します。</returns>
	public static string GetFielderPosition(FielderPositionPattern pattern, PlayerPositionLinePattern linePattern)
	{
		// Both position dictionaries hold text resolved when the type was initialized, so the
		// result comes back directly, without a TextManager call.
		string name = string.Empty;
		// BeeLine reads the short-label table and AllLine the full-label table; any other line
		// pattern skips both and gives null.
		switch (linePattern)
		{
			case PlayerPositionLinePattern.BeeLine:
				// A position absent from the chosen table breaks out of the switch and gives null.
				if(FielderPositionBeeLineDict.TryGetValue(pattern, out name))
				{
					return name;
				}
				break;
			case PlayerPositionLinePattern.AllLine:
				// Same miss handling as the BeeLine case, against the full-label table.
				if (FielderPositionAllLineDict.TryGetValue(pattern, out name))
				{
					return name;
				}
				break;
		}
		// Shared exit for a miss in either table or for an unknown line pattern.
		return null;
	}


	/// <summary>投手ポジション声掛け情報</summary>
	/// <param name="pattern">コードパターン</param>
	/// <param name="linePattern">ビーライン表示か、フルライン表示か</param>
	/// <returns>投手ポジション声掛け情報 取得には失敗した場合には、nullを返します。</returns>
	public static string GetPitcherPosition(PitcherPositionPattern pattern, PlayerPositionLinePattern linePattern)
	{
		// The pitcher tables hold Starting, Closer, Setupman and MiddleRelief only; any other
		// pattern gives null.
		string name = string.Empty;
		// Same BeeLine/AllLine choice as GetFielderPosition, using the pitcher tables.
		switch (linePattern)
		{
			case PlayerPositionLinePattern.BeeLine:
				if (PitcherPositionBeeLineDict.TryGetValue(pattern, out name))
				{
					return name;
				}
				break;
			case PlayerPositionLinePattern.AllLine:
				// Full-label table, also resolved once when the type was initialized.
				if (PitcherPositionAllLineDict.TryGetValue(pattern, out name))
				{
					return name;
				}
				break;
		}
		// Shared exit for a miss in either table or for an unknown line pattern.
		return null;
	}

	/// <summary>監督判断用</summary>
	public static string GetSpecMainPosition(MainPositionType pattern, PlayerPositionLinePattern linePattern)
    {
		// The spec tables key on MainPositionType, which joins pitcher roles and fielder positions
		// in one enum. They have a single Outfield entry and no DH or substitute entries.
		string name;

        switch (linePattern)
        {
			case PlayerPositionLinePattern.BeeLine:
				// The ternary returns the found text, or null when the position is not in the
				// short-label table.
				return SpecMainPositionBeeLineDict.TryGetValue(pattern, out name) ? name : null;

			case PlayerPositionLinePattern.AllLine:
                // Same lookup against the full-label table.
                return SpecMainPositionAllLineDict.TryGetValue(pattern, out name) ? name : null;

        }
	    // Reached only when linePattern is neither BeeLine nor AllLine.
	    return null;
    }

	/// <summary>打席パターン</summary>
	/// <returns>パターンを返してますが、失敗時にはnullを返します</returns>
	public string GetBattingFormStance(int formId)
	{
		string form = string.Empty;
		// Form ids 1 to 4 are the only keys; any other id, including 0, gives null. The texts were
		// resolved in the constructor, so they are the ones current at construction.
		return BattingFormDict.TryGetValue(formId, out form) ? form : null;
	}

	/// <summary>投球パターン</summary>
	/// <returns>パターンを返してますが、失敗時にはnullを返します</returns>
	public string GetPitchingFormStance(int formId)
	{
		string form = string.Empty;
		// Same rule as the batting forms: ids 1 to 4 are found and anything else gives null.
		return PitchingFormDict.TryGetValue(formId, out form) ? form : null;
	}


    /// <summary>
    /// プレイヤー情報の作成
    /// </summary>
    public static PlayerInfo CreatePlayerInfo(int cardId, CommonDefine.Rarity raity)
    {

        // Without a spec for the card id, no record is built and the caller gets null.
        PlayerSpec spec = ApplicationModel.Instance.GetPlayerSpec(cardId);
        if (spec == null)
        {
            return null;
        }

        // Builds a record for a card rather than a held player, so ids, counters, flags and
        // results are set to zero or to empty lists.
        PlayerInfo info = new PlayerInfo();
        
        info.playerId = 0;
        info.cardId = cardId;
        info.originalPlayerId = 0;
        // The team is stored as the int value of the spec's TeamNumber.
        info.team = (int)spec.TeamNumber;

        // type is 2 for the four pitcher roles and 1 for the six fielder positions; any other
        // MainPosition leaves type as PlayerInfo leaves it.
        switch (spec.MainPosition)
        {
            case MainPositionType.Starter:
            case MainPositionType.Relief:
            case MainPositionType.Setup:
            case MainPositionType.Closer:
                info.type = 2;
                break;
            case MainPositionType.Catcher:
            case MainPositionType.FirstBaseman:
            case MainPositionType.SecondBaseman:
            case MainPositionType.ThirdBaseman:
            case MainPositionType.ShortBaseman:
            case MainPositionType.Outfield:
                info.type = 1;
                break;
        }

        // mainPositionId and positionId both start at the spec's main position.
        info.mainPositionId = (int)spec.MainPosition;
        info.positionId = (int)spec.MainPosition;
        // The original and current condition lists start identical, five entries of 3 each, as
        // separate list objects.
        info.originalConditions = new List<int> { 3, 3, 3, 3, 3 };
        info.currentConditions = new List<int> { 3, 3, 3, 3, 3 };
        info.remaining = 0;
        info.contractFlag = 0;
        info.exchange = 0;

        info.popularity = 0;
        // Legend and LegendNegotiation players take a fixed rarity, RS and SS, so the raity
        // argument only matters for other player types.
        if (spec.Type == PlayerType.Legend)
        {
            info.rare = (int)CommonDefine.Rarity.RS;
        }
        else if (spec.Type == PlayerType.LegendNegotiation)
        {
            info.rare = (int)CommonDefine.Rarity.SS;
        }
        else
        {
            info.rare = (int)raity;
        }
        info.legend = 0;

        info.fatigue = 0;
        info.fatigueFlag = 0;
        info.orverlapCount = 0;
        info.flashRate = 0;
        // Each stat is wrapped in a new PlayerParam whose paramBase is the spec level;
        // UpdatePlayerInfo later writes into these same objects.
        info.pitcher_param1 = GetPlayerParam(spec.BallSpeedLv);
        info.pitcher_param2 = GetPlayerParam(spec.BallPowerLv);
        info.pitcher_param3 = GetPlayerParam(spec.BallControlLv);
        info.pitcher_param4 = GetPlayerParam(spec.PhysicalStrengthLv);
        // pitcher_param5 and fielder_param5 are both read from EmotionalStrengthLv.
        info.pitcher_param5 = GetPlayerParam(spec.EmotionalStrengthLv);
        // pitcher_param6 through pitcher_param15 take PitchesVarietyLv0 through PitchesVarietyLv9
        // in order.
        info.pitcher_param6 = GetPlayerParam(spec.PitchesVarietyLv0);
        info.pitcher_param7 = GetPlayerParam(spec.PitchesVarietyLv1);
        info.pitcher_param8 = GetPlayerParam(spec.PitchesVarietyLv2);
        info.pitcher_param9 = GetPlayerParam(spec.PitchesVarietyLv3);
        info.pitcher_param10 = GetPlayerParam(spec.PitchesVarietyLv4);
        info.pitcher_param11 = GetPlayerParam(spec.PitchesVarietyLv5);
        info.pitcher_param12 = GetPlayerParam(spec.PitchesVarietyLv6);
        info.pitcher_param13 = GetPlayerParam(spec.PitchesVarietyLv7);
        info.pitcher_param14 = GetPlayerParam(spec.PitchesVarietyLv8);
        info.pitcher_param15 = GetPlayerParam(spec.PitchesVarietyLv9);
        // pitcher_param16 is the highest of PitchesVarietyLv1 through PitchesVarietyLv10; for
        // example, levels 0, 3, 5 and seven 0s give 5. The list always has ten items, so Max never
        // sees an empty list.
        info.pitcher_param16 = GetPlayerParam(new List<int> { spec.PitchesVarietyLv1, spec.PitchesVarietyLv2, spec.PitchesVarietyLv3, spec.PitchesVarietyLv4, spec.PitchesVarietyLv5, spec.PitchesVarietyLv6, spec.PitchesVarietyLv7, spec.PitchesVarietyLv8, spec.PitchesVarietyLv9, spec.PitchesVarietyLv10 }.Max());

        // Pitch types 1 to 10 are stored as ints in a fixed order of ten entries.
        info.pitcher_breaking_ball_type_list = new List<int> { (int)spec.PitchesVariety1, (int)spec.PitchesVariety2, (int)spec.PitchesVariety3, (int)spec.PitchesVariety4, (int)spec.PitchesVariety5, (int)spec.PitchesVariety6, (int)spec.PitchesVariety7, (int)spec.PitchesVariety8, (int)spec.PitchesVariety9, (int)spec.PitchesVariety10 };
        // Fielder stats come from separate spec levels, each in its own new PlayerParam.
        info.fielder_param1 = GetPlayerParam(spec.BattingEyeLv);
        info.fielder_param2 = GetPlayerParam(spec.RightHitLv);
        info.fielder_param3 = GetPlayerParam(spec.LeftHitLv);
        info.fielder_param4 = GetPlayerParam(spec.LongHitLv);
        info.fielder_param5 = GetPlayerParam(spec.EmotionalStrengthLv);
        info.fielder_param6 = GetPlayerParam(spec.BuntLv);
        info.fielder_param7 = GetPlayerParam(spec.RunningLv);
        info.fielder_param8 = GetPlayerParam(spec.RunTechnologyLv);
        info.fielder_param9 = GetPlayerParam(spec.CatchLv);
        info.fielder_param10 = GetPlayerParam(spec.PitchingLv);
        info.fielder_param11 = GetPlayerParam(spec.ShoulderLv);
        info.fielder_param12 = GetPlayerParam(spec.CatcherLeadLv);        

        // The pitcher aptitudes are built for every card, fielders included.
        info.pitcherAptitude = GetPitcherAptitude(spec);

        info.battingOrder = new List<int> { 0, 0, 0 };
        // battingOrderAptitude and battingOrderLevel each get a separate object from their own
        // call, so a change to one does not show in the other.
        info.battingOrderAptitude = GetBattingOrderAptitude(spec);
        info.battingOrderLevel = GetBattingOrderAptitude(spec);
        info.battingLinkageBonus = 0;
        // The reaction levels cover seven positions, pitcher included, each taken from its own
        // spec level.
        info.reactionLevel = GetReactionLevel(spec);
        // The result lists have fixed lengths (6, 5 and 6) of zeros.
        info.resultList = new List<double> { 0, 0, 0, 0, 0, 0 };
        info.latestResultList = new List<double> { 0, 0, 0, 0, 0 };
        info.personalResultList = new List<int> { 0, 0, 0, 0, 0, 0 };
        info.mvp_count = 0;
        info.daily_count = 0;
        info.skillSlot = 0;
        // Skills and study info start as empty lists, not null.
        info.skillList = new List<int>();
        info.studyInfoList = new List<StudyInfo>();
        info.studyEnableCount = 0;
        info.supportedFlag = 0;
        info.revival = 0;
        info.rebirthMax = 0;

        return info;
    }

    /// <summary>
    /// Only paramBase is set; every other PlayerParam member keeps its default.
    /// </summary>
    static PlayerParam GetPlayerParam(int val)
    {
        return new PlayerParam { paramBase = val };
    }

    /// <summary>
    /// Maps the spec's Forerunner, Relay, Setupper and Prevention values into a new
    /// PitcherAptitude.
    /// </summary>
    static PitcherAptitude GetPitcherAptitude(PlayerSpec spec)
    {
        return new PitcherAptitude
        {
            forerunner = new PlayerParam { paramBase = spec.Forerunner },
            relay = new PlayerParam { paramBase = spec.Relay },
            setupper = new PlayerParam { paramBase = spec.Setupper },
            prevention = new PlayerParam { paramBase = spec.Prevention },
        };
    }

    /// <summary>
    /// Each call returns a new object, so callers that call it twice get two independent aptitude
    /// records.
    /// </summary>
    static BattingOrderAptitude GetBattingOrderAptitude(PlayerSpec spec)
    {
        return new BattingOrderAptitude
        {
            top = new PlayerParam { paramBase = spec.HigherRank },
            cleanup = new PlayerParam { paramBase = spec.Cleanup },
            bottom = new PlayerParam { paramBase = spec.LowRank },
        };
    }

    /// <summary>
    /// Builds a new ReactionLevel with one PlayerParam per position, each from the matching spec
    /// level.
    /// </summary>
    static ReactionLevel GetReactionLevel(PlayerSpec spec)
    {
        return new ReactionLevel
        {
            pitcher = GetPlayerParam(spec.PitcherReactionLv),
            catcher = GetPlayerParam(spec.CatcherReactionLv),
            firstBase = GetPlayerParam(spec.FirstReactionLv),
            secondBase = GetPlayerParam(spec.SecondReactionLv),
            thirdBase = GetPlayerParam(spec.ThirdReactionLv),
            shortBase = GetPlayerParam(spec.ShortstopReactionLv),
            outfield = GetPlayerParam(spec.OutfieldReactionLv),
        };
    }

    /// <summary>プレイヤー情報の更新</summary>
    public static void UpdatePlayerInfo(PlayerInfo info,List<int> param)
    {
        // A null list leaves info unchanged; there is no error signal.
        if(param == null)
        {
            return;
        }

        // The list length must match the player kind: 16 for a pitcher, 15 for a fielder. Any
        // other length returns with nothing changed. info must already hold its PlayerParam
        // objects, such as those CreatePlayerInfo builds, since only their paramBase values are
        // overwritten.
        if((info.IsPitcher() && param.Count != 16) || (!info.IsPitcher() && param.Count != 15))
        {
            return;
        }

        //ステータスを選手情報に作り替える
        if (info.IsPitcher())
        {
            // The list order differs from the field order. Indexes 0 to 2 go to params 1 to 3, 13
            // and 14 go to params 4 and 5, 3 to 12 go to params 6 to 15, and 15 goes to param 16.
            // For example, param[13] lands in pitcher_param4.
            info.pitcher_param1.paramBase = param[0];
            info.pitcher_param2.paramBase = param[1];
            info.pitcher_param3.paramBase = param[2];
            info.pitcher_param4.paramBase = param[13];
            info.pitcher_param5.paramBase = param[14];
            info.pitcher_param6.paramBase = param[3];
            info.pitcher_param7.paramBase = param[4];
            info.pitcher_param8.paramBase = param[5];
            info.pitcher_param9.paramBase = param[6];
            info.pitcher_param10.paramBase = param[7];
            info.pitcher_param11.paramBase = param[8];
            info.pitcher_param12.paramBase = param[9];
            info.pitcher_param13.paramBase = param[10];
            info.pitcher_param14.paramBase = param[11];
            info.pitcher_param15.paramBase = param[12];
            info.pitcher_param16.paramBase = param[15];
        }
        else
        {
            // One value sets both fielder_param2 and fielder_param3, and later param[2] sets both
            // fielder_param7 and fielder_param8.
            info.fielder_param2.paramBase = param[0];
            info.fielder_param3.paramBase = param[0];
            info.fielder_param4.paramBase = param[1];
            info.fielder_param7.paramBase = param[2];
            info.fielder_param8.paramBase = param[2];
            // param[3] goes to fielder_param6, out of field order.
            info.fielder_param6.paramBase = param[3];

            // Indexes 4 to 7 go to fielder_param9 through fielder_param12 in order.
            info.fielder_param9.paramBase = param[4];
            info.fielder_param10.paramBase = param[5];
            info.fielder_param11.paramBase = param[6];
            info.fielder_param12.paramBase = param[7];
            // Indexes 8 to 13 go to the six non-pitcher reaction levels, catcher through outfield;
            // reactionLevel.pitcher and fielder_param1 are not written by this path.
            info.reactionLevel.catcher.paramBase = param[8];
            info.reactionLevel.firstBase.paramBase = param[9];
            info.reactionLevel.secondBase.paramBase = param[10];
            info.reactionLevel.thirdBase.paramBase = param[11];
            info.reactionLevel.shortBase.paramBase = param[12];
            info.reactionLevel.outfield.paramBase = param[13];
            // The last index, 14, goes to fielder_param5.
            info.fielder_param5.paramBase = param[14];
        }
    }

    /// <summary>
    /// 画面表示速度
    /// </summary>
    public static int GetDisplayedBallSpeed(int speed)
    {
        // Only the first PlayerParamDefinesSpec entry is read for the display cap.
        List<PlayerParamDefinesSpec> define = ApplicationModel.Instance.playerParamDefinsSpec;
        if(define != null && define.Count > 0)
        {
            // Caps the speed at DisplayedMaxSpeed; for example, 170 with a cap of 165 gives 165,
            // and 150 stays 150.
            return Mathf.Min(speed, define[0].DisplayedMaxSpeed);
        }
        // With no defines loaded, the speed is shown uncapped.
        return speed;
    }

	/// <summary>
	/// Values are TextId keys, resolved per call by GetPitchesVariety; a pitch type missing here
	/// makes that method return null.
	/// </summary>
	static Dictionary<PitchesVarietyType, string> PitchesVarietyTypeTextTable = new Dictionary<PitchesVarietyType, string>()
    {
		{ PitchesVarietyType.FASTBALL, TextId.COMM_BREAKING_BALL_STRAIGHT },
		{ PitchesVarietyType.CHANGEUP, TextId.COMM_BREAKING_BALL_CHANGEUP },
		{ PitchesVarietyType.SLIDER, TextId.COMM_BREAKING_BALL_SLIDER },
		{ PitchesVarietyType.SHOOT, TextId.COMM_BREAKING_BALL_SHOOT },
		{ PitchesVarietyType.CURVE, TextId.COMM_BREAKING_BALL_CURVE },
		{ PitchesVarietyType.SLOW_CURVE, TextId.COMM_BREAKING_BALL_SLOWCURVE },
		{ PitchesVarietyType.SINKER, TextId.COMM_BREAKING_BALL_SINKER },
		{ PitchesVarietyType.SCREW_BALL, TextId.COMM_BREAKING_BALL_SCREW },
		{ PitchesVarietyType.FORK, TextId.COMM_BREAKING_BALL_FORK },
		{ PitchesVarietyType.SFF, TextId.COMM_BREAKING_BALL_SFF },
		{ PitchesVarietyType.VERTICAL_SLIDER, TextId.COMM_BREAKING_BALL_VERTICALSLIDER },
		{ PitchesVarietyType.PALMBALL, TextId.COMM_BREAKING_BALL_PALM },
		{ PitchesVarietyType.KNUCKLE_BALL, TextId.COMM_BREAKING_BALL_KNUCKLE },
		{ PitchesVarietyType.CUT_BALL, TextId.COMM_BREAKING_BALL_CUTBALL },
		{ PitchesVarietyType.FAST_SHOOT, TextId.COMM_BREAKING_BALL_FASTSHOOT },
		{ PitchesVarietyType.TWO_SEAM_FAST_BALL, TextId.COMM_BREAKING_BALL_TWOSEAM },
		{ PitchesVarietyType.CIRCLE_CHANGE, TextId.COMM_BREAKING_BALL_CIRCLECHANGE },
		{ PitchesVarietyType.DROP, TextId.COMM_BREAKING_BALL_DROP },
		{ PitchesVarietyType.HARD_SLIDER, TextId.COMM_BREAKING_BALL_HARDSLIDER },
    };



	/// <summary>右投げ 左投げ　指定</summary>
	static Dictionary<RightAndLeft, string> RightAndLeftDict = new Dictionary<RightAndLeft, string>()
	{
		{RightAndLeft.LEFT, TextId.COMM_DOMINANT_BAT_L},
		{RightAndLeft.RIGHT, TextId.COMM_DOMINANT_BAT_R},
		{RightAndLeft.BOTH, TextId.COMM_DOMINANT_BAT_S},
	};

	/// <summary>右投げ 左投げ 指定</summary>
	static List<string> DominantBoth = new List<string>()
	{
		{TextId.COMM_DOMINANT_BOTH_RR},
		{TextId.COMM_DOMINANT_BOTH_RS},
		{TextId.COMM_DOMINANT_BOTH_RL},
		
		{TextId.COMM_DOMINANT_BOTH_LR},
		{TextId.COMM_DOMINANT_BOTH_LS},
		{TextId.COMM_DOMINANT_BOTH_LL},
		
		{TextId.COMM_DOMINANT_BOTH_SR},
		{TextId.COMM_DOMINANT_BOTH_SS},
		{TextId.COMM_DOMINANT_BOTH_SL},
	};


}

}
