/*
 * Picks an umpire call animation from the runner result stored on the context and cross-fades to
 * it when the state is entered; update and leave do nothing.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	public class BaseballActionCallUmpire : BaseballActionState
	{
		private int nameHash;

        public BaseballActionCallUmpire()
		{
		}

		public override void OnEnter()
		{
			// Idle is the fallback pose when the result type matches none of the cases below.
			nameHash = ConstAnimatorStateName.UmpireIdle;
			switch(Context.property.runnerResultType)
			{
				case ConstBaseballCommon.RunnerResultType.Safe :
					if(Context.behavior.role == ConstBaseballScene.Role.Umpire)
					{
						// Only the home-plate umpire checks for a touch play at home; any other
						// umpire always shows the plain safe call.
						if(BaseballSceneQuery.IsTouchPlayToTargetBase(CurrentAtBatData, ConstBaseballCommon.TargetBaseId.Home))
						{
							// ホームにタッチする場合は微妙判定
							nameHash = ConstAnimatorStateName.UmpireBarelySafe;
						}
						else
						{
							nameHash = ConstAnimatorStateName.UmpireSafe;
						}
					}
					else
					{
						nameHash = ConstAnimatorStateName.UmpireSafe;
					}
					break;
				case ConstBaseballCommon.RunnerResultType.ForceOut :
				case ConstBaseballCommon.RunnerResultType.FlyOut :
					nameHash = ConstAnimatorStateName.UmpireOut;
					break;
				case ConstBaseballCommon.RunnerResultType.TouchOut :
					nameHash = ConstAnimatorStateName.UmpireBarelyOut;
					break;
			}
			animator.CrossFade(nameHash, 0.1f);
		}

		public override void OnUpdate(float deltaTime)
		{
		}

		public override void OnLeave()
		{
		}
	}
}
