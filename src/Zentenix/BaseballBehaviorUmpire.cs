/*
 * Drives an umpire character in a baseball scene by reacting to event messages instead of
 * per-frame logic. On start it registers its handlers in the inherited responseCallback table and
 * maps its role to the base it covers. The handlers pick the umpire's look, swap in role-specific
 * animation clips, and play idle, sit, stand, call and switch animations. Only the plate umpire
 * calls pitches: after a caught ball it plays the call and forwards a JudgeBall message on the
 * Player layer, delayed by an amount that depends on the pitch result.
 */
namespace Zentenix {
	using System.Collections.Generic;
	using UnityEngine;
	using Zentenix.Baseball;

	[RequireComponent(typeof(BaseballActionMonoBehavior))]
	[RequireComponent(typeof(BaseballPlayerEquipment))]
	[RequireComponent(typeof(BaseballPlayerProcedural))]

	[RequireComponent(typeof(BaseballLookController))]
	[RequireComponent(typeof(CharacterController))]
	
	public class BaseballBehaviorUmpire : BaseballBehavior {
		/// <summary>
		/// Set from role in OnBehaviorStart: the plate umpire gets BaseId.Num, and the field
		/// umpires get their own bases.
		/// </summary>
		public ConstBaseballCommon.BaseId targetBase;
		GameObject ball;

