/*
 * Attached to the windup animator state, this behaviour fires the pitcher's takeback and release
 * events at times taken from the BaseballBehaviorPitcher on the animated object. OnStateEnter
 * computes both fire times and clears the done flags, and OnStateUpdate compares elapsed state
 * time against them, sending each message once. During warmup the takeback message is skipped and
 * a warmup release is sent instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// The isTakeback and isRelease flags mean "already handled", so true suppresses sending.
    /// </summary>
    public class BaseballAnimatorStateWindup : StateMachineBehaviour
    {
        bool isTakeback;
        bool isRelease;
        float takebackMessageFireTime; // メッセージの発火する時間
        float releaseMessageFireTime;
        bool dontSendMessage;
        int layreMask;

        private float borderHight { get; set; }
        private float rayDistance { get; set; }

        private List<LegState> legList;
        private enum PitcState {
            stand,  // スタート(立つ) 
            legup,  // 足が上
            legdown,// 立つ(足が下)
        }

        private class LegState {
            public GameObject toe;
            public PitcState state;

            public LegState(GameObject t, PitcState s) {
                this.toe = t;
                this.state = s;
            }
        }

        private BaseballActionMonoBehavior actionBehavior;
        
        /// <summary>
        /// 「ステート」に入った時に呼ばれる
        /// </summary>
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // ピッチャーの設定からメッセージの発火するタイミングを参照
            this.isTakeback = true;
            // Both flags start as handled, so without a pitcher component OnStateUpdate returns at
            // once and no message fires.
            this.isRelease = true;

            BaseballBehaviorPitcher behavior = animator.gameObject.GetComponent<BaseballBehaviorPitcher>();
            if (behavior != null)
            {
                releaseMessageFireTime = behavior.WindupReleaseTime;
                // Takeback fires TakebackTime before release and is clamped into [0, release]; for
                // example, release 1.2 with takeback 0.5 gives 0.7, and takeback 2.0 gives 0.
                takebackMessageFireTime = Mathf.Clamp(releaseMessageFireTime - behavior.TakebackTime, 0f, releaseMessageFireTime);
                this.isTakeback = false;
                this.isRelease = false;
            }

            // ウォームアップ時はテイクバックのメッセージを送らず、ウォームアップ用のリリースを送る
            this.dontSendMessage = behavior != null && behavior.IsWarmup;
        }

        /// <summary>
        /// 「ステートの中」にいる時に呼ばれる
        /// </summary>
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (isTakeback && isRelease)
            {
                return;
            }

            // Elapsed seconds in the state; normalizedTime can exceed 1 when the state loops, so
            // this value keeps growing.
            float time = stateInfo.length * stateInfo.normalizedTime;

            // In warmup the takeback is still marked as done without sending anything, so it isn't
            // rechecked every frame.
            if (!isTakeback && takebackMessageFireTime <= time)
            {
                if (!dontSendMessage && BaseballMessageManager.Instance != null)
                {
                    BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Player,
                        new BaseballEventMessage(BaseballEventMessage.MessageType.Takeback));

                    BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer,
                        new BaseballEventMessage(BaseballEventMessage.MessageType.Takeback));
                }

                isTakeback = true;
            }

            // Release is checked independently of takeback, so both can fire in the same frame if
            // time jumps past both points.
            if (!isRelease && releaseMessageFireTime <= time)
            {
                if (BaseballMessageManager.Instance != null)
                {
                    // A warmup pitch sends ReleaseWarmupBall only to the Player layer, in place of
                    // ReleaseBall.
                    if (dontSendMessage)
                    {
                        BaseballSceneAtBatData atBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
                        BaseballMessageManager.Instance.SendEventMessage(
                            BaseballMessageManager.Layer.Player,
                            new BaseballEventMessage(BaseballEventMessage.MessageType.ReleaseWarmupBall, atBatData));
                    }
                    else
                    {
                        BaseballSceneAtBatData atBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
                        BaseballMessageManager.Instance.SendEventMessage(
                            BaseballMessageManager.Layer.Player,
                            new BaseballEventMessage(BaseballEventMessage.MessageType.ReleaseBall, atBatData));
                    }
                }

                // Latched even when the message manager is missing, so release is attempted only
                // once per state entry.
                isRelease = true;
            }
        }
    }
}
