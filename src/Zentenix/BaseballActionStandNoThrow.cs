/*
 * Plays a stand clip without throwing, and switches to BeLazy once it has finished.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	//投げない状態で待機
	public class BaseballActionStandNoThrow : BaseballActionState
	{
		int nameHash;

		public BaseballActionStandNoThrow()
		{
		}

		public override void OnEnter()
		{
			// After an over-throw error, the error-throw clip is used instead. It turns the
			// fielder 75 degrees off the direction to home plate: positive about the up axis for
			// right-handed throwers, negative otherwise. Only root rotation is matched, over
			// normalized 0 to 0.1.
			if (CurrentAtBatData.IsErrorThrowOver)
			{
				nameHash = ConstAnimatorStateName.FieldingSharedErrorThrow;
				animator.CrossFade(nameHash, 0.2f);
				Vector3 position = GetCurrentBasePosition(ConstBaseballCommon.BaseId.Home);
				Vector3 direction = Vector3Utility.FlattenDirection(Context.transform.position, position);
				float angle = 75.0F;
				if (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RHP)
				{
					direction = Quaternion.AngleAxis(angle, Vector3.up) * direction;
				}
				else
				{
					direction = Quaternion.AngleAxis(-angle, Vector3.up) * direction;
				}
				Quaternion qRotate = Quaternion.LookRotation(direction);
				SetMatchTarget(nameHash, () =>
				{
					animator.MatchTarget(Vector3.zero, qRotate, AvatarTarget.Root, new MatchTargetWeightMask(Vector3.zero, 1.0f), 0, 0.1f);
				});
			}
			else
			{
				Vector3 fieldersPosition = Context.transform.position;
				Vector3 direction = Vector3Utility.FlattenDirection(fieldersPosition, Context.property.ThrowingTargetPositionPassball);
				// A negative dot product means the pass-ball target lies behind the fielder, so
				// the backward variant is played.
				if (Vector3.Dot(direction, Context.transform.forward) < 0)
				{
					nameHash = ConstAnimatorStateName.FieldingStandNoThrowB;
				}
				else
				{
					nameHash = ConstAnimatorStateName.FieldingStandNoThrow;
				}
				animator.CrossFade(nameHash, 0.2f);
			}
		}

		public override void OnUpdate(float deltaTime)
		{
			if (!IsAnimating(nameHash, 1.0f))
			{
				ChangeState(BaseballActionState.BeLazy);
			}
		}

		public override void OnLeave()
		{

		}
	}
}
