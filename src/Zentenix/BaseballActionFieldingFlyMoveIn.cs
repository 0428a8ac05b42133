/*
 * Finishes a fly-ball catch. OnEnter plays the prepared fielding clip and pulls the glove hand to
 * the batted ball. The CatchThrowingBall message for this fielder grabs the ball, reports the out
 * and sets two flags: lastPlay, whether the catch ends this fielder's actions, and needsAction,
 * whether a relay return is wanted. OnUpdate reads the flags at 90% of the clip to choose relay,
 * idle or throw; both start true, so without the message the fielder goes to the relay.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// キャッチ(フライアウト)へ移行 後半
	/// </summary>
	public class BaseballActionFieldingFlyMoveIn : BaseballActionState
	{
		private int nameHash;
		private bool lastPlay;
		private bool needsAction;

		public BaseballActionFieldingFlyMoveIn ()
		{
		}

		public override void OnEnter ()
		{
			nameHash = Context.property.fieldingSetting.stateNameHash;

			lastPlay = true;
			needsAction = true;

			// attach
			float grabTime = 1.0f;
			BaseballAnimationEventInfoList.EventInfo eventInfo = GetEventInfo (nameHash);
			if (eventInfo != null) {
				// this is irregular setting.
				grabTime = eventInfo.time / eventInfo.length;
			}

			AvatarTarget grabTarget = (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right) ? 
				AvatarTarget.LeftHand : AvatarTarget.RightHand;
			animator.CrossFade(nameHash, Context.property.fieldingSetting.duration, 0, Context.property.fieldingSetting.normalizedTime);
			Vector3 ballPos = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
			SetMatchTarget(nameHash, delegate() {
				animator.MatchTarget(ballPos, 
					Quaternion.identity, 
					grabTarget, 
					new MatchTargetWeightMask(Vector3Utility.plane, 0f), 
					Context.property.fieldingSetting.duration + Context.property.fieldingSetting.normalizedTime, grabTime);
			});
		}

		public override void OnUpdate (float deltaTime)
		{
			if (!IsAnimating(nameHash, 0.9f)) {
				if (lastPlay) {
					if (needsAction) {
						ChangeState(BaseballActionState.FieldingFlyRelayIn);
					}
					else if (CurrentAtBatData.BattedResultInfo.IsFoulZone)
					{
						// ファールゾーンへ向かうのでリターンする
						ChangeState(BaseballActionState.FieldingFlyRelayIn);
					}
					else
					{
						ChangeState(BaseballActionState.BeLazy);
					}
				}
				else {
					ChangeState(BaseballActionState.Throw);
				}
			}
		}

		public override void OnLeave ()
		{

		}

		public override void ReceiveEventMessage (BaseballEventMessage message)
		{
			if (message.message == BaseballEventMessage.MessageType.CatchThrowingBall) {
				BaseballCatchThrowingBallEventMessage msg = message as BaseballCatchThrowingBallEventMessage;
				if (msg != null) {
					if (msg.receiver == Context.behavior.role) {
						// signal successful grabbing
						GrabBall(true);

						// lastPlay is false when a throw follows the catch, which sends OnUpdate
						// to Throw.
						if (Context.property.ActionList.NeedsThrow) {
							// last play is throwing(not catching) ...
							lastPlay = false;
						} 
						else {
							lastPlay = true;
						}

						// Liners report with 1.0 and skip the relay; other fly balls report with
						// 0.4 and want it.
						if( CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Liner ) {
							SignalBatterResult(lastPlay, 1.0f);
							needsAction = false;
						}
						else {
							SignalBatterResult(lastPlay, 0.4f);
							needsAction = true;
						}
						BaseballMessageManager.Instance.SendEventMessage( BaseballMessageManager.Layer.FieldPlayer, 
						new BaseballNotifyCallUmpireEventMessage(
							CurrentAtBatData.BattedResultInfo.BattedBallPosId,
							ConstBaseballCommon.RunnerResultType.FlyOut) );

						// These checks can only clear needsAction: a fine play, a banned relay,
						// any runner or an inning change each cancel the relay.
						if( CurrentAtBatData.isFinePlay() ) {
							needsAction = false;
						}
						
						if( Context.property.fieldingSetting.banRelay ) {
							needsAction = false;
						}
						
						if( CurrentAtBatData.HasRunner ) {
							needsAction = false;
						}
						
						if( CurrentAtBatData.IsInningChange ) {
							needsAction = false;
						}

						// 全員に内野フライ捕球を伝える
						SignalCatchingFlyToAllPlayers();

						SendCallUmpireResult();
					}
				}
			}
		}
		
		/// <summary>
		/// アンパイア呼び出しイベントを送信する
		/// </summary>
		private void SendCallUmpireResult() {
				// This differs from the earlier call umpire message only in passing BaseId.Num
				// instead of the batted ball position.
				BaseballMessageManager.Instance.SendEventMessage( BaseballMessageManager.Layer.FieldPlayer, 
				                                                 new BaseballNotifyCallUmpireEventMessage(
					ConstBaseballCommon.BaseId.Num,
					ConstBaseballCommon.RunnerResultType.FlyOut) );
		}

	}
}
