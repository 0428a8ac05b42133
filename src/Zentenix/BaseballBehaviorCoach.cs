/*
 * Drives a coach character in the baseball playback scene by mapping scene event messages to
 * animator cross-fades and position changes. OnBehaviorStart adds one handler per message type to
 * the responseCallback table shared with the BaseballBehavior base class. Each handler first casts
 * the message or its data payload and returns without acting when the cast fails. It then acts
 * only for the matching coach role (plain, first-base or third-base), so one component type serves
 * all three coaches. Several handlers also read the current at-bat data from the
 * BaseballPlaybackEngine singleton to decide which clip to play.
 */
using UnityEngine;
using Zentenix;
using Zentenix.Baseball;

namespace Zentenix {
	[RequireComponent(typeof(BaseballPlayerEquipment))]
	[RequireComponent(typeof(CharacterController))]
	[RequireComponent(typeof(BaseballActionMonoBehavior))]
	[RequireComponent(typeof(BaseballPlayerAvatar))]
	[RequireComponent(typeof(BaseballPlayerProcedural))]

	public class BaseballBehaviorCoach : BaseballBehavior {

		//===============================================================
		public override bool TryGetLocation(out Vector3 pos, out Quaternion rot) {
			// The plain Coach role always parks at the shared standby position with no rotation.
			// The base-base coaches fall through to the base class's own placement.
			if(role == ConstBaseballScene.Role.Coach) {
				pos = ConstBaseballScene.StandByPosition;
				rot = Quaternion.identity;
				return true;
			}
			return base.TryGetLocation(out pos, out rot);
		}

		//===============================================================
		protected override void OnBehaviorStart() {
			// The base setup runs first, so these handlers are added on top of whatever it
			// registers.
			base.OnBehaviorStart();

			responseCallback.Add(BaseballEventMessage.MessageType.VisualSetting, ResponseVisualSetting);
			responseCallback.Add(BaseballEventMessage.MessageType.Warmup, ResponseWarmup);
			// Detailed batted results go to ResponseSafe, which only reacts to close plays at
			// first base.
			responseCallback.Add(BaseballEventMessage.MessageType.BattedDetailedResult, ResponseSafe);
			responseCallback.Add(BaseballEventMessage.MessageType.StepOnBase, ResponseRunningTurn);
			responseCallback.Add(BaseballEventMessage.MessageType.StopOnBase, ResponseRunningStop);
			responseCallback.Add(BaseballEventMessage.MessageType.CutSceneBegin, ResponseCutSceneBegin);
		}

		//===============================================================
		override protected void ResponseReposition(BaseballEventMessage message) {
			// A zero-length cross-fade switches straight to the idle clip, with no blend from
			// whatever pose the coach held before the reposition.
			this.animator.CrossFade(ConstAnimatorStateName.CoachEV_CO_WAIT_1, 0.0F);
		}

		//===============================================================
		private void ResponseVisualSetting(BaseballEventMessage message) {
			BaseballVisualSettingEventMessage data = message as BaseballVisualSettingEventMessage;
			if(data != null) {
				// Appearance and equipment are rebuilt only when the message reports that the
				// coach was switched.
				if(data.coachSwitched) {
					UpdatePersonality(this.appearanceData, true);
					UpdateEquipment(Zentenix.Baseball.VisualType.Coach);
				}
			}
		}

		//===============================================================
		private void ResponseWarmup(BaseballEventMessage message) {
			BaseballWarmupEventMessage data = message as BaseballWarmupEventMessage;
			if(data != null) {
				// Only the plain Coach role moves, and only when the pitcher is the warmup target.
				if(data.target == ConstBaseballScene.Role.Pitcher && this.role == ConstBaseballScene.Role.Coach) {
					// The coach is placed at the shared scene location keyed for the
					// pitcher-switch area, taking both its position and rotation.
					BaseballLocationBasedService.Data location = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.SwitchPitcher_Fielder02_Coach];
					this.transform.position = location.position;
					this.transform.rotation = location.rotation;
					this.animator.CrossFade(ConstAnimatorStateName.CoachEV_CO_WAIT_2, 0F);
				}
			}
		}

