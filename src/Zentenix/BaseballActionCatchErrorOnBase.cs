/*
 * Plays a missed-catch animation for a fielder on a base. When the clip reaches a tuned end point,
 * the code reports the result, hands off to chasing the loose ball and notifies field players and
 * the camera of the error. SubState makes that handoff happen once: Waiting polls the clip, and
 * Ending does nothing.
 */
using UnityEngine;
using System.Linq;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// 守備時、ベース上のキャッチ(エラー/フラグは後で切り替える可能性あり)
	/// </summary>
	public class BaseballActionCatchErrorOnBase : BaseballActionState
	{
		enum SubState
		{
			Waiting,
			Ending,
		}

		private SubState subState;
		private int nameHash;
		private float animationEndNormalizedTime;

		BaseballSceneFielderThrowingInfoRawData data;

		public BaseballActionCatchErrorOnBase ()
		{

		}
		
		public override void OnEnter ()
		{
			// A stopped runner at the target base selects the side-miss clip, and otherwise the
			// over-the-head miss; each has its own end time from the fielding parameters.
			if (BaseballSceneQuery.IsRunnerStopped(Context.property.ActionList.CurrentThrowingData.m_targetBaseId))
			{
				nameHash = ConstAnimatorStateName.FieldingCannotCatchSide;
				animationEndNormalizedTime = BaseballPlaybackEngine.Instance.fieldingParameter.catchingData.cannotCatchSideEndNormalizedTime;
			}
			else {
				nameHash = ConstAnimatorStateName.FieldingCannotCatchOver;
				animationEndNormalizedTime = BaseballPlaybackEngine.Instance.fieldingParameter.catchingData.cannotCatchOverEndNormalizedTime;
			}
			
			animator.CrossFade(nameHash, 0.0f);

			ConstBaseballCommon.PosId posId = Context.behavior.role.ToPosId();
			// This is null when no throwing entry names this fielder as catcher, and it is passed
			// unchanged into both error messages.
			data = CurrentAtBatData.fielderThrowingInfoList.FirstOrDefault(item => item.m_catchPlayerPosId == posId);

			subState = SubState.Waiting;
		}

		public override void OnUpdate (float deltaTime)
		{
			switch (subState) {
			case SubState.Waiting:
				if (!IsAnimating(nameHash, animationEndNormalizedTime)) {
					// ToResult runs before the state switch, and both error notifications are sent
					// after it within the same update.
					ToResult();
					
					ChangeState(BaseballActionState.MoveToErrorBall);

					subState = SubState.Ending;

					BaseballMessageManager.Instance.SendEventMessage(
						BaseballMessageManager.Layer.FieldPlayer, new BaseballNotifyErrorEventMessage(data));
					BaseballMessageManager.Instance.SendEventMessage(
						BaseballMessageManager.Layer.Camera, new BaseballNotifyErrorEventMessage(data));
				}
				break;
			case SubState.Ending:
				break;
			}
		}
		
		public override void OnLeave ()
		{
			
		}

		/// <summary>
		/// 通常の真ん中の所に来たボールをエラーして捕球、またはファンブル送球
		/// </summary>
		private void ToResult()
		{
			BaseballSceneAtBatData atBatData = CurrentAtBatData;
			// 結果の設定
			if (atBatData.IsWalkOff) {
				// On a walk-off the scene is advanced directly instead of signalling a batter
				// result.
				SignalNextSceneEvent();
			} else {
				SignalBatterResult(true, false, 0.0f);
			}
		}
	}
}
