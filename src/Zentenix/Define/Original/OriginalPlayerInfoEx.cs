/*
 * Wraps an original player record so it can be compared like a regular player. Assigning opInfo
 * converts the record into RealPlayerInfo and a PlayerSpec, then rebuilds the inherited
 * playerCapabilities list from those converted values. Fielders and pitchers get different
 * capability lists. For pitchers, typeOfPtichInfoList is also filled with a score for each pitch.
 * Card image names and the scout opinion are worked out on demand from the stored record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Player;
using Zentenix.Define.OriginalPlayer;

namespace Zentenix.Define.Original
{
    /// <summary>
    /// オリジナル選手の情報に加えて、
    /// 能力値の合計でソートしたい場合などに活用
    /// </summary>
    public class OriginalPlayerInfoEx : PlayerInfoExtends
    {
		public SpriteStocker playerImageStocker;
        /// <summary>
        /// Source record for RealPlayerInfo and _playerSpec; all three are only replaced together
        /// in the opInfo setter.
        /// </summary>
        private OriginalPlayerInfo RealOriginalPlayerInfo;
        private PlayerSpec _playerSpec;
        /// <summary>
        /// Goes through the property so conversion and capability setup already happen at
        /// construction.
        /// </summary>
        public OriginalPlayerInfoEx(OriginalPlayerInfo info){
            opInfo = info;
        }
        public OriginalPlayerInfo opInfo
        {
            set
            {
                // Order matters: SetParamData reads mainPosition and pitchesVarieties from this
                // field and parameters from RealPlayerInfo, so both must be assigned before it
                // runs.
                this.RealOriginalPlayerInfo = value;
                this.RealPlayerInfo = OriginalPlayerInfoConverter.ConvertToPlayerInfo(value);
                _playerSpec = OriginalPlayerInfoConverter.ConvertToPlayerSpec(value);
                 SetParamData();
            }
            get
            {
                return RealOriginalPlayerInfo;
            }
        }

        /// <summary>
        /// Read-only; it changes only when opInfo is reassigned.
        /// </summary>
        public PlayerSpec playerSpec
        {
            get
            {
                return _playerSpec;
            }
        }

        public string GetScoutOpinion()
        {
            return OriginalPlayerDefines.GetScoutOpinion(opInfo, false);
        }
        /// <summary>
        /// 大きい用の選手カードイメージパスを取得する
        /// </summary>
        public string GetBigCardImageName()
        {
            // Image variant depends on the inherited playerInfo.type plus the record's throwing
            // and batting types; only the size argument differs from GetMiniCardImageName.
            return CardImageHelper.GetOriginalPlayerImageName(opInfo.cardImageId, playerInfo.type, opInfo.thowingType, opInfo.battingType, CardImageHelper.ImageSizeType.BIG);
        }

        /// <summary>
        /// 小さい用の選手カードイメージパスを取得する
        /// </summary>
        public string GetMiniCardImageName()
        {
            return CardImageHelper.GetOriginalPlayerImageName(opInfo.cardImageId, playerInfo.type, opInfo.thowingType, opInfo.battingType, CardImageHelper.ImageSizeType.SMALL);
        }

        /// <summary>
        /// 比較項目であるパラメータリストを設定
        /// </summary>
        private void SetParamData()
        {

            // Cleared first so reassigning opInfo replaces the previous list instead of appending
            // to it.
            playerCapabilities.Clear();
            if (!PlayerType.isPitcher(RealOriginalPlayerInfo.mainPosition))
            {
                // Non-pitchers get six entries in fixed order: average of param2/3, param4,
                // average of param7/8, param6, the reaction average, then param5.
                var catcherParam = PlayerParamAverage(new List<PlayerParam>() { RealPlayerInfo.fielder_param2, RealPlayerInfo.fielder_param3 });
                playerCapabilities.Add(new PlayerCapability(catcherParam, PlayerCapability.Type.None));
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.fielder_param4, PlayerCapability.Type.None));
                var powerParam = PlayerParamAverage(new List<PlayerParam>() { RealPlayerInfo.fielder_param7, RealPlayerInfo.fielder_param8 });
                playerCapabilities.Add(new PlayerCapability(powerParam, PlayerCapability.Type.None));
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.fielder_param6, PlayerCapability.Type.None));
                var reacList = new List<PlayerParam>() { RealPlayerInfo.fielder_param9, RealPlayerInfo.fielder_param10, RealPlayerInfo.fielder_param11 };
                // The reaction list starts with params 9–11. A catcher adds param12 and the
                // catcher reaction level, averaging five values. Outfield and the four infield
                // positions each add one matching reaction level. Any other value adds nothing, so
                // only three are averaged.
                switch ((MainPositionType)RealOriginalPlayerInfo.mainPosition)
                {
                    case MainPositionType.CATCHER: reacList.Add(RealPlayerInfo.fielder_param12); reacList.Add(RealPlayerInfo.reactionLevel.catcher); break;
                    case MainPositionType.OUTFIELD: reacList.Add(RealPlayerInfo.reactionLevel.outfield); break;
                    case MainPositionType.FIRST_BASEMAN: reacList.Add(RealPlayerInfo.reactionLevel.firstBase); break;
                    case MainPositionType.SECOND_BASEMAN: reacList.Add(RealPlayerInfo.reactionLevel.secondBase); break;
                    case MainPositionType.THIRD_BASEMAN: reacList.Add(RealPlayerInfo.reactionLevel.thirdBase); break;
                    case MainPositionType.SHORT_STOP: reacList.Add(RealPlayerInfo.reactionLevel.shortBase); break;
                }
                var replParams = PlayerParamAverage(reacList);
                playerCapabilities.Add(new PlayerCapability(replParams, PlayerCapability.Type.None));
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.fielder_param5, PlayerCapability.Type.None));


            }
            else
            {
                // Pitchers also get six entries: param1–3, the strongest pitch parameter, then
                // param4 and param5.
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.pitcher_param1, PlayerCapability.Type.None));
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.pitcher_param2, PlayerCapability.Type.None));
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.pitcher_param3, PlayerCapability.Type.None));

                var pitchPrms = new List<PlayerParam>() {
					RealPlayerInfo.pitcher_param6, RealPlayerInfo.pitcher_param7, RealPlayerInfo.pitcher_param8, RealPlayerInfo.pitcher_param9, RealPlayerInfo.pitcher_param10,
					RealPlayerInfo.pitcher_param11, RealPlayerInfo.pitcher_param12, RealPlayerInfo.pitcher_param13, RealPlayerInfo.pitcher_param14, RealPlayerInfo.pitcher_param15
				};

                // 球種用の数値を用意
                this.typeOfPtichInfoList = new List<TypeOfPitchInfo>();
                // Each variety id becomes an entry with value 0. Entries of type None are dropped
                // afterwards, which shifts later entries down.
                foreach (int varietie in RealOriginalPlayerInfo.pitchesVarieties)
                {
                    typeOfPtichInfoList.Add(new TypeOfPitchInfo(0, (PitchesVarietyType)varietie));
                }
                typeOfPtichInfoList.RemoveAll(x => x.typeId == PitchesVarietyType.None);

                // Values are assigned by position after that removal. For varieties [3, None, 5],
                // two entries remain and take the sums of param6 and param7.
                for (var i = 0; i < typeOfPtichInfoList.Count; ++i)
                {
                    typeOfPtichInfoList[i].value = PlayerParamSum(pitchPrms[i]);
                }

                // Sorting ascending by sum and then reversing puts the highest-sum parameter
                // first. pitchPrms[0] is the strongest of all ten, whichever varieties the player
                // has.
                pitchPrms.Sort((a, b) => PlayerParamSum(a) - PlayerParamSum(b));
                pitchPrms.Reverse();
                playerCapabilities.Add(new PlayerCapability(pitchPrms[0], PlayerCapability.Type.None));
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.pitcher_param4, PlayerCapability.Type.None));
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.pitcher_param5, PlayerCapability.Type.None));


            }

        }
    }
}
