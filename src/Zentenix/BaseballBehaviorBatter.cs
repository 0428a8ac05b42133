/*
 * Drives the batter's avatar during baseball playback by reacting to event messages from the
 * playback engine. OnBehaviorStart registers one handler per message type in responseCallback, and
 * each handler turns the current at-bat data into animator states, triggers and the SWINGDEST
 * integer codes, or into bat handling through equipment. The isSwitchBat flag is shared across
 * handlers: BatSwitch sets it after a bat swap, and BattersBoxBegin or the animator-setting
 * callback clears it. PropsSetting freezes the animator and ProfileBatterBegin restarts it, so the
 * two must come in that order for the batter to move.
 */
using UnityEngine;
using Zentenix.Baseball;
using Zentenix.Define;

namespace Zentenix
{
	[RequireComponent(typeof(BaseballPlayerAvatar))]
	[RequireComponent(typeof(BaseballActionMonoBehavior))]
	[RequireComponent(typeof(CharacterController))]
	[RequireComponent(typeof(BaseballLookController))]
	[RequireComponent(typeof(BaseballPlayerEquipment))]
	[RequireComponent(typeof(BaseballPlayerProcedural))]
	public class BaseballBehaviorBatter : BaseballBehavior
	{
		/// <summary>
		/// Integer codes written to the animator's BatterSwingDest parameter before the BatterSwing
		/// trigger, picking which swing follow-through the state machine plays.
		/// </summary>
		private const int SWINGDEST_FT = 0;
		private const int SWINGDEST_HR = 1;
		private const int SWINGDEST_SO = 2;
		private const int SWINGDEST_OS = 3;

		private const int BUNTDEST_BATTED = 0;
		private const int BUNTDEST_MISSED = 1;

		/// <summary>
		/// True after a BatSwitch event has swapped the bat and until a later handler resets it, so
		/// the next batter's box entry knows to call SwapBat again.
		/// </summary>
		private bool isSwitchBat = false;

