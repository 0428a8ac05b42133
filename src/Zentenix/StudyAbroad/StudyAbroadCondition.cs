/*
 * Plain data holders for study abroad with no behavior of their own. A condition pairs a spot type
 * with a level, and a place condition adds a country id and its list of place specs. The remaining
 * two classes bundle request fields for immediate completion, and a condition with player data for
 * list display.
 */
using System.Collections.Generic;
using Zentenix;

namespace Zentenix.StudyAbroad
{
    public class StudyAbroadCondition
    {
        public StudyAbroadSpotType type; //!< 留学施設の種別
        public int level;
    }

    public class StudyAbroadPlaceCondition
    {
        public StudyAbroadCondition condition;
        public int countryId;
        public List<AbroadPlaceSpec> spec;
    }

    #region send
    public class SendExecuteStartingMemberImmediateCompleteData
    {
        public int placeId;
        public long playerId;
        public int days;
        public bool isSecond; // !<一回目か二回目か
    }

    #endregion

    public class StudyAbroadList
    {
        /// <summary>
        /// Fields are created on construction, so a new instance never holds null references in
        /// these three slots.
        /// </summary>
        public StudyAbroadCondition condition = new StudyAbroadCondition();
        public ProtocolService.Param.StudyAbroadPlayerInfo playerInfo = new ProtocolService.Param.StudyAbroadPlayerInfo();
        public StudyAbroadListType listType;
        public ProtocolService.Param.PlayerInfo player = new ProtocolService.Param.PlayerInfo();
    }
}
