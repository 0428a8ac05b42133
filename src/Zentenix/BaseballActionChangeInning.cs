/*
 * Sends each actor to its between-innings spot by role, using the current at-bat's TeamSide to
 * pick benches. The batter and runners walk to one bench, pitcher and catcher walk to the other,
 * and all remaining default roles jog there. Coaches are placed at the stand-by spot, managers and
 * the coach go idle, and umpires only play a standing clip. Movement is handed to WalkToPoint or
 * JogToPoint through SetMoveDestination, so the destination is set before ChangeState.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// イニング初回回の移動
	/// </summary>
	public class BaseballActionChangeInning : BaseballActionState
	{
		public BaseballActionChangeInning()
		{

		}

		public override void OnEnter()
		{
			ResetLookAt(false);
			ConstBaseballScene.Role targetRole = Context.behavior.role;
			// The character controller is switched back on if disabled, before any movement state
			// takes over.
			if( Context.behavior.characterController.enabled == false ) {
				Context.behavior.characterController.enabled = true;
			}

			ConstBaseballCommon.TeamSide targetSide = CurrentAtBatData.TeamSide;
			Vector3 pos;
			switch (targetRole)
			{
				case ConstBaseballScene.Role.Batter:
				case ConstBaseballScene.Role.Runner1st:
				case ConstBaseballScene.Role.Runner2nd:
				case ConstBaseballScene.Role.Runner3rd:
					// With TeamSide Away, the batter and runners head to the visitor bench,
					// otherwise to the home bench. The destination keeps the actor's current
					// height, so only horizontal movement is asked for.
					pos = (targetSide == ConstBaseballCommon.TeamSide.Away) ? GetPosition(ConstBaseballScene.Area.BenchVisitor) : GetPosition(ConstBaseballScene.Area.BenchHome);
					Vector3 tmpPos = Context.transform.position;
					pos.y = tmpPos.y;
					Context.property.SetMoveDestination(pos);
					ChangeState(BaseballActionState.WalkToPoint);
					break;
				case ConstBaseballScene.Role.Coach1st:
				case ConstBaseballScene.Role.Coach3rd:
					Context.transform.position = ConstBaseballScene.StandByPosition;
					ChangeState(BaseballActionState.StandBy);
					break;
				case ConstBaseballScene.Role.ManagerVisitor:
				case ConstBaseballScene.Role.ManagerHome:
				case ConstBaseballScene.Role.Coach:
					ChangeState(BaseballActionState.Idle);
					break;
				case ConstBaseballScene.Role.Umpire:
				case ConstBaseballScene.Role.UmpireFirst:
				case ConstBaseballScene.Role.UmpireSecond:
				case ConstBaseballScene.Role.UmpireThird:
				case ConstBaseballScene.Role.UmpireRight:
				case ConstBaseballScene.Role.UmpireLeft:
					// Umpires stay in this state and only cross-fade to the stand clip.
					animator.CrossFade(ConstAnimatorStateName.UmpireStand, 0.5f);
					break;
				case ConstBaseballScene.Role.Pitcher:
				case ConstBaseballScene.Role.Catcher:
					// Pitcher and catcher take the opposite bench from the batting roles, i.e. the
					// home bench when TeamSide is Away.
					pos = (targetSide == ConstBaseballCommon.TeamSide.Away) ? GetPosition(ConstBaseballScene.Area.BenchHome) : GetPosition(ConstBaseballScene.Area.BenchVisitor);
					Vector3 tmppos = Context.transform.position;
					pos.y = tmppos.y;
					Context.property.SetMoveDestination(pos);
					ChangeState(BaseballActionState.WalkToPoint);
					break;
				default:
					// Roles not listed above jog, rather than walk, to the same bench as the
					// pitcher and catcher.
					pos = (targetSide == ConstBaseballCommon.TeamSide.Away) ? GetPosition(ConstBaseballScene.Area.BenchHome) : GetPosition(ConstBaseballScene.Area.BenchVisitor);
					pos.y = Context.transform.position.y;
					Context.property.SetMoveDestination(pos);
					ChangeState(BaseballActionState.JogToPoint);
					break;
			}
		}

		public override void OnUpdate(float deltaTime)
		{
		}

		public override void OnLeave()
		{
		}
	}
}
