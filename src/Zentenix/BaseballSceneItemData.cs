/*
 * Serializable record of one item whose id, team side and player index default to -1. The
 * properties cast the raw ints to TeamSide and RosterType without checking the range.
 */
using System;

namespace Zentenix
{
    [System.Serializable]
    public class BaseballSceneItemData
    {
        public int m_id = -1;               //!< 固有ID
        public int m_teamSide = -1;         //!< 先攻なのか後攻なのか
        public int m_teamPlayerIndex = -1;  //!< 攻撃しているプレイヤーのチーム内でのインデックス

        public int Id { get{ return m_id; } }
        public ConstBaseballCommon.TeamSide TeamSide { get{ return (ConstBaseballCommon.TeamSide)m_teamSide; } }
        public ConstBaseballCommon.RosterType PlayerRosterType{ get{ return (ConstBaseballCommon.RosterType)m_teamPlayerIndex; } }
    }
}
