/*
 * Describes a throw as it begins: its start and end points, duration and timing, plus the runners
 * heading to the target base. The constructor reads shared play-back engine state, namely the
 * persistent playtime data and the current at-bat, so the engine must be set up before a message
 * is built. Create and CreateBatted differ only in the Timing they pass.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Baseball;

namespace Zentenix
{
	public class BaseballThrowingBeginEventMessage : BaseballEventMessage
	{
		public enum Timing
		{
			Batting,
			Throwing
		}

		public Timing						timing;		// タイミング
		public float						seconds;	// 所要時間(秒)
		public Vector3						startPos;	// 送球のスタート位置
		public Vector3						endPos;		// 送球のゴール位置（あくまで目安、捕ってくれる可能性のある位置）
		public BaseballPlaytimeData			playtimeData;
		public BaseballSceneFielderThrowingInfoRawData	throwingInfo;
		public List<BaseballSceneRunnerActionInfoRawData>	runnerInfoList;

		public BaseballThrowingBeginEventMessage(BaseballSceneFielderThrowingInfoRawData info, Vector3 start, Vector3 end, float sec, Timing t) : base(BaseballEventMessage.MessageType.ThrowingBegin)
		{
			throwingInfo = info;
			seconds		= sec;
			timing		= t;
			startPos	= start;
			endPos		= end;
			playtimeData= BaseballPlaybackEngine.Instance.persistentData.PlaytimeData;

			// Home maps to Num. Any target not listed keeps Invalid, and runnerInfoList then
			// collects the runners whose target is Invalid.
			ConstBaseballCommon.BaseId baseId = ConstBaseballCommon.BaseId.Invalid;
			switch (throwingInfo.m_targetBaseId)
			{
				case ConstBaseballCommon.TargetBaseId.First:	baseId = ConstBaseballCommon.BaseId.First;	break;
				case ConstBaseballCommon.TargetBaseId.Second:	baseId = ConstBaseballCommon.BaseId.Second;	break;
				case ConstBaseballCommon.TargetBaseId.Third:	baseId = ConstBaseballCommon.BaseId.Third;	break;
				case ConstBaseballCommon.TargetBaseId.Home:	    baseId = ConstBaseballCommon.BaseId.Num;	break;
			}

			BaseballSceneAtBatData data = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
			// FindAll returns an empty list, not null, when no runner targets this base.
			runnerInfoList = data.runnerActionInfoList.FindAll(obj => obj.TargetBaseId == baseId);
		}

		public static BaseballThrowingBeginEventMessage Create(BaseballSceneFielderThrowingInfoRawData info, Vector3 start, Vector3 end, float sec)
		{
			return new BaseballThrowingBeginEventMessage(info, start, end, sec, Timing.Throwing);
		}

		public static BaseballThrowingBeginEventMessage CreateBatted(BaseballSceneFielderThrowingInfoRawData info, Vector3 start, Vector3 end, float sec)
		{
			return new BaseballThrowingBeginEventMessage(info, start, end, sec, Timing.Batting);
		}

		/// <summary>
		/// Moves along the start-to-end direction by the target's flattened distance from the
		/// start, and reports true when the target lies within 2 units of that point. A target at
		/// the same distance but turned further off the throw line gives a larger gap and fails.
		/// </summary>
		public bool IsOnDiagonalLine(Vector3 targetPosition)
		{
			Vector3 dirToEnd = startPos.FlattenDirection(endPos);
			float dist = startPos.FlattenMagnitude(endPos);
			Vector3 dirToTarget = startPos.FlattenDirection(targetPosition);
			float target = startPos.FlattenMagnitude(targetPosition);
			Vector3 proj = startPos + dirToEnd * target;

			Vector3 revIncomingDir = proj.FlattenDirection(targetPosition);
			float revIncomingMag = proj.FlattenMagnitude(targetPosition);

			return revIncomingMag < 2f;
		}

	}
}
