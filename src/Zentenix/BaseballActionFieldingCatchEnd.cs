/*
 * Finishes a catch by picking the idle or stop clip that follows it, then switches to that clip
 * once the FieldingStop check at 0.90 reports false. OnEnter picks the follow-up hash from the
 * stored move type, the appeal bits in the scene's situation flags and the batted ball's type. For
 * the higher move types it also starts an appeal or dash-stop crossfade right away. OnUpdate
 * applies the chosen hash and goes to BeLazy.
 */
namespace Zentenix
{
	using UnityEngine;
	using Define.Player;
	using Baseball;

	public class BaseballActionFieldingCatchEnd : BaseballActionState
	{
		private int nameHash = 0;

		public BaseballActionFieldingCatchEnd()
		{
		}

		public override void OnEnter()
		{
			// Move types from JogLeftOrRight upward in enum order get an ending clip first; lower
			// ones only choose a follow-up by ball type.
			if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveType >= BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.JogLeftOrRight)
			{
				bool appealClipPlayed = false;
				if ((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_CATCH_APPEAL_MASK) != 0)
				{
					// Diving is tested before sliding, so when both appeal bits are set the diving
					// clip plays.
					if ((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_CATCH_APPEAL_DIVING) != 0)
					{
						animator.CrossFade(ConstAnimatorStateName.FieldingCatchFlyDivAp, 0.15f);
						appealClipPlayed = true;
					}
					else if ((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_CATCH_APPEAL_SLIDING) != 0)
					{
						animator.CrossFade(ConstAnimatorStateName.FieldingCatchFlySldAp, 0.15f);
						appealClipPlayed = true;
					}
				}

				// With no matching appeal bit, the dash-stop clip plays instead.
				if (!appealClipPlayed)
				{
					animator.CrossFade(ConstAnimatorStateName.FieldingDashStop2, 0.20f);
				}
				nameHash = ConstAnimatorStateName.FieldingOnWaitBase;
			}
			else if (CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Liner)
			{
				nameHash = ConstAnimatorStateName.FieldingThrowStop;
			}
			else if (CurrentAtBatData.BattedResultInfo.BattedSwingType == ConstBaseballScene.SwingType.Bunt)
			{
				nameHash = ConstAnimatorStateName.FieldingThrowStop;
			}
			else
			{
				nameHash = ConstAnimatorStateName.FieldingOnWaitBase;
			}
		}

		public override void OnUpdate(float deltaTime)
		{
			// Once this check reports false, the follow-up chosen in OnEnter fades in over 0.2 s
			// and the fielder goes idle through BeLazy.
			if (!IsAnimating(ConstAnimatorStateName.FieldingStop, 0.90f))
			{
				animator.CrossFade(nameHash, 0.2000f);

				ChangeState(BeLazy);
			}
		}

		public override void OnLeave()
		{
		}
	}
}
