/*
 * Watches a batted ball as it approaches and plays a catch animation when the ball comes within
 * reach along the fielder's line from home. OnEnter arms the check, and OnUpdate runs
 * TryCatchBattedBall every frame while isTryCatch holds. The flag drops once a catch animation is
 * chosen or a throw begins. From then on, OnUpdate returns the fielder to the base wait pose once
 * IsAnimating reports the stored animation no longer running.
 */
using UnityEngine;
using Zentenix;

namespace Zentenix
{

    /// <summary>
    /// フィールダー アクション状態_ダッシュキャッチ.
    /// </summary>
    public partial class BaseballActionFieldingActionTryCatch : BaseballActionState
    {
        private int nameHash;
        private Vector3 targetPosition;
        private Vector3 ballPosition;
        /// <summary>
        /// True while the catch check runs; it is cleared when an animation is chosen or a
        /// ThrowingBegin message arrives.
        /// </summary>
        private bool isTryCatch;

        public override void OnEnter()
        {
            ballPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;

            isTryCatch = true;
        }

        public override void OnUpdate(float deltaTime)
        {
            if (isTryCatch)
            {
                TryCatchBattedBall();
            }
            // 全て着地処理に依存させると、クリアのタイミングで状態が変わる場合がある
            else if (!IsAnimating(nameHash,1.0f))
            {
                nameHash = ConstAnimatorStateName.FieldingOnWaitBase;
                animator.CrossFade(nameHash, 0.1f);
            }

        }

        public override void OnLeave()
        {
            animator.SetInteger(ConstAnimatorParameter.FielderFollowGrounder, -1);

            ResetLookAt(true);
        }

        /// <summary>
        /// ボールの方へダッシュ
        /// </summary>
        private void TryCatchBattedBall()
        {
            // ホームベースの位置
            var homeBasePosition = GetCurrentBasePosition(ConstBaseballCommon.BaseId.Home);

            // 打球の位置
            var battedPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;

            // 守備の現在位置
            var currentPosition = this.Context.transform.position;

            // ボールの位置を更新
            if (this.BallBehavior.Target != null)
            {
                // Follows the live ball when one exists; otherwise the position captured in
                // OnEnter is kept.
                this.ballPosition = this.BallBehavior.Target.gameObject.transform.position;
            }

            // 打球の方向ベクトル
            var batDir = Vector3Utility.FlattenDirection(homeBasePosition, battedPosition);

            // 打球の距離
            var batDist = Vector3Utility.FlattenMagnitude(homeBasePosition, battedPosition);

            // 追跡ボールの方向ベクトル
            var trackDir = Vector3Utility.FlattenDirection(homeBasePosition, ballPosition);

            // 追跡ボールの距離
            var trackDist = Vector3Utility.FlattenMagnitude(homeBasePosition, ballPosition);

            // 守備の方向ベクトル
            var defDir = Vector3Utility.FlattenDirection(homeBasePosition, currentPosition);

            // 守備の距離
            var defDist = Vector3Utility.FlattenMagnitude(homeBasePosition, currentPosition);

            // ----- ボールと自分との位置関係から状態遷移する -----

            // 自分からボールへの方向ベクトル
            var distToDef = Vector3Utility.FlattenDirection(currentPosition, ballPosition);

            // 自分からボールまでの距離
            var distToBall = Vector3Utility.FlattenMagnitude(currentPosition, ballPosition);

            // ---------------------------------------------------

            // ボールへ平行な守備からの進行方向に弾を置いて、そこに対して自分の位置からの方向を向く

            var calclatedPosition = homeBasePosition + defDist * batDir;

            // calclatedPosition is the point on the batted-ball line from home at the fielder's
            // own distance. The direction from it to the fielder shows which side the fielder
            // stands on and drives the animation choice.
            var calclatedDefDirection = Vector3Utility.FlattenDirection(calclatedPosition, currentPosition);

            var calcedDefDist = Vector3Utility.FlattenMagnitude(calclatedPosition, currentPosition);

            // ボールの方が先にあるか
            float deltaDist = defDist - trackDist;

            // プレイヤーの位置よりも進行方向の方が先で、ボールが進行方向の先にある場合のみ
            bool isExistInPlanDirection = deltaDist >= 0
                && deltaDist < BaseballPlaybackEngine.Instance.fieldingParameter.infieldFieldingData.tryCatchDistance;

            // Fires when the tracked ball is between 0 and tryCatchDistance closer to home than
            // the fielder. Example: fielder 30 units from home, ball at 27, tryCatchDistance 5
            // gives deltaDist 3, which triggers; a ball at 32 gives -2 and the check repeats next
            // frame.
            if (isExistInPlanDirection)
            {
                var animationId = GetTryCatchAnimationHash(calclatedDefDirection);
                // A null result keeps isTryCatch set, so the check runs again on the next frame.
                if (animationId != null)
                {
                    nameHash = animationId.Value;

                    animator.CrossFade(nameHash, 0.1f);

                    this.isTryCatch = false;

                }
            }
        }

        /// <summary>
        /// ボールの位置(高/低)に基づいて、捕球アニメーションを選ぶ
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        private int? GetTryCatchAnimationHash(Vector3 direction)
        {
            // Below tryCatchGrounderHeight the grounder helper makes the choice; at or above it
            // the result is always FieldingJogStart180 and never null.
            int? animatonId = null;

            // ゴロと判定
            if (ballPosition.y < BaseballPlaybackEngine.Instance.fieldingParameter.infieldFieldingData.tryCatchGrounderHeight)
            {
                animatonId = GetTryCatchAnimationHashGrounder(direction);
            }
            else
            {
                animatonId = ConstAnimatorStateName.FieldingJogStart180;
            }


            return animatonId;
        }



        /// <summary>
        /// 受信したイベントメッセージ処理.
        /// </summary>
        /// <param name="message">Message.</param>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {

            switch (message.message)
            {

                case BaseballEventMessage.MessageType.ThrowingBegin:

                    // targetPosition takes the base of the most recent throw entry, and the check
                    // stops whether or not the list has entries.
                    if (CurrentAtBatData.fielderThrowingInfoList.Count > 0)
                    {
                        var data = CurrentAtBatData.fielderThrowingInfoList[CurrentAtBatData.fielderThrowingInfoList.Count - 1];

                        targetPosition =
                            GetCurrentBasePosition(data.m_targetBaseId.ToBaseId());
                    }

                    isTryCatch = false;

                    break;

                default:
                    break;
            }

        }

        
    }

}
