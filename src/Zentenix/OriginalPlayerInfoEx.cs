/*
 * Wraps an original player's record for display. Setting opInfo converts the record into the base
 * player info and a player spec, then rebuilds the capability list as fielder or pitcher rows. The
 * constructor can then overwrite skills, extended skill slots, potential and study entries with a
 * debuted record's values. The image-name helpers and the scout opinion read the stored record.
 * The team number comes from the application's team info.
 */
using Zentenix.Define.OriginalPlayer;
using Zentenix.ProtocolService.Param;
using System.Collections.Generic;
using Zentenix.Define.Player;

namespace Zentenix
{
	public class OriginalPlayerInfoEx : PlayerInfoExtends
	{
		public SpriteStocker playerImageStocker;

		/// <summary>
		/// Backing store for opInfo. Only the opInfo setter assigns it, which keeps the converted
		/// info, spec and capabilities in step with it.
		/// </summary>
		Zentenix.ProtocolService.Param.OriginalPlayerInfo RealOriginalPlayerInfo;
		
		#region ctor
		/// <summary>
		/// Assigns the record through opInfo first, which builds the conversions and capabilities.
		/// The debuted copy runs only when a debuted record is given and playerInfo is non-null. A
		/// null or empty debuted list leaves the existing entries in place.
		/// </summary>
		public OriginalPlayerInfoEx(Zentenix.ProtocolService.Param.OriginalPlayerInfo info, DebutedOriginalPlayerInfo debutedInfo = null)
		{
			opInfo = info;

			if(debutedInfo != null && playerInfo != null){
				// スキル情報のみの更新対応
				if(debutedInfo.skillList != null && debutedInfo.skillList.Count > 0){
					// An existing list is cleared and reused, so entries are replaced rather than
					// appended.
					if(playerInfo.skillList == null){
						playerInfo.skillList = new List<int>();
					}else{
						playerInfo.skillList.Clear();
					}
					for (int i = 0; i < debutedInfo.skillList.Count; i++) {
						playerInfo.skillList.Add (debutedInfo.skillList [i]);
					}
				}
				
				if(debutedInfo.extendSkillList != null && debutedInfo.extendSkillList.Count > 0){
					if(playerInfo.extendSkillList == null){
						playerInfo.extendSkillList =  new List<SkillSlot>();
					}else{
						playerInfo.extendSkillList.Clear();
					}
					// Each slot is copied field by field into a new SkillSlot, so the player info
					// holds its own slot objects.
					for(int i = 0; i < debutedInfo.extendSkillList.Count; i++){
						SkillSlot sSkill = new SkillSlot();
						sSkill.slotNo = debutedInfo.extendSkillList[i].slotNo;
						sSkill.condition = debutedInfo.extendSkillList[i].condition;
						sSkill.openSlot = debutedInfo.extendSkillList[i].openSlot;
						playerInfo.extendSkillList.Add(sSkill);
					}
				}
				
				// Unlike the lists, potential id and level are copied even when zero.
				playerInfo.potentialId = debutedInfo.potentialId;
				playerInfo.potentialLv = debutedInfo.potentialLv;
				
				if(debutedInfo.studyInfoList!= null && debutedInfo.studyInfoList.Count > 0){
					if(playerInfo.studyInfoList == null){
						playerInfo.studyInfoList = new List<StudyInfo>();
					}else{
						playerInfo.studyInfoList.Clear();
					}
					for(int i = 0; i < debutedInfo.studyInfoList.Count; i++){
						StudyInfo sInfo = new StudyInfo();
						sInfo.placeId = debutedInfo.studyInfoList[i].placeId;
						sInfo.status = debutedInfo.studyInfoList[i].status;
						playerInfo.studyInfoList.Add(sInfo);					
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// The order matters because SetParamData reads both RealOriginalPlayerInfo and
		/// RealPlayerInfo. The record must be non-null, since SetParamData reads its mainPosition.
		/// </summary>
		public Zentenix.ProtocolService.Param.OriginalPlayerInfo opInfo
		{
			get{
				return RealOriginalPlayerInfo;
			}
			
			set{
				RealOriginalPlayerInfo = value;
				RealPlayerInfo = OriginalPlayerInfoConverter.ConvertToPlayerInfo(value);
				_playerSpec = OriginalPlayerInfoConverter.ConvertToPlayerSpec(value);
				SetParamData();
			}
		}
		
		PlayerSpec _playerSpec;
		public PlayerSpec playerSpec{
			get{
				return _playerSpec;
			}
		}
		
		public string GetScoutOpinion()
		{
			return OriginalPlayerDefines.GetScoutOpinion(opInfo, false);
		}
		
		/// <summary>
		/// The big and mini helpers pass the same card image id, player type, throwing and batting
		/// types, and differ only in the requested size.
		/// </summary>
		public string GetBigCardImageName()
		{
			return CardImageHelper.GetOriginalPlayerImageName(opInfo.cardImageId, playerInfo.type, opInfo.thowingType, opInfo.battingType, CardImageHelper.ImageSizeType.BIG);
		}

		public string GetMiniCardImageName()
		{
			return CardImageHelper.GetOriginalPlayerImageName(opInfo.cardImageId, playerInfo.type, opInfo.thowingType, opInfo.battingType, CardImageHelper.ImageSizeType.SMALL);
		}
		//パラメーターの設定
		void SetParamData()
		{
			// Clearing first makes a repeated opInfo assignment replace the capability rows
			// instead of adding to them.
			playerCapabilities.Clear();
			
			 // Non-pitchers get Hit, LongHit, Run, Bunt, Defense and F_Spilit in that order.
			 // Pitchers get BallSpeed, BallPower, BallControl, BreakingBall, PhysicalStrength and
			 // P_Spilit.
			 if(!Zentenix.Define.Original.OriginalDefines.isPitcher((MainPositionType)RealOriginalPlayerInfo.mainPosition)){
                playerCapabilities.Add(PlayerParamAverageCapability(new List<PlayerParam>
                                       {RealPlayerInfo.fielder_param2,RealPlayerInfo.fielder_param3},
                                       PlayerCapability.Type.Hit));
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.fielder_param4,PlayerCapability.Type.LongHit));
                playerCapabilities.Add(PlayerParamAverageCapability(new List<PlayerParam>
                                       {RealPlayerInfo.fielder_param7,RealPlayerInfo.fielder_param8},
                                       PlayerCapability.Type.Run));
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.fielder_param6,PlayerCapability.Type.Bunt));
                // Defense starts from three params. A catcher adds two more, for five in all. Each
                // other listed position adds its own reaction level, for four. Any unlisted
                // position keeps three.
                var paramList = new List<global::Zentenix.ProtocolService.Param.PlayerParam>{RealPlayerInfo.fielder_param9,RealPlayerInfo.fielder_param10,RealPlayerInfo.fielder_param11};
                switch ((MainPositionType)RealOriginalPlayerInfo.mainPosition){
                    case MainPositionType.CATCHER:
                        paramList.Add(RealPlayerInfo.fielder_param12);
                        paramList.Add(RealPlayerInfo.reactionLevel.catcher);
                        break;
                    case MainPositionType.OUTFIELDER:
                        paramList.Add(RealPlayerInfo.reactionLevel.outfield);
                        break;
                    case MainPositionType.FIRSTBASE:
                        paramList.Add(RealPlayerInfo.reactionLevel.firstBase);
                        break;
                    case MainPositionType.SECONDBASE:
                        paramList.Add(RealPlayerInfo.reactionLevel.secondBase);
                        break;
                    case MainPositionType.THIRDBASE:
                        paramList.Add(RealPlayerInfo.reactionLevel.thirdBase);
                        break;
                    case MainPositionType.SHORTSTOP:
                        paramList.Add(RealPlayerInfo.reactionLevel.shortBase);
                        break;
                }
                playerCapabilities.Add (PlayerParamAverageCapability(paramList, PlayerCapability.Type.Defense));
                playerCapabilities.Add (new PlayerCapability(RealPlayerInfo.fielder_param5, PlayerCapability.Type.F_Spilit));
            }else{
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.pitcher_param1, PlayerCapability.Type.BallSpeed));
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.pitcher_param2, PlayerCapability.Type.BallPower));
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.pitcher_param3, PlayerCapability.Type.BallControl));
                // Ten params matched by position to the pitch list built below.
                var paramList = new List<PlayerParam>{RealPlayerInfo.pitcher_param6, RealPlayerInfo.pitcher_param7, RealPlayerInfo.pitcher_param8, RealPlayerInfo.pitcher_param9,
                    RealPlayerInfo.pitcher_param10, RealPlayerInfo.pitcher_param11, RealPlayerInfo.pitcher_param12, RealPlayerInfo.pitcher_param13,
                    RealPlayerInfo.pitcher_param14, RealPlayerInfo.pitcher_param15};
                
                // 実際に持つ球種
                typeOfPtichInfoList = new List<TypeOfPitchInfo>();
                // Each variety becomes a TypeOfPitchInfo, and entries whose typeId is 0 are
                // removed. Survivors shift up, so the i-th kept entry takes paramList[i] through
                // PlayerParamSum. For example, three varieties with the middle one dropped leave
                // two entries, which take paramList[0] and paramList[1].
                foreach(PitchesVarietyType varietyId in RealOriginalPlayerInfo.pitchesVarieties){
                    typeOfPtichInfoList.Add(new TypeOfPitchInfo(0,varietyId));
                }
                typeOfPtichInfoList.RemoveAll(x => x.typeId == 0);
				
                for (int i = 0; i < typeOfPtichInfoList.Count; i++)
                {
                    typeOfPtichInfoList[i].value = PlayerParamSum(paramList[i]);
                }
				
                playerCapabilities.Add (new PlayerCapability (RealPlayerInfo.pitcher_param16, PlayerCapability.Type.BreakingBall));
                playerCapabilities.Add (new PlayerCapability (RealPlayerInfo.pitcher_param4, PlayerCapability.Type.PhysicalStrength));
                playerCapabilities.Add (new PlayerCapability (RealPlayerInfo.pitcher_param5, PlayerCapability.Type.P_Spilit));
            }
        }
        /// <summary>
        /// Uses the fan team id only when the application model exists and has team info. Otherwise
        /// it returns the default TeamNo.
        /// </summary>
        public override TeamNo GetTeamNo ()
        {
            if (ApplicationModel.IsExist && ApplicationModel.Instance.teamInfo != null)
                return (TeamNo) ApplicationModel.Instance.teamInfo.fanTeamId;
            return default(TeamNo);
        }
	}
}
