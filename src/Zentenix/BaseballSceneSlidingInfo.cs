/*
 * Chooses a sliding style for each runner of an at-bat once its outcome is known, writing it into
 * the runner entries in place. One random number drives every choice. Its value mod 100 sets the
 * head-slide odds. Its parity decides whether a foot slide on a base runner becomes a hand touch
 * or an out variant. Entry 0 is the batter-runner, and the entries at First to Third are base
 * runners, visited from Third down.
 */
namespace Zentenix
{
    public class BaseballSceneSlidingInfo
    {
        public BaseballSceneSlidingInfo()
        {
        }

        /// <summary>
        /// Returns early on a null or empty runner list; otherwise the list must reach index Third,
        /// since the loop indexes it by base id.
        /// </summary>
        public static void SetupAtBatSlidingInfo(BaseballSceneAtBatData atBatData, int random)
        {
	        if (atBatData.runnerActionInfoList == null)
            {
		        return;
            }
	        if (atBatData.runnerActionInfoList.Count == 0)
            {
		        return;
            }
	        // Example: random 1234 gives rand 34, a head slide on a triple (34 <= 80) but a foot
	        // slide on a steal (34 is not below 20). A negative random keeps its sign, so both
	        // head-slide tests pass and the parity test never does.
	        int rand = random % 100;

            BaseballSceneBattedResultInfo battedResultInfo = atBatData.BattedResultInfo;

	        BaseballSceneRunnerActionInfoRawData info;
	        int index = -1;

            // 打者走者
	        info = atBatData.runnerActionInfoList[0];
	        index = atBatData.GetThrowingIndexFromRunTargetBaseId((ConstBaseballCommon.TargetBaseId)info.TargetBaseId);
	        // The batter-runner slides only on a hit when GetThrowingIndexFromRunTargetBaseId
	        // returns a non-negative index for its target. It slides feet first on a double, head
	        // first on a triple when rand is at most 80 and feet first otherwise, and keeps its
	        // stored type on other totals. Entry 0 never goes through the parity switch below.
	        if (battedResultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Hit && index >= 0)
	        {
		        switch(battedResultInfo.BattedTotalBases)
		        {
		        case 2:
			        info.m_slidingType = ConstBaseballCommon.SlidingType.Foot;
			        break;
		        case 3:
			        if (rand <= 80)
                    {
				        info.m_slidingType = ConstBaseballCommon.SlidingType.Head;
                    }
			        else
                    {
				        info.m_slidingType = ConstBaseballCommon.SlidingType.Foot;
                    }
			        break;
		        default:
			        break;
		        }
            }

            // Relies on BaseId ordering with First below Third; the decrement walks Third, Second,
            // then First.
            for (ConstBaseballCommon.BaseId id = ConstBaseballCommon.BaseId.Third; id >= ConstBaseballCommon.BaseId.First; --id)
	        {
		        info = atBatData.runnerActionInfoList[(int)id];
		        index = atBatData.GetThrowingIndexFromRunTargetBaseId((ConstBaseballCommon.TargetBaseId)info.TargetBaseId);
		        switch (info.m_actionType)
		        {
		        case ConstBaseballCommon.RunnerActionType.Steal:
			        info.m_slidingType = ConstBaseballCommon.SlidingType.Foot;
			        if (rand < 20)
			        {
				        info.m_slidingType = ConstBaseballCommon.SlidingType.Head;
			        }
			        break;
                case ConstBaseballCommon.RunnerActionType.Go:
		        {
			        // dist is the difference of the base enum values. At 2 or more, with a
			        // non-negative throwing index and a hit to an outfield position, a safe runner
			        // slides feet first.
			        int dist = (int)info.TargetBaseId - (int)info.CurrentBaseId;
			        switch(info.ResultType)
			        {
			        case ConstBaseballCommon.RunnerResultType.Safe:
				        if (index >= 0 && atBatData.BattedResultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Hit && BaseballSceneData.GetPositionAreaTypeFromPosId(atBatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Outfield && dist >= 2)
				        {
					        info.m_slidingType = ConstBaseballCommon.SlidingType.Foot;
				        }

				        // On a bunt, a runner from third whose target is BaseId.Num slides feet
				        // first.
				        if (battedResultInfo.BattedSwingType == Baseball.ConstBaseballScene.SwingType.Bunt && id == ConstBaseballCommon.BaseId.Third && info.TargetBaseId == ConstBaseballCommon.BaseId.Num)
				        {
					        info.m_slidingType = ConstBaseballCommon.SlidingType.Foot;
				        }
				        // A safe runner from first slides feet first on an infield grounder when
				        // isFilledToBaseId reports true for the runner's base.
				        if (atBatData.isFilledToBaseId((int)id) && BaseballSceneData.GetPositionAreaTypeFromPosId(atBatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Infield && atBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder && id == ConstBaseballCommon.BaseId.First)
				        {
					        info.m_slidingType = ConstBaseballCommon.SlidingType.Foot;
				        }
				        break;
			        // Tagged-out runners always slide feet first; forced-out ones do so only when
			        // going from First to Second on an infield grounder.
			        case ConstBaseballCommon.RunnerResultType.TouchOut:
				        info.m_slidingType = ConstBaseballCommon.SlidingType.Foot;
				        break;
			        case ConstBaseballCommon.RunnerResultType.ForceOut:
				        if (id == ConstBaseballCommon.BaseId.First && info.TargetBaseId == ConstBaseballCommon.BaseId.Second && atBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder && BaseballSceneData.GetPositionAreaTypeFromPosId(atBatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Infield)
				        {
					        info.m_slidingType = ConstBaseballCommon.SlidingType.Foot;
				        }
				        break;
			        default:
				        break;
			        }
			        break;
		        }
                // Tag-ups slide feet first only when the throwing index for the target is
                // non-negative.
                case ConstBaseballCommon.RunnerActionType.TagUp:
			        if (index >= 0)
			        {
				        info.m_slidingType = ConstBaseballCommon.SlidingType.Foot;
			        }
			        break;
		        default:
			        break;
		        }

		        // An odd rand turns a foot slide into HandTouch when the target is BaseId.Num, or
		        // into Foot_R_SLD_5 when the runner is forced or tagged out; otherwise it stays
		        // Foot. Entries that this pass left alone keep the type they already held, so an
		        // earlier Foot can change here too.
		        if (info.m_slidingType == ConstBaseballCommon.SlidingType.Foot && (rand % 2) == 1)
                {
			        if (info.m_targetBaseId == ConstBaseballCommon.BaseId.Num)
				        info.m_slidingType = ConstBaseballCommon.SlidingType.HandTouch;
                    else if(info.m_resultType == ConstBaseballCommon.RunnerResultType.ForceOut || info.m_resultType == ConstBaseballCommon.RunnerResultType.TouchOut)
				        info.m_slidingType = ConstBaseballCommon.SlidingType.Foot_R_SLD_5;
                }
	        }
        }
    }
}
