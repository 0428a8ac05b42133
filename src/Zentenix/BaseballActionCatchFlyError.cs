/*
 * Plays the shared catch clip for a fly error; once it ends, it reports the batter result and
 * switches to BeLazy.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// フライエラーの時
	/// </summary>
	public class BaseballActionCatchFlyError : BaseballActionState
	{
		int nameHash;
		public BaseballActionCatchFlyError()
		{
		}

		public override void OnEnter()
		{
			nameHash = ConstAnimatorStateName.FieldingSharedCatch;
			animator.CrossFade(nameHash, 0.2f);
		}

		public override void OnUpdate(float deltaTime)
		{
			if (!IsAnimating(nameHash, 1.0f))
			{
				// The result waits until the whole clip, up to normalized time 1.0, has played.
				SignalBatterResult(true, 0.0f);
				ChangeState(BaseballActionState.BeLazy);
			}
		}

		public override void OnLeave()
		{
		}
	}
}
