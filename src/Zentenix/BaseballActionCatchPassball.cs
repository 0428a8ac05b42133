/*
 * A catcher state for fielding a passed ball. It plays the catch motion and blends the gloved hand
 * toward where the ball was when the state began. When the motion ends, it sets the passball
 * throwing target to first base and switches to StandNoThrow. The GrabBall animation event reports
 * the batter result and takes hold of the ball. Leaving the state interrupts any pending hand
 * match.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// パスボールの捕球.
    /// </summary>
    public class BaseballActionCatchPassball : BaseballActionState
    {
        /// <summary>アニメションステートのハッシュ.</summary>
        private int nameHash;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BaseballActionCatchPassball()
        {
        }

        /// <summary>
        /// ステート開始時に呼ぶ関数.
        /// </summary>
        public override void OnEnter()
        {
            // 捕球のモーションを再生する。
            this.nameHash = ConstAnimatorStateName.FieldingCatch;
            // nameHash is kept so that OnUpdate can check whether this same catch motion has
            // finished.
            this.animator.CrossFade(this.nameHash, 0.1f);

            // グラブをはめている手を対象にする
            AvatarTarget avatarTarget = (this.Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right)
                ? AvatarTarget.LeftHand : AvatarTarget.RightHand;

            // The ball position is copied into a local once, so the hand aims at where the ball
            // was on entry, not where it goes afterwards. The target hand is the left hand for a
            // right thrower and the right hand for any other throwing type.
            Vector3 ballPos = this.BallBehavior.WorldPosition;

            // 0.8の時点で手をボールの位置に合わせる。
            this.SetMatchTarget(this.nameHash, () =>
            {
                // Position is weighted by Vector3Utility.plane and rotation by 0, so the hand's
                // rotation is not matched. The match runs from normalized time 0.0 to 0.8.
                this.animator.MatchTarget(
                    ballPos,
                    Quaternion.identity,
                    avatarTarget,
                    new MatchTargetWeightMask(Vector3Utility.plane, 0.0f),
                    0.0f, 0.8f);
            });
        }

        /// <summary>
        /// 毎フレーム呼ぶ関数.
        /// </summary>
        /// <param name="deltaTime">経過時間</param>
        public override void OnUpdate(float deltaTime)
        {
            // アニメが終わったら送球モーションへ
            if (!IsAnimating(this.nameHash, 1.0f))
            {
                // 指し示す場所を、捕球位置にしないと次のステートが効かない。
                this.Context.property.ThrowingTargetPositionPassball = GetPosition(ConstBaseballScene.Area.FirstBase);
                // The passball target is written before ChangeState so that it is already in place
                // when StandNoThrow begins.
                this.ChangeState(BaseballActionState.StandNoThrow);
            }
        }

        /// <summary>
        /// ステート終了時に呼ぶ関数.
        /// </summary>
        public override void OnLeave()
        {
            // Interrupts any hand match still pending, so it does not carry over into the next
            // state.
            InterruptMatchTarget(false);
        }

        /// <summary>
        /// イベントメッセージを受け取る
        /// </summary>
        /// <param name="message">送られてきたイベントメッセージ</param>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            // Only GrabBall is handled here; every other message type is ignored.
            switch (message.message)
            {
                case BaseballEventMessage.MessageType.GrabBall:
                    // パスボールの捕球
                    this.SignalBatterResult(true, 0.0f);

                    // ボールを掴む判定をここでする。
                    this.GrabBall(false);
                    break;
            }
        }
    }
}
