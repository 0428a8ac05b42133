/*
 * Converts a compact player record from the protocol layer (MiniPlayerInfo) into the fuller
 * PlayerInfo protocol structure. MiniCardInfo wraps one record and, in its constructor, looks up
 * the card's PlayerSpec. ToPlayerInfo copies the plain fields and expands state flags into counts
 * and flag values. It then calls SetReactionLevel, the aptitude helpers, and either
 * SetPitcherParam or SetFielderParam, which unpack flat int lists into PlayerParam objects by
 * fixed index. Each flat list may carry a second half holding event-power values, which are read
 * only when isEnabledEventPower is above zero.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Player;
using System.Text;

namespace Zentenix{

/// <summary>
/// 表示用プレイヤー情報.
/// </summary>
[Serializable]
public class MiniCardInfo{

	/// <summary>表示用プレイヤー情報</summary>
	public Zentenix.ProtocolService.Param.MiniPlayerInfo info;

	/// <summary>選手のカード基本パラメータ.</summary>
	public PlayerSpec spec;

	/// <summary>
	/// Number of entries in one half of info.capabilities; a list of twice this length also carries
	/// event-power values in its second half.
	/// </summary>
	public const int PLAYER_CAPABILITY_SIZE = 6;

	/// <summary>
	/// Number of entries in one half of info.reactionLevel, one per position, in the order pitcher,
	/// catcher, first, second, third, short, outfield.
	/// </summary>
	public const int REACTIONLEVEL_SIZE = 7;

	/// <summary>
	/// Minimum length of battingOrderAptitude needed to fill the top, cleanup and bottom slots.
	/// </summary>
	public const int BATTING_ORDER_LEVEL_SIZE = 3;

	/// <summary>
	/// Minimum length of pitcherAptitude needed to fill all four pitcher role slots.
	/// </summary>
	public const int PITCHER_APTITUDE_SIZE = 4;

	/// <summary>
	/// State type. 選手の状態判定用.
	/// </summary>
	[Serializable]
	public enum StateType{
		/// <summary>初先発</summary>
		InFirst,
		/// <summary>スタミナ切れ</summary>
		Tired,
		/// <summary>不振</summary>
		InSlump,
		/// <summary>特訓成功(パワーアップ)</summary>
		PowerUp,
		/// <summary>特訓中</summary>
		InStudy,
		/// <summary>一日3回特訓済み</summary>
		ThreeTimeStudy,
		/// <summary>次の日に特訓禁止</summary>
		ExcludeStudy,
		/// <summary>契約済み</summary>
		Contracted,
		/// <summary>特訓予想回数</summary>
		StudyEnableCount,
		/// <summary>本日既に試合に出場済み</summary>
		TodayStartingAlready,
	}

	/// <summary>
	/// StudyInfo.status: 0 = 特訓中 (海外, 選択不可), 1 = 特訓可能.
	/// </summary>
	public enum EnableOrDisableType{
		InStudy = 0,
		Enable = 1,
	}

	/// <summary>
	/// Keeps the record as given and resolves the card spec only for real players.
	/// </summary>
	public MiniCardInfo(Zentenix.ProtocolService.Param.MiniPlayerInfo info){
		this.info = info;
		// A playerId of zero or less leaves spec null; ToPlayerInfo treats such a record as an
		// empty slot unless it is forced.
		if (info.playerId > 0) {
			// Looked up through the ApplicationModel singleton, so that instance must be available
			// before any MiniCardInfo is built.
			spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(info.cardId, info.originalId);
			if (info.IsOriginal()) {
				// For original players the potential stored on the record replaces the one on the
				// looked-up spec.
				spec.Potential = info.potentialId;
			}
		}
	}

	/// <summary>
	/// This method and the getters below forward to the wrapped info, so they reflect any later
	/// change made to that record.
	/// </summary>
	public bool IsOccurrenceState(StateType type){
		return info.IsOccurrenceState(type);
	}

	public int GetPower(BatterParamType type){
		return info.GetPower(type);
	}

	public int GetPower(PitcherParamType type){
		return info.GetPower(type);
	}

	public int GetTotalPower(){
		return info.GetTotalPower();
	}


	/// <summary>
	/// オリジナル選手か否か.
	/// </summary>
	/// <returns><c>true</c> オリジナル選手.</returns>
	public bool IsOriginal() {
		return info.IsOriginal();
	}
	/// <summary>
	/// 投手の判定.
	/// </summary>
	/// <returns><c>true</c>, 投手. <c>false</c> それ以外.</returns>
	public bool IsPitcher(){
		return info.IsPitcher();
	}

	/// <summary>
	/// Gets the spec.
	/// </summary>
	/// <returns>選手カード情報. 取得できない場合null</returns>
	public PlayerSpec GetSpec() {
		// Returns info.GetSpec() rather than the spec field that the constructor filled.
		return info.GetSpec();
	}

	/// <summary>
	/// 適性値が影響を与えるパワー値を取得する
	/// </summary>
	/// <param name="type">Type.</param>
	public int GetBattingAptitudeValue(BatterParamType type){
		// Only three batter types map to an index in battingOrderLevel: FirstBasemanAptitude to 0,
		// CleanupBatterAptitude to 1 and BottomBatterAptitude to 2.
		int index = -1;
		if( type == BatterParamType.FirstBasemanAptitude) {
			index = 0;
		} else if ( type == BatterParamType.CleanupBatterAptitude) {
			index = 1;
		} else if( BatterParamType.BottomBatterAptitude == type ) {
			index = 2;
		}
		// Any other type, or a list too short for the index, yields the neutral value 100; e.g.
		// with battingOrderLevel [80, 120], CleanupBatterAptitude gives 120 but
		// BottomBatterAptitude gives 100.
		if (index == -1 || info.battingOrderLevel.Count <= index) {
			return 100;
		}
		return info.battingOrderLevel[index];
	}

	/// <summary>
	/// インスタンス化.
	/// </summary>
	public static List<MiniCardInfo> ConvertAll(List<MiniPlayerInfo> pInfos) {
		// Builds one wrapper per record, in input order, and each one runs the spec lookup in the
		// constructor.
		List<MiniCardInfo> mInfos = new List<MiniCardInfo>();
		foreach (MiniPlayerInfo info in pInfos) {
			mInfos.Add(new MiniCardInfo(info));
		}
		return mInfos;
	}
		
	/// <summary>
	/// インスタンス化.
	/// </summary>
	public static List<PlayerInfo> ToPlayerInfos(List<MiniPlayerInfo> miniPlayers) {
		List<PlayerInfo> pInfos = new List<PlayerInfo>();
		// Empty slots are kept and come back as PlayerInfo with team -1, so the output has as many
		// entries as the input and keeps its order.
		List<MiniCardInfo> mInfos = ConvertAll(miniPlayers);
		foreach (MiniCardInfo mInfo in mInfos) {
			pInfos.Add(mInfo.ToPlayerInfo());
		}
		return pInfos;
	}

	/// <summary>
	/// インスタンス化.
	/// </summary>
	public static List<OriginalPlayerInfo> ToOriginalPlayerInfos(List<MiniPlayerInfo> miniPlayers) {
		// Unlike ToPlayerInfos, this drops non-original players, so the result can be shorter than
		// the input.
		List<OriginalPlayerInfo> pInfos = new List<OriginalPlayerInfo>();
		List<MiniCardInfo> mInfos = ConvertAll(miniPlayers);
		foreach (MiniCardInfo mInfo in mInfos) {
			if (!mInfo.IsOriginal()) {// 普通の選手は対象外
				continue;
			}
			pInfos.Add(mInfo.ToOriginalPlayerInfo());
		}
		return pInfos;
	}

	/// <summary>
	/// インスタンス化.
	/// </summary>
	public static PlayerInfo ToPlayerInfo(MiniPlayerInfo miniPlayers, bool force = false) {
		// Wraps the record in a temporary MiniCardInfo only to run the instance conversion with
		// the same force flag.
		MiniCardInfo mInfo = new MiniCardInfo(miniPlayers);
		return mInfo.ToPlayerInfo(force);
	}

	/// <summary>
	/// プロトコルパラメータに変更
	/// </summary>
	/// <returns>プロトコルパラメータ.</returns>
	public PlayerInfo ToPlayerInfo(bool force = false)
	{
		PlayerInfo pInfo = new PlayerInfo();
		// Without a playerId the result is a blank PlayerInfo marked with team -1; force skips
		// this check and converts the record anyway.
		if (info.playerId <= 0 && !force) {
			pInfo.team = -1;
			return pInfo;
		}

		pInfo.teamId = info.teamId;
		pInfo.playerId = info.playerId;
		pInfo.cardId = info.cardId;
		pInfo.originalPlayerId = info.originalId;
		// Protocol type code: 2 for a pitcher, 1 for everything else.
		pInfo.type = (info.IsPitcher() == true) ? 2 : 1;
		pInfo.mainPositionId = info.mainPosition;
		pInfo.position = new List<int>(info.position);
		// The record holds a single condition, so it is repeated into five slots.
		pInfo.originalConditions = new List<int>(){ info.condition, info.condition, info.condition, info.condition, info.condition };
		// A separate list, so later changes to the current conditions leave the original ones
		// intact.
		pInfo.currentConditions = new List<int>(pInfo.originalConditions);
		pInfo.remaining = info.remaining;
		pInfo.contractFlag = ((info.IsOccurrenceState(StateType.Contracted) == true) ? 1 : 0);
		pInfo.resultList = new List<double>();
		pInfo.latestResultList = new List<double>();
		pInfo.personalResultList = new List<int>();
		pInfo.powerupCount = info.powerupCount;

		pInfo.studyInfoList = new List<StudyInfo>();
		// The ThreeTimeStudy state value gives how many study slots to emit; an active study takes
		// one of them as an InStudy (0) entry.
		int studyMaxCount = info.IsOccurrenceStateValue(StateType.ThreeTimeStudy);
		if(info.IsOccurrenceState(StateType.InStudy)) {
			StudyInfo o = new StudyInfo();
			o.status = (int)EnableOrDisableType.InStudy;
			pInfo.studyInfoList.Add(o);
			studyMaxCount--;
		}
		// The remaining slots are Enable (1); e.g. a value of 3 with InStudy set gives [0, 1, 1],
		// without it [1, 1, 1]; a value of 0 with InStudy set gives [0], since a negative count
		// runs no loop.
		for(int i = 0; i < studyMaxCount; i++) {
			StudyInfo o = new StudyInfo();
			o.status = (int)EnableOrDisableType.Enable;
			pInfo.studyInfoList.Add(o);
		}

		pInfo.exchange = info.exchange;
		pInfo.popularity = info.popularity;
		pInfo.rare = info.rarity;
		// Tired is sent as a fatigue of 999 and PowerUp as a flashRate of 4; otherwise both are 0.
		pInfo.fatigue = (info.IsOccurrenceState(StateType.Tired) == true) ? 999 : 0;
		pInfo.flashRate = (info.IsOccurrenceState(StateType.PowerUp) == true) ? 4 : 0;
		pInfo.studyEnableCount = info.IsOccurrenceStateValue(StateType.StudyEnableCount);
		pInfo.battingLinkageBonus = info.supportBonus;
		pInfo.skillList = info.skills;
		pInfo.skillSlot = info.slot;
		pInfo.extendSkillList = info.extendSkillList;

		pInfo.potentialId = info.potentialId;
		pInfo.potentialLv = info.potentialLv;

		// Leaves pInfo.reactionLevel unset when info.reactionLevel has neither 7 nor 14 entries.
		SetReactionLevel(pInfo);

		pInfo.battingOrder = new List<int>(info.battingOrder);
		pInfo.battingOrderAptitude = GetBattingOrderAptitude(info.battingOrderAptitude);
		pInfo.pitcherAptitude = GetPitcherAptitude(info.pitcherAptitude);


		// Team comes from the spec; with a null spec, as for a forced empty record, team keeps its
		// default.
		PlayerSpec spec = info.GetSpec();
		if (spec != null) {
			pInfo.team = (int)spec.TeamNumber;
		}
		// Exactly one of the two parameter sets is filled; the spec may be null here, and
		// SetPitcherParam handles that case.
		if (pInfo.IsPitcher()) {
			SetPitcherParam(pInfo, spec, info.breakingBalls);
		} else {
			SetFielderParam(pInfo, (MainPositionType)info.mainPosition);
		}
		pInfo.spEffect = info.spEffect;
		pInfo.rebirthMax = info.rebirthMax;
		pInfo.rebirthSpSoulMax = info.rebirthSpSoulMax;

		pInfo.orverlapCount = info.orverlapCount;
		pInfo.gameEventType = info.gameEventType;
		pInfo.isEnabledEventPower = info.isEnabledEventPower;
		pInfo.parameterEventPower = info.parameterEventPower;
		pInfo.pointEventPower = info.pointEventPower;

		pInfo.isLeader = info.isLeader;

		return pInfo;
	}

	/// <summary>
	/// Maps the six capability values onto fielder_param2 to fielder_param9 by fixed index and
	/// leaves params 10 to 12 empty.
	/// </summary>
	private void SetFielderParam(PlayerInfo fielder, MainPositionType mainPos) {
		bool enableGameEvent = false;
		// Exactly 6 entries gives base values only; exactly 12 adds event values from indices 6 to
		// 11, but only if isEnabledEventPower is above 0; any other length returns without setting
		// any fielder param.
		if(info.capabilities.Count != PLAYER_CAPABILITY_SIZE) {
			if(info.capabilities.Count == PLAYER_CAPABILITY_SIZE*2) {
				if(info.isEnabledEventPower > 0) {
					enableGameEvent = true;
				}
			} else {
				return;
			}
		}

		fielder.fielder_param2 = new PlayerParam();
		// fielder_param2 and fielder_param3 both come from capability 0; param4 takes 1, param5
		// takes 5, param6 takes 3, and param7 and param8 both take 2.
		fielder.fielder_param2.paramBase = info.capabilities[0];
		if(enableGameEvent) {
			fielder.fielder_param2.paramGameEventPower = info.capabilities[0 + PLAYER_CAPABILITY_SIZE];
		}

		fielder.fielder_param3 = new PlayerParam();
		fielder.fielder_param3.paramBase = info.capabilities[0];
		if(enableGameEvent) {
			fielder.fielder_param3.paramGameEventPower = info.capabilities[0 + PLAYER_CAPABILITY_SIZE];
		}

		fielder.fielder_param4 = new PlayerParam();
		fielder.fielder_param4.paramBase = info.capabilities[1];
		if(enableGameEvent) {
			fielder.fielder_param4.paramGameEventPower = info.capabilities[1 + PLAYER_CAPABILITY_SIZE];
		}

		fielder.fielder_param5 = new PlayerParam();
		fielder.fielder_param5.paramBase = info.capabilities[5];
		if(enableGameEvent) {
			fielder.fielder_param5.paramGameEventPower = info.capabilities[5 + PLAYER_CAPABILITY_SIZE];
		}

		fielder.fielder_param6 = new PlayerParam();
		fielder.fielder_param6.paramBase = info.capabilities[3];
		if(enableGameEvent) {
			fielder.fielder_param6.paramGameEventPower = info.capabilities[3 + PLAYER_CAPABILITY_SIZE];
		}

		fielder.fielder_param7 = new PlayerParam();
		fielder.fielder_param7.paramBase = info.capabilities[2];
		if(enableGameEvent) {
			fielder.fielder_param7.paramGameEventPower = info.capabilities[2 + PLAYER_CAPABILITY_SIZE];
		}

		fielder.fielder_param8 = new PlayerParam();
		fielder.fielder_param8.paramBase = info.capabilities[2];
		if(enableGameEvent) {
			fielder.fielder_param8.paramGameEventPower =  info.capabilities[2 + PLAYER_CAPABILITY_SIZE];
		}

		int ReactionLevelBase = 0;
		int ReactionLevelGameEvent = 0;
		// Multiplier for capability 4 in fielder_param9; catchers use 5 instead of 4.
		int deltaPaceofStep = 4;
		// Picks the reaction level of the main position; an unlisted position leaves it at 0. The
		// indices read here need info.reactionLevel to have at least 7 entries, or 14 when event
		// values are used.
		switch (mainPos){
		case MainPositionType.Catcher:
			ReactionLevelBase = info.reactionLevel[1];
			if(enableGameEvent) {
				ReactionLevelGameEvent = info.reactionLevel[1 + REACTIONLEVEL_SIZE];
			}
			deltaPaceofStep++;
			break;
		case MainPositionType.Outfield:
			ReactionLevelBase = info.reactionLevel[6];
			if(enableGameEvent) {
				ReactionLevelGameEvent = info.reactionLevel[6 + REACTIONLEVEL_SIZE];
			}
			break;
		case MainPositionType.FirstBase:
			ReactionLevelBase = info.reactionLevel[2];
			if(enableGameEvent) {
				ReactionLevelGameEvent = info.reactionLevel[2 + REACTIONLEVEL_SIZE];
			}
			break;
		case MainPositionType.SecondBase:
			ReactionLevelBase = info.reactionLevel[3];
			if(enableGameEvent) {
				ReactionLevelGameEvent = info.reactionLevel[3 + REACTIONLEVEL_SIZE];
			}
			break;
		case MainPositionType.ThirdBase:
			ReactionLevelBase = info.reactionLevel[4];
			if(enableGameEvent) {
				ReactionLevelGameEvent = info.reactionLevel[4 + REACTIONLEVEL_SIZE];
			}
			break;
		case MainPositionType.Short:
			ReactionLevelBase = info.reactionLevel[5];
			if(enableGameEvent) {
				ReactionLevelGameEvent = info.reactionLevel[5 + REACTIONLEVEL_SIZE];
			}
			break;
		}

		int paceofStep = info.capabilities[4];
		// E.g. capability 4 = 10 for a catcher with reactionLevel[1] = 3 gives 10 * 5 - 3 = 47; an
		// outfielder with reactionLevel[6] = 2 gives 10 * 4 - 2 = 38.
		int basic = paceofStep * deltaPaceofStep - ReactionLevelBase;
		fielder.fielder_param9 = new PlayerParam();
		fielder.fielder_param9.paramBase = basic;
		// The event value is set whenever event power is enabled, as for the other params.
		if(enableGameEvent) {
			int gameEvent = info.capabilities[4 + PLAYER_CAPABILITY_SIZE];
			fielder.fielder_param9.paramGameEventPower = gameEvent * deltaPaceofStep - ReactionLevelGameEvent;
		}

		fielder.fielder_param10 = new PlayerParam();
		fielder.fielder_param11 = new PlayerParam();
		fielder.fielder_param12 = new PlayerParam();
	}

	/// <summary>
	/// Fills pitcher_param1 to pitcher_param5 and pitcher_param16 from capabilities, then the
	/// breaking-ball params 6 to 15 from breakingBalls, using the same 6-or-12 length rule as the
	/// fielder mapping.
	/// </summary>
	private void SetPitcherParam(PlayerInfo pitcher, PlayerSpec spec, List<int> breakingBalls) {
		bool enableGameEvent = false;
		if(info.capabilities.Count != PLAYER_CAPABILITY_SIZE) {
			if(info.capabilities.Count == PLAYER_CAPABILITY_SIZE*2) {
				if(info.isEnabledEventPower > 0) {
					enableGameEvent = true;
				}
			} else {
				return;
			}
		}

		// Index map: param1 takes 0, param2 takes 1, param3 takes 2, param4 takes 4, param5 takes
		// 5, and param16 takes 3.
		pitcher.pitcher_param1 = new PlayerParam();
		pitcher.pitcher_param1.paramBase = info.capabilities[0];
											
		if(enableGameEvent) {
			pitcher.pitcher_param1.paramGameEventPower = info.capabilities[0 + PLAYER_CAPABILITY_SIZE];
		}

		pitcher.pitcher_param2 = new PlayerParam();
		pitcher.pitcher_param2.paramBase = info.capabilities[1];
		if(enableGameEvent) {
			pitcher.pitcher_param2.paramGameEventPower = info.capabilities[1 + PLAYER_CAPABILITY_SIZE];
		}

		pitcher.pitcher_param3 = new PlayerParam();
		pitcher.pitcher_param3.paramBase = info.capabilities[2];
		if(enableGameEvent) {
			pitcher.pitcher_param3.paramGameEventPower = info.capabilities[2 + PLAYER_CAPABILITY_SIZE];
		}

		pitcher.pitcher_param4 = new PlayerParam();
		pitcher.pitcher_param4.paramBase = info.capabilities[4];
		if(enableGameEvent) {
			pitcher.pitcher_param4.paramGameEventPower = info.capabilities[4 + PLAYER_CAPABILITY_SIZE];
		}

		pitcher.pitcher_param5 = new PlayerParam();
		pitcher.pitcher_param5.paramBase = info.capabilities[5];
		if(enableGameEvent) {
			pitcher.pitcher_param5.paramGameEventPower = info.capabilities[5 + PLAYER_CAPABILITY_SIZE];
		}

		pitcher.pitcher_param16 = new PlayerParam();
		pitcher.pitcher_param16.paramBase = info.capabilities[3];
		if(enableGameEvent) {
			pitcher.pitcher_param16.paramGameEventPower = info.capabilities[3 + PLAYER_CAPABILITY_SIZE];
		}

		// Without a spec, no breaking-ball params other than param6 are created, and the method
		// stops here.
		if(spec == null) {
			// 変化球がない選手はスプリットが設定されないのでHRH基本値を入れてごまかします
			pitcher.pitcher_param6 = new PlayerParam();
			pitcher.pitcher_param6.paramBase = info.capabilities[3];
			if(enableGameEvent) {
				pitcher.pitcher_param6.paramGameEventPower = info.capabilities[3 + PLAYER_CAPABILITY_SIZE];
			}

			return;
		}

		 // Reads exactly ten type entries, so pitcherBreakingBallTypeList must hold at least ten.
		 List<PitchesVarietyType> breakingBallArr = new List<PitchesVarietyType>(){
		 	(PitchesVarietyType)info.pitcherBreakingBallTypeList[0],
			(PitchesVarietyType)info.pitcherBreakingBallTypeList[1],
			(PitchesVarietyType)info.pitcherBreakingBallTypeList[2],
			(PitchesVarietyType)info.pitcherBreakingBallTypeList[3],
			(PitchesVarietyType)info.pitcherBreakingBallTypeList[4],
			(PitchesVarietyType)info.pitcherBreakingBallTypeList[5],
			(PitchesVarietyType)info.pitcherBreakingBallTypeList[6],
			(PitchesVarietyType)info.pitcherBreakingBallTypeList[7],
			(PitchesVarietyType)info.pitcherBreakingBallTypeList[8],
			(PitchesVarietyType)info.pitcherBreakingBallTypeList[9],
		 };
		pitcher.pitcher_breaking_ball_type_list = info.pitcherBreakingBallTypeList;

		pitcher.pitcher_param6 = new PlayerParam();
		pitcher.pitcher_param7 = new PlayerParam();
		pitcher.pitcher_param8 = new PlayerParam();
		pitcher.pitcher_param9 = new PlayerParam();
		pitcher.pitcher_param10 = new PlayerParam();
		pitcher.pitcher_param11 = new PlayerParam();
		pitcher.pitcher_param12 = new PlayerParam();
		pitcher.pitcher_param13 = new PlayerParam();
		pitcher.pitcher_param14 = new PlayerParam();
		pitcher.pitcher_param15 = new PlayerParam();

		// The list holds the same PlayerParam objects assigned to pitcher_param6 to
		// pitcher_param15, so writing through it fills those fields.
		List<PlayerParam> pBallParam = new List<PlayerParam>() {
			pitcher.pitcher_param6,
			pitcher.pitcher_param7 ,
			pitcher.pitcher_param8 ,
			pitcher.pitcher_param9 ,
			pitcher.pitcher_param10 ,
			pitcher.pitcher_param11 ,
			pitcher.pitcher_param12 ,
			pitcher.pitcher_param13 ,
			pitcher.pitcher_param14 ,
			pitcher.pitcher_param15 };

		int breakingBallIndex = 0;
		// Packs values: the k-th non-None type slot gets breakingBalls[k] in the k-th param, so
		// gaps in the type list do not leave gaps in params 6 to 15; e.g. types [Slider, None,
		// Fork, None, …] with breakingBalls [5, 3] give param6 = 5 and param7 = 3.
		foreach (PitchesVarietyType type in breakingBallArr) {
			if(breakingBalls.Count <= breakingBallIndex) {
				break;
			}
			if(pBallParam.Count <= breakingBallIndex) {
				break;
			}
			if(type == PitchesVarietyType.None) {
				continue;
			}

			pBallParam[breakingBallIndex].paramBase = breakingBalls[breakingBallIndex];
			breakingBallIndex++;
		}

		// The event pass runs only when breakingBalls holds exactly twice the number of base
		// values it assigned; e.g. [5, 3, 1, 2] after two base values sets the event power of
		// param6 to 1 and of param7 to 2, by offsetting the index by breakingBallSize.
		if(enableGameEvent && breakingBalls.Count == breakingBallIndex * 2) {
			int breakingBallSize = breakingBallIndex;
			foreach (PitchesVarietyType type in breakingBallArr) {
				if(breakingBalls.Count <= breakingBallIndex) {
					break;
				}
				if(type == PitchesVarietyType.None) {
					continue;
				}

				pBallParam[breakingBallIndex - breakingBallSize].paramGameEventPower = breakingBalls[breakingBallIndex];
				breakingBallIndex++;
			}
		}
	}

	/// <summary>
	/// Builds the seven per-position reaction levels with the same 7-or-14 length rule; any other
	/// length leaves pInfo.reactionLevel unset.
	/// </summary>
	private void SetReactionLevel(PlayerInfo pInfo){
		bool enableGameEvent = false;
		if(info.reactionLevel.Count != REACTIONLEVEL_SIZE) {
			if(info.reactionLevel.Count == REACTIONLEVEL_SIZE*2) {
				if(info.isEnabledEventPower > 0) {
					enableGameEvent = true;
				}
			} else {
				return;
			}
		}

		// Indices 0 to 6 map to pitcher, catcher, first, second, third, short and outfield, and
		// event values sit 7 entries later.
		pInfo.reactionLevel = new ReactionLevel();
		pInfo.reactionLevel.pitcher = new PlayerParam();
		pInfo.reactionLevel.pitcher.paramBase = info.reactionLevel[0];
		if(enableGameEvent) {
			pInfo.reactionLevel.pitcher.paramGameEventPower = info.reactionLevel[0 + REACTIONLEVEL_SIZE];
		}
		pInfo.reactionLevel.catcher = new PlayerParam();
		pInfo.reactionLevel.catcher.paramBase = info.reactionLevel[1];
		if(enableGameEvent) {
			pInfo.reactionLevel.catcher.paramGameEventPower = info.reactionLevel[1 + REACTIONLEVEL_SIZE];
		}
		pInfo.reactionLevel.firstBase = new PlayerParam();
		pInfo.reactionLevel.firstBase.paramBase = info.reactionLevel[2];
		if(enableGameEvent) {
			pInfo.reactionLevel.firstBase.paramGameEventPower = info.reactionLevel[2 + REACTIONLEVEL_SIZE];
		}
		pInfo.reactionLevel.secondBase = new PlayerParam();
		pInfo.reactionLevel.secondBase.paramBase = info.reactionLevel[3];
		if(enableGameEvent) {
			pInfo.reactionLevel.secondBase.paramGameEventPower = info.reactionLevel[3 + REACTIONLEVEL_SIZE];
		}
		pInfo.reactionLevel.thirdBase = new PlayerParam();
		pInfo.reactionLevel.thirdBase.paramBase = info.reactionLevel[4];
		if(enableGameEvent) {
			pInfo.reactionLevel.thirdBase.paramGameEventPower = info.reactionLevel[4 + REACTIONLEVEL_SIZE];
		}
		pInfo.reactionLevel.shortBase = new PlayerParam();
		pInfo.reactionLevel.shortBase.paramBase = info.reactionLevel[5];
		if(enableGameEvent) {
			pInfo.reactionLevel.shortBase.paramGameEventPower = info.reactionLevel[5 + REACTIONLEVEL_SIZE];
		}
		pInfo.reactionLevel.outfield = new PlayerParam();
		pInfo.reactionLevel.outfield.paramBase = info.reactionLevel[6];
		if(enableGameEvent) {
			pInfo.reactionLevel.outfield.paramGameEventPower = info.reactionLevel[6 + REACTIONLEVEL_SIZE];
		}
	}

	/// <summary>
	/// プロトコルパラメータに変更(オリジナル選手)
	/// </summary>
	/// <returns>プロトコルパラメータ.</returns>
	public OriginalPlayerInfo ToOriginalPlayerInfo() {
		return new OriginalPlayerInfo();
	}

	/// <summary>
	/// A list shorter than 4 returns a PitcherAptitude with no slots set; entries past the fourth
	/// are ignored.
	/// </summary>
	public static PitcherAptitude GetPitcherAptitude(List<int> pitcherAptitude) {
		PitcherAptitude ret = new PitcherAptitude();

		if(pitcherAptitude.Count < PITCHER_APTITUDE_SIZE) {
			return ret;
		}

		// Entries 0 to 3 fill forerunner, relay, setupper and prevention, in that order; only base
		// values are set, never event power.
		ret.forerunner = new PlayerParam() {paramBase = pitcherAptitude[0]};
		ret.relay = new PlayerParam() {paramBase = pitcherAptitude[1]};
		ret.setupper = new PlayerParam() {paramBase = pitcherAptitude[2]};
		ret.prevention = new PlayerParam() {paramBase = pitcherAptitude[3]};
		return ret;
	}
	/// <summary>
	/// A list shorter than 3 returns an empty BattingOrderAptitude; otherwise entries 0 to 2 fill
	/// top, cleanup and bottom.
	/// </summary>
	public static BattingOrderAptitude GetBattingOrderAptitude(List<int> battingOrderLevel) {
		BattingOrderAptitude ret = new BattingOrderAptitude();

		if(battingOrderLevel.Count < BATTING_ORDER_LEVEL_SIZE) {
			return ret;
		}
		ret.top = new PlayerParam(){paramBase = battingOrderLevel[0]};
		ret.cleanup = new PlayerParam(){paramBase = battingOrderLevel[1]};
		ret.bottom = new PlayerParam(){paramBase = battingOrderLevel[2]};
		return ret;
	}
	/// <summary>
	/// プレイヤーのデバッグ用ログ出力
	/// </summary>
	/// <param name="players">Players.</param>
	public static void DebugLogPlayers(List<MiniPlayerInfo> players) {
		// Builds one line per player in a StringBuilder.
		StringBuilder sb = new StringBuilder("\n");

		foreach (MiniPlayerInfo player in players) {
			PlayerSpec spec = player.GetSpec();
			// The spec is used for the name and card id, so every player passed in must resolve a
			// non-null spec. Original players are labelled with their originalId instead of the
			// card id.
			string pNumber = (player.IsOriginal() == true) ? "オリジナル"+player.originalId : spec.CardId.ToString();
			// A player type of 1 is labelled as a batter; any other value is labelled as a
			// pitcher.
			if (player.type == 1) {
				sb.AppendLine("打者 [" + pNumber + "]" + spec.FullName + " pid=" + player.playerId);
			} else {
				sb.AppendLine("投手 [" + pNumber + "]" + spec.FullName + " pid=" + player.playerId);
			}
		}
	}
	/// <summary>
	/// プレイヤーのデバッグ用ログ出力
	/// </summary>
	/// <param name="players">Players.</param>
	public static void DebugLogPlayers(List<MiniCardInfo> mInfos) {
		// Unwraps each card to its record and reuses the MiniPlayerInfo overload.
		List<MiniPlayerInfo> players = new List<MiniPlayerInfo>();
		foreach (MiniCardInfo mInfo in mInfos) {
			players.Add(mInfo.info);
		}
		DebugLogPlayers(players);
	}

}

}//namespace Zentenix
