/*
 * Plays the fly-catch clip, and on its GrabBall event takes the ball and reports the batter
 * result. It then sends a FlyOut umpire call for the throw's target base and notifies every player
 * of the caught fly. If the current throwing data names a valid target base, the next OnUpdate
 * switches to Throw. Otherwise the state stays as it is.
 */
namespace Zentenix
{
    /// <summary>
    ///  飛球処理.
    /// </summary>
    public class BaseballActionCatchFly : BaseballActionState
    {
        private bool isLastPlay;

        public override void OnEnter()
        {
            animator.CrossFade(ConstAnimatorStateName.FieldingCatchFlyB, 0.2f);
            // Starts true, so OnUpdate leaves this state only after a GrabBall event finds a
            // follow-up throw.
            isLastPlay = true;
        }
        
        public override void OnUpdate(float deltaTime)
        {
            // 捕球後に送球があれば、投球に遷移
            if (!isLastPlay)
            {
                ChangeState(BaseballActionState.Throw);
            }
        }

        public override void OnLeave()
        {

        }

        /// <summary>
        /// <para>イベントメッセージの受け取り.</para>
        /// </summary>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            // ボールをグローブ内に獲得
            if (message.message == BaseballEventMessage.MessageType.GrabBall)
            {
                GrabBall(true);

                var info = Context.property.ActionList.CurrentThrowingData;
                // これから投球動作があれば終了フラグをオフ
                if (info != null && info.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid)
                {
                    isLastPlay = false;
                }

                // Receives false when a throw follows the catch, and true when the catch ends the
                // play.
                SignalBatterResult(isLastPlay);

                // フライアウトを通知
                BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer,
                                        new BaseballNotifyCallUmpireEventMessage(info.m_targetBaseId.ToBaseId(),
                                                                                 ConstBaseballCommon.RunnerResultType.FlyOut));

                // 飛球を捕球したことを全プレイヤーに通知
                SignalCatchingFlyToAllPlayers();
            }
        }
    }
}
