/*
 * Handles a fielder receiving a throw while standing on a base. OnEnter starts the prepared
 * fielding clip and, depending on the throw result, either faces a side-error ball or, on a force
 * play, pins a foot to the cover position, retiming the clip for a running catch.
 * ReceiveEventMessage grabs the ball when this fielder is the receiver, records the runner result,
 * calls the umpire and sets isBallGrabbed. OnUpdate does nothing until that flag is set, then
 * steps the action list toward a throw, goes idle, or switches clips.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// 守備時、ベース上のキャッチ
	/// </summary>
	public class BaseballActionCatchOnBase : BaseballActionState
	{
		private bool isBallGrabbed;

		public BaseballActionCatchOnBase ()
		{

		}
		
		public override void OnEnter ()
		{
			isBallGrabbed = false;
			
			int nameHash = Context.property.fieldingSetting.stateNameHash;
			// The clip, blend duration and start time in fieldingSetting are written beforehand by
			// WaitOnBase or MoveToBase.
			animator.CrossFade(nameHash, Context.property.fieldingSetting.duration, 0, Context.property.fieldingSetting.normalizedTime);
			
			ConstBaseballCommon.ThrowingResult throwingResult = Context.property.ActionList.CurrentThrowingData.m_throwingResult;
			
			// ErrorOver and OkSide results skip both the facing adjustment and the foot matching.
			if (throwingResult != ConstBaseballCommon.ThrowingResult.ErrorOver 
				&& throwingResult != ConstBaseballCommon.ThrowingResult.OkSide) {
				if (throwingResult == ConstBaseballCommon.ThrowingResult.ErrorSide) {
					// look at error ball.
					Vector3 toErrorBallDir = Vector3Utility.FlattenDirection(Context.transform.position, BaseballPlaybackEngine.Instance.persistentData.SideErrorPosition);
					Context.transform.LookAt(Context.transform.position + toErrorBallDir);
				} 
				else if (BaseballSceneQuery.IsForceRunner(CurrentAtBatData, Context.property.ActionList.CurrentThrowingData.m_targetBaseId))
				{
					Vector3 position = Context.property.ActionList.CoverPosition;
					
					// By default a right-handed thrower touches the base with the right foot;
					// running catches override this below.
					AvatarTarget avatarTarget = (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right) ? 
						AvatarTarget.RightFoot : AvatarTarget.LeftFoot;
//					normalizedTime: time to catching.
//					normalizedTargetTime: time to pass a base.
					
					float fBaseTouchNormalizedTime = Context.property.fieldingSetting.normalizedTime + 0.1f;
					
					if (BaseballSceneQuery.IsRunningCatchOnBase(CurrentAtBatData, Context.behavior.role)) {

						if (Context.behavior.role == ConstBaseballScene.Role.First) {
							avatarTarget = AvatarTarget.RightFoot;
							// The first baseman's right foot is shifted 0.4 along x from the cover
							// position.
							position.x += 0.4f;
						}
						else {
							avatarTarget = AvatarTarget.LeftFoot;
						}

						fBaseTouchNormalizedTime = Context.property.fieldingSetting.basetouchNormalizedTime;
						
						// re-calc running speed.
						// calc remaining seconds.
						float baseScenePlayingTime = BaseballPlaybackEngine.Instance.persistentData.
							currentPrecompiledData.playtimeData.TotalPlayingSeconds - 
								BaseballPlaybackEngine.Instance.persistentData.currentPrecompiledData.waitTimeToChangeFieldingScene;
						
						// MoveToBase resets m_fPlayTime to 0 for running catches, so this is
						// roughly the base scene time left after the run.
						float actionTime = baseScenePlayingTime - Context.m_fPlayTime;
						float baseballMotionEventTime = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.GrabBall);
						// AnimateSpeed.
						float runningSpeedTemp = baseballMotionEventTime / actionTime;

						//1.置きに行く時は速度を計算
						SetAnimationSpeed(runningSpeedTemp);
					}
					
					float fNormalizedTime = Context.property.fieldingSetting.normalizedTime;

					SetMatchTarget(nameHash, delegate () {
						animator.MatchTarget(position, 
						                     Quaternion.identity, 
						                     avatarTarget, 
							new MatchTargetWeightMask(Vector3.one, 0f), 
						                     fNormalizedTime, 
						                     fBaseTouchNormalizedTime);
					});
				}
			}


		}
		
		public override void OnUpdate (float deltaTime)
		{
			if (isBallGrabbed) {
				if (Context.property.ActionList.HasNext) {
					// StepNext returning true leads to a throw and false to idling.
					if (Context.property.ActionList.StepNext()) {
						ChangeState(BaseballActionState.Throw);
					}
					else {
						ChangeState(BaseballActionState.BeLazy);
					}
				}
				else if (Context.property.ActionList.CurrentThrowingData.m_throwingResult == ConstBaseballCommon.ThrowingResult.ErrorSide) {
						if (!IsAnimating(Context.property.fieldingSetting.stateNameHash, 1.0f)) {
							//120116捕球ERRORの時はモーションの途中から始まるのにStandNoThrowに移行すると待機のモーション再生がおかしくなるので直接抜け出させる
							animator.CrossFade(ConstAnimatorStateName.FieldingStop,0.1f);
							ChangeState(BaseballActionState.BeLazy);
						}
				}
				else if (BaseballPlaybackEngine.Instance.persistentData.scenePlayingType == BaseballScenePersistentData.ScenePlayingType.LoosePlay)
				{
							// This branch issues the CrossFade on every update for as long as it
							// holds.
							animator.CrossFade(ConstAnimatorStateName.FieldingOnWaitBase, 0.2f);
				}
			}
		}
		
		public override void OnLeave ()
		{
			InterruptMatchTarget(false);
		}
		
		public override void ReceiveEventMessage (BaseballEventMessage message)
		{
			if (message.message == BaseballEventMessage.MessageType.CatchThrowingBall) {
				BaseballCatchThrowingBallEventMessage msg = message as BaseballCatchThrowingBallEventMessage;
				if (msg != null) {
					if (msg.receiver == Context.behavior.role) {
						GrabBall(true);
						// The second argument is true when no further action remains in the list.
						SignalRunnerResult(Context.property.ActionList.CurrentThrowingData.m_targetBaseId, !Context.property.ActionList.HasNext,
							BaseballActionProperty.FildingActionCondition.None, 0.0f);

						SendCallUmpireResult();

						isBallGrabbed = true;
					}
				}
			}
		}
	}
}
