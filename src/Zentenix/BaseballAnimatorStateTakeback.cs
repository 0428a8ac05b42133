/*
 * Sends a Takeback message to the Player and FieldPlayer layers TakebackTime seconds before the
 * ReleaseBall animation event in the clip named by animationClipName, found through the pitcher's
 * override controller; nothing is sent during warmup or when no such event lies after time zero.
 */
using UnityEngine;
using System;

namespace Zentenix
{
	public class BaseballAnimatorStateTakeback : StateMachineBehaviour
	{
		[SerializeField]
		private string animationClipName;
		private bool isInvoke;
		private float messageFireTime;
		private bool dontSendMessage;

		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			isInvoke = true;
			BaseballBehaviorPitcher behavior = animator.gameObject.GetComponent<BaseballBehaviorPitcher>();
			if(behavior != null){
				float timing = 0f;
				AnimationClip animation = behavior.animatorOverrideController[animationClipName];
				if(animation != null){
					foreach(var item in animation.events){
						if(!string.IsNullOrEmpty(item.stringParameter) && item.stringParameter.Equals("ReleaseBall")){
							timing = item.time;
							break;
						}
					}
				}
				
				if(timing > 0){
					// ボール放り投げるメッセージ（Takebackボール）送信
					messageFireTime = Mathf.Clamp(timing - behavior.TakebackTime, 0.0f, stateInfo.length);
					isInvoke = false;
				}
			}
			if(behavior != null){
				dontSendMessage = behavior.IsWarmup;				
			}else{
				dontSendMessage = false;
			}
		}

		override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			if(!isInvoke){
				float currentScale = stateInfo.length * stateInfo.normalizedTime;
				// ボール放り投げるメッセージ（Takebackボール）送信
				if(messageFireTime <= currentScale){
					if(!dontSendMessage){
						if(BaseballMessageManager.Instance != null)
						{
							BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.Takeback, null));
							BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.Takeback, null));
						}
					}
					// Latched even when the message is suppressed, so it fires at most once per
					// entry.
					isInvoke = true;
				}
			}
		}

		override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		}
	}
}
