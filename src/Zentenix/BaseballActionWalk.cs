/*
 * Dashes toward a ground ball or bunt, turning each frame to face the ball at the fielder's
 * height. Once this fielder is the receiver and the ball comes within a catch margin, the state
 * changes to Catch. The margin grows with the speed of the physically simulated ball.
 */
namespace Zentenix
{
    /// <summary>
    /// <para>◆低速で歩き.</para>
    /// </summary>
    public class BaseballActionWalk : BaseballActionState
    {
        private BaseballFieldingParameter.GoroFieldingData fieldingData;

        public override void OnEnter()
        {
            // ダッシュアニメーションに移行
            animator.CrossFade(ConstAnimatorStateName.FieldingDash, 0.0f);

            // Bunts use buntFildingData and other balls use goroFieldingData. Both are
            // GoroFieldingData, so OnUpdate reads either the same way.
            if (BaseballSceneQuery.IsBunt(CurrentAtBatData))
            {
                // バント。
                fieldingData = BaseballPlaybackEngine.Instance.fieldingParameter.buntFildingData;
            }
            else
            {
                fieldingData = BaseballPlaybackEngine.Instance.fieldingParameter.goroFieldingData;
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            var ball = BallBehavior;
            // Fielders other than the ball's receiver keep dashing and do nothing more.
            if (ball.Receiver != Context.behavior.role) return;

            BaseballAbstractBall ballObject = ball.GetBallObject(BaseballBehaviorBall.SimulateType.Physicalbased);

            float fVelocity = ballObject.GetVelocity().magnitude;

            // Example: magnitudes 1 to 3 and velocities 5 to 25, with a ball at 15, give t = 0.5
            // and a margin of 2. Speeds outside the range are clamped to the end values.
            float dMargin = UnityEngine.Mathf.Lerp(fieldingData.magnitudeMin, fieldingData.magnitudeMax,
                UnityEngine.Mathf.Clamp((fVelocity - fieldingData.velocityMin) / (fieldingData.velocityMax - fieldingData.velocityMin), 0f, 1f));

            UnityEngine.Vector3 flatBallPos = ball.WorldPosition;
            flatBallPos.y = Context.transform.position.y;
            Context.transform.LookAt(flatBallPos);

            float diff = (ball.WorldPosition - Context.transform.position).sqrMagnitude;
            if (diff < (dMargin * dMargin))
            {
                ChangeState(BaseballActionState.Catch);
            }
        }

        public override void OnLeave()
        {
        }
    }
}
