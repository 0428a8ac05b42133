/*
 * Ramps the catcher's glove-hand IK weight up toward 0.5 while a catch animation state plays and
 * applies it to the glove hand, the left hand for a right thrower and the right hand otherwise.
 */
using UnityEngine;

using Zentenix.Define.Player;

namespace Zentenix
{
	public class BaseballAnimatorStateCatch : StateMachineBehaviour
	{
		private const float weightSpeed = 2.5F;
		private const float weightMax = 0.5F;

		/// <summary>
		/// Shared with the catcher behavior, which supplies the position, enabled flag and throw
		/// side; null when the object has no catcher component.
		/// </summary>
		private BaseballBehaviorCatcher.IKInfo gloveIKInfo;

		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			BaseballBehaviorCatcher behavior = animator.gameObject.GetComponent<BaseballBehaviorCatcher>();
			if(behavior != null){
				gloveIKInfo = behavior.gloveIKInfo;
			}else{
				gloveIKInfo = null;
			}
		}
		
		override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		}
		
		override public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			// IK設定
			if(gloveIKInfo != null && gloveIKInfo.enabled){
				if(gloveIKInfo.throwsType == RightAndLeft.Right){
					animator.SetIKPosition(AvatarIKGoal.LeftHand, gloveIKInfo.position);
					animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, gloveIKInfo.weight);
				}else{
					animator.SetIKPosition(AvatarIKGoal.RightHand, gloveIKInfo.position);
					animator.SetIKPositionWeight(AvatarIKGoal.RightHand, gloveIKInfo.weight);
				}
			}
		}
		
		override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			// キャッチ時のIKの割合を更新
			if(gloveIKInfo != null && gloveIKInfo.enabled){
				// At 2.5 per second the weight goes from 0 to the 0.5 cap in 0.2 seconds.
				gloveIKInfo.weight += weightSpeed * Yto3Time.deltaTime;
				gloveIKInfo.weight = Mathf.Min(weightMax, gloveIKInfo.weight);
			}
		}
	}
}
