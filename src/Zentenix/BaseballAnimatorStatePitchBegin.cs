/*
 * Sends one PitchBegin message to the Player and FieldPlayer layers during the animation state
 * that starts the delivery. The trigger is either a time in seconds into the state taken from the
 * pitcher's runner start time, or, when none is given, the lead toe rising or moving sideways past
 * thresholds from the fielding parameters; with neither available it fires after one second.
 */
using UnityEngine;

using Zentenix.Define.Player;

namespace Zentenix
{
	public class BaseballAnimatorStatePitchBegin : StateMachineBehaviour
	{
		private float eventFireTime;
		/// <summary>
		/// Latches after the first trigger so the message goes out once per entry.
		/// </summary>
		private bool dontSendMessage = false;
		private RightAndLeft throwsType = RightAndLeft.Right;
		private Vector3 rootPosition = Vector3.zero;
		private GameObject foot = null;
		//　投球動作開始と判断するしきい値
		float heightThreshold;
		float widthThreshold;

		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			eventFireTime = 0f;
			dontSendMessage = false;
			throwsType = RightAndLeft.Right;
			rootPosition = Vector3.zero;
			foot = null;

			BaseballBehaviorPitcher behavior = animator.gameObject.GetComponent<BaseballBehaviorPitcher>();
			if(behavior != null){
				// ランナーが走り出した時間
				eventFireTime = behavior.RunnerStartTime;
				// 時間の指定が無い場合は足の位置で判定する.
				if(eventFireTime <= 0f){
					throwsType = behavior.appearanceData.ThrowsType;
					rootPosition = behavior.gameObject.transform.position;
					if(throwsType == RightAndLeft.Right){
						// A right-handed pitcher is tracked by the left toe and a left-hander by
						// the right toe.
						foot = behavior.gameObject.FindChild("Character_LeftToeBase", true);
					}else{
						foot = behavior.gameObject.FindChild("Character_RightToeBase", true);
					}
				}
			}

			if(eventFireTime <= 0f && foot == null){
				// どっちもダメだったら1秒後にメッセージを送る
				eventFireTime = 1.0f;
			}

			// 投球動作開始しきい値の決定
			heightThreshold = BaseballPlaybackEngine.Instance.fieldingParameter.pitchingData.pitchingBeginHeight;
			widthThreshold = BaseballPlaybackEngine.Instance.fieldingParameter.pitchingData.pitchingBeginWidth;
		}

		// ステート切り替わる前に投球開始のメッセージを送るようにしておきます。
		override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			if(dontSendMessage){
				return;
			}

			// 投球開始の判定
			bool isPitchingBegin = false;
			if(eventFireTime > 0){
				// Seconds elapsed in the state, e.g. a 2-second state at normalized time 0.75
				// gives 1.5.
				float currentScale = stateInfo.length * stateInfo.normalizedTime;
				if(eventFireTime <= currentScale){
					isPitchingBegin = true;
				}
			}else{
				Vector3 footPosition = foot.transform.position;
				if( heightThreshold < (footPosition.y - rootPosition.y) )
				{
					isPitchingBegin = true;
				}
				
				// Compared squared so no square root is needed; a width of 0.3 fires once the
				// horizontal distance squared exceeds 0.09.
				if( widthThreshold * widthThreshold < Vector3Utility.FlattenSqrMagnitude(footPosition, rootPosition) )
				{
					isPitchingBegin = true;
				}
			}
			if(isPitchingBegin){
				// 投球開始メッセージ送信
				if(BaseballMessageManager.Instance != null)
				{
					BaseballSceneAtBatData atBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
					BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.PitchBegin, atBatData));
					BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.PitchBegin, atBatData));				
				}
				dontSendMessage = true;
			}
		}
	}
}