		//===============================================================
		private void ResponseRunningTurn(BaseballEventMessage message) {
			BaseballActionProperty property = message.data as BaseballActionProperty;

			// The handler proceeds only for a runner whose target is BaseId.Num. A missing payload
			// or any other target base ends it here.
			if(property == null || property.runnerActionInfo.TargetBaseId != ConstBaseballCommon.BaseId.Num) {
				return;
			}
			BaseballSceneAtBatData data = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;

			// On a home run the third-base coach plays no running gesture.
			if(data.isHomerun()) {
				return;
			}

			switch(role) {
				case ConstBaseballScene.Role.Coach:
					break;
				case ConstBaseballScene.Role.Coach1st:
					break;
				case ConstBaseballScene.Role.Coach3rd:
					this.animator.CrossFade(ConstAnimatorStateName.CoachEV_CO_RUN_2, 0F);
					break;
			}
		}

		//===============================================================
		private void ResponseRunningStop(BaseballEventMessage message) {
			BaseballActionProperty property = message.data as BaseballActionProperty;

			// Only a runner stopping at third base triggers a reaction, and of the three roles
			// only Coach3rd plays a clip.
			if(property == null || property.runnerActionInfo.TargetBaseId != ConstBaseballCommon.BaseId.Third) {
				return;
			}

			switch(role) {
				case ConstBaseballScene.Role.Coach:
					break;
				case ConstBaseballScene.Role.Coach1st:
					break;
				case ConstBaseballScene.Role.Coach3rd:
					this.animator.CrossFade(ConstAnimatorStateName.CoachEV_CO_STOP_1, 0F);
					break;
			}
		}

		//===============================================================
		private void ResponseCutSceneBegin(BaseballEventMessage message) {
			BaseballCutSceneBeginEventMessage data = message as BaseballCutSceneBeginEventMessage;

			if(data != null) {
				// The clip override runs as a coroutine, so it can play across frames of the cut
				// scene.
				StartCoroutine(CoOverrideCutSceneAnimationClip(data, role, null));
			}
		}

		//===============================================================
		private void ResponseSafe(BaseballEventMessage message) {
			if(role != ConstBaseballScene.Role.Coach1st) {
				return;
			}

			BaseballBattedResultEventMessage data = message as BaseballBattedResultEventMessage;

			if(data == null || data.targetBaseId != ConstBaseballCommon.TargetBaseId.First) {
				return;
			}

			// Only bang-bang outcomes at first base (JastOut or JastSafe) get a call. Clear outs
			// and clear safes are ignored.
			if(data.condition != BaseballActionProperty.FildingActionCondition.JastOut && data.condition != BaseballActionProperty.FildingActionCondition.JastSafe) {
				return;
			}

			BaseballSceneAtBatData atBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;

			// No gesture is made unless the at-bat actually includes a throw to first.
			if(!BaseballSceneQuery.CheckThrowBallToBase(atBatData, ConstBaseballCommon.TargetBaseId.First)) {
				return;
			}

			BaseballSceneRunnerActionInfoRawData runnerActionInfo = null;

			// The first runner entry targeting first base is used, and any later ones are skipped.
			foreach(BaseballSceneRunnerActionInfoRawData r in atBatData.runnerActionInfoList) {
				if(r.TargetBaseId == ConstBaseballCommon.BaseId.First) {
					runnerActionInfo = r;
					break;
				}
			}

			if(runnerActionInfo != null) {
				// Safe plays SAFE_1_1, while force and tag outs both play SAFE_2_1. Any other
				// result type leaves the animator unchanged.
				switch(runnerActionInfo.ResultType) {
					case ConstBaseballCommon.RunnerResultType.Safe:
						this.animator.CrossFade(ConstAnimatorStateName.CoachEV_CO_SAFE_1_1, 0F);
						break;
					case ConstBaseballCommon.RunnerResultType.ForceOut:
					case ConstBaseballCommon.RunnerResultType.TouchOut:
						this.animator.CrossFade(ConstAnimatorStateName.CoachEV_CO_SAFE_2_1, 0F);
						break;
				}
			}
		}
	}
}