		protected override void OnBehaviorStart() {
			base.OnBehaviorStart();
			
			responseCallback.Add(BaseballEventMessage.MessageType.VisualSettingFirst, ResponseVisualSettingFirst);
			responseCallback.Add(BaseballEventMessage.MessageType.AnimatorSetting, ResponseAnimatorSetting);
			responseCallback.Add(BaseballEventMessage.MessageType.BattersBoxBegin, ResponseBattersBoxBegin);
			responseCallback.Add(BaseballEventMessage.MessageType.FieldingBallBegin, ResponseFieldingBegin);
			responseCallback.Add(BaseballEventMessage.MessageType.CatchBall, ResponseCatchBall);
			responseCallback.Add(BaseballEventMessage.MessageType.InstructionBegin, ResponseInstructionBegin);
			
			// アンパイアの持ち場を設定
			switch (this.role) {
				// A role that matches no case leaves targetBase at whatever value it already had.
				case ConstBaseballScene.Role.Umpire:
					this.targetBase = ConstBaseballCommon.BaseId.Num;
					break;
				case ConstBaseballScene.Role.UmpireFirst:
					this.targetBase = ConstBaseballCommon.BaseId.First;
					break;
				case ConstBaseballScene.Role.UmpireSecond:
					this.targetBase = ConstBaseballCommon.BaseId.Second;
					break;
				case ConstBaseballScene.Role.UmpireThird:
					this.targetBase = ConstBaseballCommon.BaseId.Third;
					break;
			}
		}
		void Update() {
		}
		/// <summary>
		/// Every reposition snaps straight into the UmpireAct state, with a zero-length transition.
		/// </summary>
		protected override void ResponseReposition(BaseballEventMessage message) {
			this.animator.CrossFade(ConstAnimatorStateName.UmpireAct, 0.0f);
		}
		void ResponseVisualSettingFirst(BaseballEventMessage message) {
			if (this.equipment != null) {
				// アンパイアの見た目を決定する
				if (this.role == ConstBaseballScene.Role.Umpire) {
					this.equipment.Setup(this.appearanceData, VisualType.Umpire, false);
				} else {
					this.equipment.Setup(this.appearanceData, VisualType.UmpireField, false);
				}
			}
		}
		void ResponseAnimatorSetting(BaseballEventMessage message) {
			// Any other message type, or a message whose umpireUpdated is false, is ignored.
			BaseballAnimatorSettingEventMessage _message = message as BaseballAnimatorSettingEventMessage;
			if (_message != null && _message.umpireUpdated) {
				Dictionary <string, string> clipInfo = null;
				// The plate umpire uses UmpireClip, and all three field umpires share BaseUmpire.
				// Any other role leaves clipInfo null, so no clips are overridden and no idle is
				// played.
				switch (this.role) {
					case ConstBaseballScene.Role.Umpire:
						clipInfo = BaseballPlaybackEngine.Instance.persistentData.UmpireClip;
						break;
					case ConstBaseballScene.Role.UmpireFirst:
					case ConstBaseballScene.Role.UmpireSecond:
					case ConstBaseballScene.Role.UmpireThird:
						clipInfo = BaseballPlaybackEngine.Instance.persistentData.BaseUmpire;
						break;
				}
				if (clipInfo != null) {
					// The idle crossfade is passed to the coroutine as its callback rather than
					// played right away.
					StartCoroutine(CoOverrideAnimationClips(clipInfo, () => {
						animator.CrossFade(ConstAnimatorStateName.UmpireIdle, 0.0f);
					}));
				}
			}
		}
		void ResponseBattersBoxBegin(BaseballEventMessage message) {
			// Only the plate umpire is moved back to its start position and crouches. Field
			// umpires just stand where they are.
			if (this.role == ConstBaseballScene.Role.Umpire) {
				this.ResetPosition();
				this.animator.CrossFade(ConstAnimatorStateName.UmpireSit, 0.0f);
			} else {
				this.animator.CrossFade(ConstAnimatorStateName.UmpireStand, 0.0f);
			}
		}
		void ResponseFieldingBegin(BaseballEventMessage message) {
		}
		void ResponseCatchBall(BaseballEventMessage message) {
			// Field umpires make no pitch calls.
			if (this.role != ConstBaseballScene.Role.Umpire) return;
			BaseballSceneAtBatData atBatData = message.GetUserData<BaseballSceneAtBatData>();
			// Balls put in play or not cleanly caught get no call. A strike, ball or hit-by-pitch
			// is called and sent with no delay argument. A strikeout waits 0.8 s, and any other
			// result waits 1.0 s.
			switch (atBatData.PitBatResult) {
				case ConstBaseballScene.PitBatType.WildPitch:
				case ConstBaseballScene.PitBatType.Batted:
				case ConstBaseballScene.PitBatType.PassedBall:
				case ConstBaseballScene.PitBatType.UncaughtThirdStrike:
					// 何もしない
					break;
				case ConstBaseballScene.PitBatType.Strike:
				case ConstBaseballScene.PitBatType.Ball:
				case ConstBaseballScene.PitBatType.HitByPitch:
					this.animator.CrossFade(ConstAnimatorStateName.UmpireCall, 0.1f);
					SendEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.JudgeBall, atBatData));
					break;
				case ConstBaseballScene.PitBatType.StrikeOut:
					// Example: a strikeout with no runner on and no inning change sends after 0.4
					// s. With a runner on, or on the third out, it sends after 0.8 s.
					float delay = 0.8f;
					if (!atBatData.IsInningChange && !atBatData.HasRunner) {
						delay = 0.4f; // チェンジにならなければすぐセルバック。
					}
					this.animator.CrossFade(ConstAnimatorStateName.UmpireCall, 0.1f);
					SendEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.JudgeBall, atBatData), delay);
					break;
				default:
					this.animator.CrossFade(ConstAnimatorStateName.UmpireCall, 0.1f);
					SendEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.JudgeBall, atBatData), 1.0f);
					break;
			}
		}
		void ResponseInstructionBegin(BaseballEventMessage message) {
			BaseballSceneData sceneData = message.data as BaseballSceneData;
			BaseballSceneAtBatData atBatData = sceneData.CurrentAtBatData;
			if (this.role != ConstBaseballScene.Role.Umpire) return;
			// The standing spot for the player switch comes from the switching player's side: Home
			// uses UmpireHome, and any other side uses UmpireAway.
			ConstBaseballScene.Area areaId = atBatData.SwitchPlayer.TeamSide == ConstBaseballCommon.TeamSide.Home ? ConstBaseballScene.Area.UmpireHome : ConstBaseballScene.Area.UmpireAway;
			BaseballLocationBasedService.Data data = BaseballPlaybackEngine.Instance.locations[areaId];
			// If no location is stored, the umpire stays where it is, but the switch animation
			// still plays.
			if (data != null) {
				this.transform.position = data.position;
				this.transform.rotation = data.rotation;
			}
			this.animator.CrossFade(ConstAnimatorStateName.UmpireSwitch, 0.0f);
			// Evaluating the animator with zero time applies the new state at once, instead of
			// waiting for the next frame.
			this.animator.Update(0.0f);
		}
		
	}
}
