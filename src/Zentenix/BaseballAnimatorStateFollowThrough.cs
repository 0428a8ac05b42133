/*
 * During a batter's follow-through animation state, turns the batter's head toward a stealing
 * runner if there is one, else toward the ball unless the hit is an infield foul fly, and clears
 * the look-at on exit.
 */
using UnityEngine;

using Zentenix.Baseball;
using Zentenix.Define.Player;

namespace Zentenix
{
	public class BaseballAnimatorStateFollowThrough : StateMachineBehaviour
	{
		private BaseballBehaviorBatter behavior = null;

		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

			behavior = animator.gameObject.GetComponent<BaseballBehaviorBatter>();
			if(behavior != null){
				// 盗塁しているランナーがいる場合、注目させる
				BaseballSceneAtBatData atBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
				ConstBaseballCommon.BaseId stealBaseId = BaseballSceneQuery.GetStealBaseId(atBatData);
				if(stealBaseId != ConstBaseballCommon.BaseId.Invalid){
					ConstBaseballScene.Role runnerRole = ConstBaseballScene.Role.Invalid;
					// A steal base of First maps to the runner in the Second role; any other steal
					// base maps to Third.
					if(stealBaseId == ConstBaseballCommon.BaseId.First){
						runnerRole = ConstBaseballScene.Role.Second;
					}else{
						runnerRole = ConstBaseballScene.Role.Third;
					}
					
					GameObject runner = BaseballObjectRepository.Instance.Get(runnerRole);
					if(runner != null){
						BaseballBehavior comp = runner.GetComponent<BaseballBehavior>();
						if(comp != null){
							behavior.SetLookAt(comp);
						}
					}
				}else if(!BaseballSceneQuery.IsFoulFlyInfield(atBatData.BattedResultInfo)){
					behavior.SetLookAt(BaseballBehaviorBall.Behavior);
				}				
			}
		}
		
		override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			if(behavior != null){
				behavior.ResetLookAt(false);
			}
			// Cleared so an exit without a matching enter changes nothing.
			behavior = null;
		}
	}
}
