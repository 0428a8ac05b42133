/*
 * Times the pitcher's setup animation state: a Takeback message goes to both player layers
 * TakebackTime seconds before the release time, then a release message goes to the Player layer at
 * SetupReleaseTime. During warmup the Takeback message is skipped and ReleaseWarmupBall replaces
 * ReleaseBall; without a pitcher component nothing is sent.
 */
using UnityEngine;

namespace Zentenix
{
	public class BaseballAnimatorStateSetup : StateMachineBehaviour
	{
		private bool isTakeback;
		private bool isRelease;
		private float takebackMessageFireTime;
		private float releaseMessageFireTime;
		private bool dontSendMessage;

		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			// Both flags true means done; they start true so a missing pitcher component disables
			// both messages.
			isTakeback = true;
			isRelease = true;

			BaseballBehaviorPitcher behavior = animator.gameObject.GetComponent<BaseballBehaviorPitcher>();
			if(behavior != null){
				// ボール投げるメッセージ（Releaseボール）送信時間
				releaseMessageFireTime = behavior.SetupReleaseTime;
				// ボール放り投げるメッセージ（Takebackボール）送信時間
				takebackMessageFireTime = Mathf.Clamp(releaseMessageFireTime - behavior.TakebackTime, 0.0f, releaseMessageFireTime);

				isTakeback = false;
				isRelease = false;
			}
			
			dontSendMessage = behavior != null && behavior.IsWarmup;
		}

		override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			if(isTakeback && isRelease){
				return;
			}

			// Seconds elapsed in the state; both checks can pass in the same frame, and takeback
			// is checked first.
			float currentScale = stateInfo.length * stateInfo.normalizedTime;

			// ボール放り投げるメッセージ（Takebackボール）送信
			if(!isTakeback && takebackMessageFireTime <= currentScale){
				if(!dontSendMessage){
					if(BaseballMessageManager.Instance != null){
						BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.Takeback, null));
						BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.Takeback, null));						
					}
				}
				isTakeback = true;
			}
			
			// ボール投げるメッセージ（Releaseボール）送信
			if(!isRelease && releaseMessageFireTime <= currentScale){
				if(BaseballMessageManager.Instance != null){
					if(dontSendMessage){
						BaseballSceneAtBatData atBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
						BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.ReleaseWarmupBall, atBatData));
					}else{
						BaseballSceneAtBatData atBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
						BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.ReleaseBall, atBatData));
					}
				}
				isRelease = true;
			}
		}
	}
}
