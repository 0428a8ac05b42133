/*
 * Plays the last stretch of a home-run trot as a short state chain. BaseballActionHomerun3rd
 * places the runner near third and plays the rounding clip, then hands over when it ends.
 * Walk-offs go to BaseballActionHomerunSayonara, others to BaseballActionHomerunHomein. Homein
 * runs to home plate, reports the runner safe, and ends in Sayonara or BeLazy; Sayonara signals
 * the next scene and goes idle at once. Positions come from GetPosition areas, and MatchTarget
 * pins the left foot to the base.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	// ホームラン 3塁から
	public class BaseballActionHomerun3rd : BaseballActionState
	{
		int nameHash;

		public BaseballActionHomerun3rd()
		{
		}

		public override void OnEnter()
		{
			Context.equipment.TossBat(Vector3.zero);

			// ホームランの初期位置
			Vector3 position = GetPosition(ConstBaseballScene.Area.Homerun3rd);
			position.y = Context.transform.position.y;
			Vector3 basePos = GetPosition(ConstBaseballScene.Area.ThirdBase);
			Vector3 direction = (basePos - position).normalized;
			direction.y = 0;
			Context.transform.position = position;
			Context.transform.rotation = Quaternion.identity;

			// The situation flag picks the touch variant, but the match target is keyed to
			// RunnerHomerun3rd.
			if((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_HOMERUN_TOUCH) != 0)
			{
				nameHash = ConstAnimatorStateName.RunnerHomerunTouch;
			}
			else
			{
				nameHash = ConstAnimatorStateName.RunnerHomerun3rd;
			}

			animator.CrossFade(nameHash, 0f);
			SetMatchTarget(ConstAnimatorStateName.RunnerHomerun3rd, () =>
			{
				// Pins the left foot to third base by position only, within the first 30% of the
				// clip.
				animator.MatchTarget(basePos,
									 Quaternion.identity,
									 AvatarTarget.LeftFoot,
									 new MatchTargetWeightMask(Vector3.one, 0.0f),
									 0.0f,
									 0.3f
									 );
			});

			SetCamera(BaseballCameraObserver.Situation.HomeRunThird);
		}

		public override void OnUpdate(float deltaTime)
		{
			if (!IsAnimating(nameHash, 1.0f))
			{
				if(CurrentAtBatData.isSayonara)
				{
					ChangeState(BaseballActionState.HomerunSayonara);
				}
				else
				{
					ChangeState(BaseballActionState.HomerunHomein);
				}
			}
		}

		public override void OnLeave()
		{
			// Any exit from this state hides the home-run UI.
			BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.HideHomerunUI, null));
		}
	}

	// ホームラン
	// 主に3塁から帰る時に走る動き
	public class BaseballActionHomerunHomein : BaseballActionState
	{
		/// <summary>
		/// Squared radius, so arrival means within 1 m of home horizontally.
		/// </summary>
		const float sqrMagnitude = 1.0F;

		Vector3 target;
		bool homeInFlag = false;
		int nameHash;
		ConstBaseballScene.Area homeInArea;

		public BaseballActionHomerunHomein()
		{
		}

		public override void OnEnter()
		{
			float targetNomalizeTime = 0.0f;
	
			BaseballSceneAtBatData data = CurrentAtBatData;

			homeInFlag = false;

			target = GetPosition(ConstBaseballScene.Area.Home);
				
			if (data.Batter.TeamSide == ConstBaseballCommon.TeamSide.Home)
			{
				nameHash = ConstAnimatorStateName.RunnerHomerunHomeInHome;
				homeInArea = ConstBaseballScene.Area.HomerunHomeinHome;
				// The left foot must reach home by 45% of the clip for the home team and by 38%
				// for visitors.
				targetNomalizeTime = 0.45f;
			}
			else
			{
				nameHash = ConstAnimatorStateName.RunnerHomerunHomeInVisitor;
				homeInArea = ConstBaseballScene.Area.HomerunHomeinVisitor;
				targetNomalizeTime = 0.38f;
			}

			animator.CrossFade(nameHash, 0f);

			Vector3 position = GetPosition(homeInArea);
			position.y = Context.transform.position.y;
			Context.transform.position = position;
			Context.transform.rotation = GetAreaRotation(homeInArea);

			SetCamera(BaseballCameraObserver.Situation.HomeRunHomeIn);

			SetMatchTarget(nameHash, () =>
			{
				animator.MatchTarget(target,
				                     Quaternion.identity,
				                     AvatarTarget.LeftFoot,
				                     new MatchTargetWeightMask(Vector3.one, 0.0f),
				                     0.0f,
				                     targetNomalizeTime
				                     );
			});

            // The runner is reported safe at home on entry, before the clip plays out.
            SignalRunnerResult(ConstBaseballCommon.TargetBaseId.Home, true, BaseballActionProperty.FildingActionCondition.Safe, 0f);
        }

		public override void OnUpdate(float deltaTime)
		{
			Vector3 diff = target - Context.transform.position;
			diff.y = 0;

			// Set once within 1 m of home; only OnEnter clears it.
			if(diff.sqrMagnitude <= sqrMagnitude && !homeInFlag)
			{
				homeInFlag = true;
			}

			if (IsAnimationFinish(nameHash))
			{
				// Starts the jog loop before handing over, so the next state begins from a running
				// pose.
				animator.CrossFade(ConstAnimatorStateName.RunnerJogLoop, 0.0f);

				if (CurrentAtBatData.IsWalkOff)
				{
					ChangeState(BaseballActionState.HomerunSayonara);
				}
				else
				{
					ChangeState(BaseballActionState.BeLazy);
				}
			}
		}

		public override void OnLeave()
		{
		}
	}

	// ホームラン
	// さよなら
	public class BaseballActionHomerunSayonara : BaseballActionState
	{
		public BaseballActionHomerunSayonara()
		{
		}

		public override void OnEnter()
		{
			// Hands off to BeLazy inside OnEnter, so OnUpdate never runs for this state.
			SignalNextSceneEvent();
			ChangeState(BaseballActionState.BeLazy);
		}

		public override void OnUpdate(float deltaTime)
		{

		}

		public override void OnLeave()
		{

		}
	}
	
}
