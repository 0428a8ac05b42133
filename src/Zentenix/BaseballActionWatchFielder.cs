/*
 * Keeps a non-involved fielder watching the batted ball. Infielders play the wait clip and others
 * play the jog loop, all facing the ball's position. When a ThrowingBegin message arrives while
 * the jog loop is playing, the jog stop clip starts.
 */
namespace Zentenix
{
    /// <summary>
    /// <para>◆打球を見守る動作.</para>
    /// </summary>
    public class BaseballActionWatchFielder : BaseballActionState
    {
        public override void OnEnter()
        {
            // プレイヤーを打球の方向に向けさせる
            UnityEngine.Vector3 targetPos = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;

            // 待機アニメーションに移行
            if (BaseballSceneQuery.GetPositionAreaType(Context.behavior.role.ToPosId()) == ConstBaseballCommon.PositionAreaType.Infield)
            {
                animator.CrossFade(ConstAnimatorStateName.FieldingWait, 0);
            }
            else
            {
                animator.CrossFade(ConstAnimatorStateName.FieldingJogLoop, 0);
            }

            Context.behavior.transform.LookAt(targetPos);
        }

        public override void OnUpdate(float deltaTime)
        {
            // no operation
        }

        public override void OnLeave()
        {
        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            switch (message.message)
            {
                case BaseballEventMessage.MessageType.ThrowingBegin:
                    {
                        // もし、走りモーションしていたら停止アニメーションに入る
                        if (IsAnimating(ConstAnimatorStateName.FieldingJogLoop, 1f))
                        {
                            animator.CrossFade(ConstAnimatorStateName.FieldingJogStop, 0);
                        }
                    }
                    break;

                default:
                    break;
            }
        }
    }
}
