/*
 * Carries the detailed outcome of one batted play as a BattedDetailedResult event: the at-bat
 * data, the base the play targets and how the ball was fielded. Each constructor fixes the message
 * type, and targetBaseId falls back to Invalid when no base is given.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	public class BaseballBattedResultEventMessage : BaseballEventMessage
	{
		public ConstBaseballCommon.TargetBaseId targetBaseId;

		// 掴み方の情報
		public BaseballActionProperty.FildingActionCondition condition;
		public BaseballSceneAtBatData atbatData { get; private set; }

		/// <summary> 打者の結果 </summary>
		public bool IsBatterResult
		{
			// Invalid and First both count as the batter's own result, so a message built with the
			// one-argument constructor always reports true here.
			get { return targetBaseId == ConstBaseballCommon.TargetBaseId.Invalid || targetBaseId == ConstBaseballCommon.TargetBaseId.First; }
		}

		// コンストラクタ
		public BaseballBattedResultEventMessage(BaseballSceneAtBatData data) : base(BaseballEventMessage.MessageType.BattedDetailedResult)
		{
			atbatData = data;
			targetBaseId = ConstBaseballCommon.TargetBaseId.Invalid;
		}

		// コンストラクタ
		public BaseballBattedResultEventMessage(BaseballSceneAtBatData data, ConstBaseballCommon.TargetBaseId target) : base(BaseballEventMessage.MessageType.BattedDetailedResult)
		{
			atbatData = data;
			targetBaseId = target;
		}

		// コンストラクタ
		public BaseballBattedResultEventMessage(BaseballSceneAtBatData data, ConstBaseballCommon.TargetBaseId target, BaseballActionProperty.FildingActionCondition condition) : base(BaseballEventMessage.MessageType.BattedDetailedResult)
		{
			atbatData		= data;
			targetBaseId	= target;
			this.condition	= condition;
		}
	}
}
