/*
 * Fades the catcher's glove-hand IK from full weight down to zero while this animation state
 * plays, faster when the IK info marks a steal, and disables it on exit. When the modified
 * breaking ball type is Bound the IK starts disabled at zero weight, so it has no effect.
 */
using UnityEngine;

using Zentenix.Define.Player;

namespace Zentenix
{
	public class BaseballAnimatorStateRestoreIK : StateMachineBehaviour
	{
		private BaseballBehaviorCatcher.IKInfo gloveIKInfo;
		private const float weightSpeed = 1.0F;
		private const float weightSpeedQuick = 3.0F;

		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			BaseballBehaviorCatcher behavior = animator.gameObject.GetComponent<BaseballBehaviorCatcher>();
			if(behavior != null){
				gloveIKInfo = behavior.gloveIKInfo;
				// 放物線バウンド時は左手にボールが渡るので、左腕のIKを行わない.
				if(BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType == ConstBaseballCommon.BreakingBallType.Bound)
				{
					// Disabling also stops OnStateUpdate from changing the weight.
					gloveIKInfo.enabled = false;
					gloveIKInfo.weight = 0.0F;
				}
				else
				{
					gloveIKInfo.enabled = true;
					gloveIKInfo.weight = 1.0F;
				}
			}else{
				gloveIKInfo = null;
			}
		}
		
		override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			if(gloveIKInfo != null){
				gloveIKInfo.enabled = false;
			}
		}

		override public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			// IK設定
			if(gloveIKInfo != null){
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
				if(gloveIKInfo.bSteal)
				{
					// 盗塁時は早めにIK解除
					gloveIKInfo.weight -= weightSpeedQuick * Yto3Time.deltaTime;
				}
				else
				{
					// From 1.0 the normal rate reaches 0 in 1 second, the steal rate in about 0.33
					// seconds.
					gloveIKInfo.weight -= weightSpeed * Yto3Time.deltaTime;
				}
				gloveIKInfo.weight = Mathf.Max(0.0F, gloveIKInfo.weight);
			}
		}
	}
}
