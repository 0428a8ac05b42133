/*
 * Serializable state of one runner in a play: roster slot, start and target base, action, result
 * and sliding type, each with a read-only property. The base-id constructor sets the target to
 * Invalid and everything else to None. The parameterless one leaves all but the roster type at
 * enum zero. BaseballSceneSlidingInfo writes m_slidingType through the public field.
 */
using System;

namespace Zentenix
{
    [System.Serializable]
    public class BaseballSceneRunnerActionInfoRawData
    {
        public ConstBaseballCommon.RosterType m_rosterType = ConstBaseballCommon.RosterType.None;              //<! 誰なのか？
        public ConstBaseballCommon.BaseId m_currentBaseId;                   //<! 現在の基ID
        public ConstBaseballCommon.BaseId m_targetBaseId;                    //<! 向かうべき基 (結果によっては近い基の時もある)
        public ConstBaseballCommon.RunnerActionType m_actionType;                  //<! 走塁アクションの種類
        public ConstBaseballCommon.RunnerResultType m_resultType;                  //<! ベースへの到達結果
        public ConstBaseballCommon.SlidingType m_slidingType;                

        public BaseballSceneRunnerActionInfoRawData()
        {
        }

        public BaseballSceneRunnerActionInfoRawData(ConstBaseballCommon.BaseId currentBaseId)
        {
	        m_currentBaseId = currentBaseId;
	        m_targetBaseId = ConstBaseballCommon.BaseId.Invalid;
	        m_actionType = ConstBaseballCommon.RunnerActionType.None;
	        m_resultType = ConstBaseballCommon.RunnerResultType.None;
            m_rosterType = ConstBaseballCommon.RosterType.None;
            m_slidingType = ConstBaseballCommon.SlidingType.None;
        }
        
        /// <summary>
        /// Exposes the roster type as its raw int, so RosterType.None yields whatever number that
        /// member holds.
        /// </summary>
        public int RosterIndex { get{return (int)m_rosterType; } }
        public ConstBaseballCommon.BaseId CurrentBaseId { get{return m_currentBaseId; } }
        public ConstBaseballCommon.BaseId TargetBaseId { get{ return m_targetBaseId; } }
        public ConstBaseballCommon.RosterType RosterType { get{ return m_rosterType; } }
        public ConstBaseballCommon.SlidingType SlidingType { get{ return m_slidingType;} }
        public ConstBaseballCommon.RunnerActionType ActionType { get{ return m_actionType;} }
        public ConstBaseballCommon.RunnerResultType ResultType { get{ return m_resultType;} }
    }
}