		/// <summary>
		/// Takes the base location and moves it by an offset chosen from the batter's strikes type
		/// and batting form; rotation is left as the base gave it.
		/// </summary>
		public override bool TryGetLocation(out Vector3 pos, out Quaternion rot)
		{
			pos = Vector3.zero;
			rot = Quaternion.identity;

			if (base.TryGetLocation(out pos, out rot))
			{
				var batterOffset = BaseballPlaybackEngine.Instance.characterParameter.GetBattingPositionOffset(
					appearanceData.ConcreteStrikesType,
					appearanceData.BattingForm);
				pos = pos + batterOffset;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Base registration runs first, then each batter handler is added under its message type
		/// so the base dispatch can route messages here.
		/// </summary>
		protected override void OnBehaviorStart()
		{
			base.OnBehaviorStart();

			responseCallback.Add(BaseballEventMessage.MessageType.VisualSetting, ResponseVisualSetting);
			responseCallback.Add(BaseballEventMessage.MessageType.AnimatorSetting, ResponseAnimatorSetting);
			responseCallback.Add(BaseballEventMessage.MessageType.PropsSetting, ResponsePropsSetting);
			responseCallback.Add(BaseballEventMessage.MessageType.Warmup, ResponseWarmup);
			responseCallback.Add(BaseballEventMessage.MessageType.ProfileBatterBegin, ResponseProfileBatterBegin);
			responseCallback.Add(BaseballEventMessage.MessageType.BattersBoxBegin, ResponseBattersBoxBegin);
			responseCallback.Add(BaseballEventMessage.MessageType.PitchBegin, ResponsePitchBegin);
			responseCallback.Add(BaseballEventMessage.MessageType.Takeback, ResponseTakeback);
			responseCallback.Add(BaseballEventMessage.MessageType.ReleaseBall, ResponseReleaseBall);
			responseCallback.Add(BaseballEventMessage.MessageType.Squeeze, ResponseSqueeze);
			responseCallback.Add(BaseballEventMessage.MessageType.Swing, ResponseSwing);
			responseCallback.Add(BaseballEventMessage.MessageType.HitByPitch, ResponseHitByPitch);
			responseCallback.Add(BaseballEventMessage.MessageType.ReleaseBat, ResponseReleaseBat);
			responseCallback.Add(BaseballEventMessage.MessageType.BatSwitch, ResponseBatSwitch);
			responseCallback.Add(BaseballEventMessage.MessageType.CutSceneBegin, ResponseCutSceneBegin);
		}

		/// <summary>
		/// Clears the look-at target and snaps straight to idle, with zero transition time so no
		/// blend from the previous pose is visible.
		/// </summary>
		protected override void ResponseReposition(BaseballEventMessage message)
		{
			ResetLookAt(false);
			animator.CrossFade(ConstAnimatorStateName.BatterIdle, 0f);
		}

		private void ResponseVisualSetting(BaseballEventMessage message)
		{
			var visualSettingMessage = message as BaseballVisualSettingEventMessage;
			if (visualSettingMessage != null)
			{
				// Personality and equipment are refreshed only when the message reports a batter
				// change; other visual-setting messages leave the avatar as it is.
				if (visualSettingMessage.batterSwitched)
				{
					UpdatePersonality(appearanceData, Zentenix.Baseball.ConstBaseballScene.Role.Batter);
					UpdateEquipment(Zentenix.Baseball.VisualType.Batter);
				}
			}
		}
		private void ResponseAnimatorSetting(BaseballEventMessage message)
		{
			var animatorSettingMessage = message as BaseballAnimatorSettingEventMessage;
			if (animatorSettingMessage != null)
			{
				if (animatorSettingMessage.batterUpdated)
				{
					var overrideClips = BaseballPlaybackEngine.Instance.persistentData.BatterClip;
					// The idle snap, bat setup and flag reset run in the completion callback, so
					// they happen only after the override clips are in place.
					StartCoroutine(CoOverrideAnimationClips(overrideClips, () =>
					{
						animator.CrossFade(ConstAnimatorStateName.BatterIdle, 0f);
						equipment.SetupBat(this.appearanceData);
						isSwitchBat = false;
					}));
				}
			}
		}

		private void ResponsePropsSetting(BaseballEventMessage message)
		{
			//スナップ
			animator.CrossFade(ConstAnimatorStateName.BatterAct, 0f);
			// Speed 0 plus a zero-length Update applies the BatterAct pose at once and holds it;
			// ResponseProfileBatterBegin sets the speed back to 1.
			animator.speed = 0;
			animator.Update(0);
		}

		private void ResponseWarmup(BaseballEventMessage message)
		{
			var warmupMessage = message as BaseballWarmupEventMessage;
			if (warmupMessage != null)
			{
				// Reacts when the warmup targets the batter role or the catcher role; any other
				// target leaves the batter untouched.
				if (warmupMessage.target == this.role || warmupMessage.target == Zentenix.Baseball.ConstBaseballScene.Role.Catcher)
				{
					// A right strikes type warms up at the SwitchBatter_Right marker and every
					// other value at SwitchBatter_Left; a missing marker keeps the current
					// transform.
					if (appearanceData.ConcreteStrikesType == Zentenix.Define.Player.RightAndLeft.Right)
					{
						var from = BaseballPlaybackEngine.Instance.locations[Zentenix.Baseball.ConstBaseballScene.Area.SwitchBatter_Right];
						if (from != null)
						{
							transform.position = from.position;
							transform.rotation = from.rotation;
						}
					}
					else
					{
						var to = BaseballPlaybackEngine.Instance.locations[Zentenix.Baseball.ConstBaseballScene.Area.SwitchBatter_Left];
						if (to != null)
						{
							transform.position = to.position;
							transform.rotation = to.rotation;
						}
					}

					var data = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
					// Even hashes push the batter one unit back on z, e.g. hash 6 gives 0 and
					// shifts, hash 7 gives 1 and does not; a negative odd hash gives -1 in C#, so
					// it does not shift either.
					if (((data.SceneHash) % 2) == 0)
					{
						transform.position += new Vector3(0f, 0f, -1f);
					}
					

					animator.CrossFade(ConstAnimatorStateName.BatterWarmup, 0f);
				}
			}
		}

		private void ResponseProfileBatterBegin(BaseballEventMessage message)
		{
			animator.speed = 1f;
		}

		private void ResponseBattersBoxBegin(BaseballEventMessage message)
		{
			ResetPosition();

			// Swaps the bat again when a BatSwitch happened earlier, then clears the flag so later
			// box entries do not swap again.
			if (isSwitchBat)
			{
				equipment.SwapBat(this.appearanceData);
				isSwitchBat = false;
			}

			var data = message.GetUserData<BaseballSceneAtBatData>();
			
			// Only a sacrifice bunt starts in the bunt stance; safety and squeeze bunts start in
			// the normal stance like a regular at-bat.
			switch (data.GetBuntType())
			{
			case ConstBaseballCommon.BuntType.Safety:
				animator.CrossFade(ConstAnimatorStateName.BatterStance, 0f);
				break;

			case ConstBaseballCommon.BuntType.Squeeze:
				animator.CrossFade(ConstAnimatorStateName.BatterStance, 0f);
				break;

			case ConstBaseballCommon.BuntType.Sacrifice:
				animator.CrossFade(ConstAnimatorStateName.BatterBuntStance, 0f);
				break;

			default:
				animator.CrossFade(ConstAnimatorStateName.BatterStance, 0f);
				break;
			}
		}

		private void ResponsePitchBegin(BaseballEventMessage message)
		{
			
		}

		private void ResponseTakeback(BaseballEventMessage message)
		{
			var data = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
			var speed = data.BallSpeedKm;
			float t = 0;

			// Both takebacks blend over a normalized 0.1 on layer 0 and start at normalized time
			// t, which is 0, the beginning of the clip.
			if (BaseballSceneQuery.IsBunt(data))
			{
				animator.CrossFade(ConstAnimatorStateName.BatterBuntTakeback, 0.1f, 0, t);
			}
			else
			{
				animator.CrossFade(ConstAnimatorStateName.BatterTakeback, 0.1f, 0, t);
			}
		}

		private void ResponseReleaseBall(BaseballEventMessage message)
		{
			
		}

		private void ResponseSqueeze(BaseballEventMessage message)
		{
		}

		private void ResponseSwing(BaseballEventMessage message)
		{
			var data = message.data as BaseballSceneAtBatData;

			// Batted scenes pick a swing follow-through, Pitbat scenes resolve the pitch outcome,
			// and Switch scenes need no batter reaction here.
			switch (data.SceneType)
			{
			case Zentenix.Baseball.ConstBaseballScene.SceneType.Batted:
				ResponseBatted(data);
				break;
			case Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat:
				ResponsePitbat(data);
				break;
			case Zentenix.Baseball.ConstBaseballScene.SceneType.Switch:
				break;
			default:
				Debug.LogError("unknown scenetype.");
				break;
			}
		}

		private void ResponseHitByPitch(BaseballEventMessage message)
		{
			var data = message.data as BaseballSceneAtBatData;
			// The dust-off trigger fires only for a hit-by-pitch result; other results reaching
			// this handler do nothing.
			if (data.PitBatResult == Zentenix.Baseball.ConstBaseballScene.PitBatType.HitByPitch)
			{
				// 死球の場合ここでダスト
				animator.SetTrigger(ConstAnimatorParameter.BatterDuster);
			}
		}

		private void ResponseBatted(BaseballSceneAtBatData data)
		{
			if (BaseballSceneQuery.IsHRSwing(data))
			{
				// BatterSwingDest is set to the home-run or opposite-side swing when those apply,
				// and to the normal swing for any other batted ball.
				animator.SetInteger(ConstAnimatorParameter.BatterSwingDest, SWINGDEST_HR);
			}
			else if (BaseballSceneQuery.getOppositeSideSwing(data) >= 0)
			{
				animator.SetInteger(ConstAnimatorParameter.BatterSwingDest, SWINGDEST_OS);
			}
			else
			{
				animator.SetInteger(ConstAnimatorParameter.BatterSwingDest, SWINGDEST_FT);
			}

			animator.SetTrigger(ConstAnimatorParameter.BatterSwing);
		}

		private void ResponsePitbat(BaseballSceneAtBatData data)
		{
			// Maps the pitch result to a batter reaction. Walks play ball four; a called strikeout
			// also plays a sound; a swinging strikeout uses the strikeout swing code.
			switch(data.PitBatResult)
			{
			case Zentenix.Baseball.ConstBaseballScene.PitBatType.Walk:
			case Zentenix.Baseball.ConstBaseballScene.PitBatType.Intentional:
				animator.SetTrigger(ConstAnimatorParameter.BatterBallFour);
				break;
			case Zentenix.Baseball.ConstBaseballScene.PitBatType.StrikeOut:
				switch (data.SwingType)
				{
				case Zentenix.Baseball.ConstBaseballScene.SwingType.None:
					animator.SetTrigger(ConstAnimatorParameter.BatterStrikeout);
					SeHandler.Instance.Play(1001);
					break;
				case Zentenix.Baseball.ConstBaseballScene.SwingType.Bunt:
					animator.SetTrigger(ConstAnimatorParameter.BatterStrikeout);
					break;
				case Zentenix.Baseball.ConstBaseballScene.SwingType.Swing:
					animator.SetInteger(ConstAnimatorParameter.BatterSwingDest, SWINGDEST_SO);
					animator.SetTrigger(ConstAnimatorParameter.BatterSwing);
					break;
				default:
					Debug.LogError(string.Format("not supported swing type[ {0} ].", data.SwingType.ToString()));
					break;
				}
				break;
			case Zentenix.Baseball.ConstBaseballScene.PitBatType.UncaughtThirdStrike:
				animator.SetTrigger(ConstAnimatorParameter.BatterStrikeout);
				break;
			case Zentenix.Baseball.ConstBaseballScene.PitBatType.HitByPitch:
			// No reaction here; a hit-by-pitch reaction comes from ResponseHitByPitch.
			case Zentenix.Baseball.ConstBaseballScene.PitBatType.Batted:
				break;
			case Zentenix.Baseball.ConstBaseballScene.PitBatType.Strike:
			case Zentenix.Baseball.ConstBaseballScene.PitBatType.Ball:
			case Zentenix.Baseball.ConstBaseballScene.PitBatType.WildPitch:
				// A bunt attempt on these pitches plays the strikeout motion, a swing during a
				// steal plays the normal swing, and anything else watches the pitch go by.
				if (data.SwingType == Zentenix.Baseball.ConstBaseballScene.SwingType.Bunt)
				{
					animator.SetTrigger(ConstAnimatorParameter.BatterStrikeout);
				}
				else if (BaseballSceneQuery.IsSteal(data) && data.SwingType == Zentenix.Baseball.ConstBaseballScene.SwingType.Swing)
				{
					animator.SetInteger(ConstAnimatorParameter.BatterSwingDest, SWINGDEST_FT);
					animator.SetTrigger(ConstAnimatorParameter.BatterSwing);
				}
				else
				{
					animator.CrossFade(ConstAnimatorStateName.BatterLook, 0.1f);
				}
				break;
			case Zentenix.Baseball.ConstBaseballScene.PitBatType.PassedBall:
				animator.CrossFade(ConstAnimatorStateName.BatterPassBall, 0.1f);
				break;
			default :
				Debug.LogError(string.Format("not supported pitbat type[ {0} ].", data.PitBatResult));
				break;
			}
		}
		
		private void ResponseReleaseBat(BaseballEventMessage message)
		{
			var next = message as BaseballReleaseBatEventMessage;
			if (next != null)
			{
				// The float parameter is truncated to pick a toss entry, e.g. 1.7 selects index 1;
				// a message of another type tosses the bat with zero force.
				var hand = (int) next.floatParameter;
				var data = BaseballPlaybackEngine.Instance.fieldingParameter.tossBatData[hand];
				equipment.TossBat(data.force);
			}
			else
			{
				equipment.TossBat(Vector3.zero);
			}
		}

		private void ResponseBatSwitch(BaseballEventMessage message)
		{
			// Sets the flag after swapping so the next ResponseBattersBoxBegin swaps back via
			// SwapBat.
			equipment.SwapBat(this.appearanceData);
			isSwitchBat = true;
		}

		private void ResponseCutSceneBegin(BaseballEventMessage message)
		{
			var next = message as BaseballCutSceneBeginEventMessage;
			if (next != null)
			{
				// The bat is dropped with zero force before the cut-scene clip override starts, so
				// the cut scene plays without the bat in hand.
				equipment.TossBat(Vector3.zero);
				StartCoroutine(CoOverrideCutSceneAnimationClip(next, this.role, null));
			}
		}
	}
}
