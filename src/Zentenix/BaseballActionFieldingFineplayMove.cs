/*
 * Replays a prepared fine-play move, then hands the fielder on to the next state. OnEnter places
 * the fielder at the configured start pose and cross-fades to the configured animation. A
 * CatchThrowingBall message addressed to this role grabs the ball, signals the batter result and
 * settles lastPlay and needsAction. Once IsAnimating(nameHash, 0.9f) returns false, OnUpdate picks
 * the next state from those two flags, so the message must arrive before then to affect the
 * choice.
 */
using Zentenix;

namespace Zentenix
{
    /// <summary>
    /// フィールダー アクションファインプレー移動状態.
    /// </summary>
    public class BaseballActionFieldingFineplayMove : BaseballActionState
    {
        //----- field -----
        private int nameHash;
        /// <summary>
        /// Both lastPlay and needsAction are set true on entry, so without a catch message the
        /// fielder goes to FieldingFlyRelayIn.
        /// </summary>
        private bool lastPlay;
        private bool finePlay;
        private bool needsAction;
        // -----------------
        // コンストラクタ.
        // -----------------
        public BaseballActionFieldingFineplayMove()
        {

        }

        public override void OnEnter()
        {
            this.Context.transform.position = Context.property.fieldingSetting.startPosition;
            this.Context.transform.rotation = Context.property.fieldingSetting.startRotation;

            nameHash = Context.property.fieldingSetting.stateNameHash;

            lastPlay = true;

            needsAction = true;

            // Blends on layer 0 using the configured duration and starting normalized time.
            animator.CrossFade(nameHash, Context.property.fieldingSetting.duration,
                0, Context.property.fieldingSetting.normalizedTime);
        }

        public override void OnUpdate(float deltaTime)
        {
            if (!IsAnimating(nameHash, 0.9f))
            {
                // With lastPlay false the fielder throws. Otherwise a relay run follows when
                // needsAction is set or the ball is in the foul zone, and BeLazy follows in any
                // other case.
                if (lastPlay)
                {
                    if (this.needsAction)
                    {
                        ChangeState(BaseballActionState.FieldingFlyRelayIn);
                    }
                    else if (CurrentAtBatData.BattedResultInfo.IsFoulZone)
                    {
                        ChangeState(BaseballActionState.FieldingFlyRelayIn);
                    }
                    else
                    {
                        ChangeState(BaseballActionState.BeLazy);
                    }
                }
                else
                {
                    ChangeState(BaseballActionState.Throw);
                }
            }
        }

        public override void OnLeave()
        {

        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.CatchThrowingBall)
            {
                BaseballCatchThrowingBallEventMessage cast = message as BaseballCatchThrowingBallEventMessage;

                if(cast != null)
                if (cast.receiver == this.Context.behavior.role)
                {
                    GrabBall(true);

                    // lastPlay is the inverse of NeedsThrow and is also passed to
                    // SignalBatterResult.
                    if (Context.property.ActionList.NeedsThrow)
                    {
                        lastPlay = false;
                    }
                    else
                    {
                        lastPlay = true;
                    }

                    // ライナーで捕球した場合は前進しない
                    if (CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Liner)
                    {
                        // A liner catch signals with 1 and clears needsAction; other catches
                        // signal with 0.4 and set it, before the checks below can clear it.
                        SignalBatterResult(lastPlay, 1f);
                        needsAction = false;
                    }
                    else
                    {
                        SignalBatterResult(lastPlay, 0.4f);
                        needsAction = true;
                    }

                    // A fine play, a relay ban, any runner or an inning change each cancels the
                    // follow-up action.
                    if (this.CurrentAtBatData.isFinePlay())
                    {
                        needsAction = false;
                    }

                    if (this.Context.property.fieldingSetting.banRelay)
                    {
                        needsAction = false;
                    }

                    if (this.CurrentAtBatData.HasRunner)
                    {
                        needsAction = false;
                    }

                    if (CurrentAtBatData.IsInningChange)
                    {
                        needsAction = false;
                    }

                    // Every player is told of the fly catch after the flags are settled.
                    SignalCatchingFlyToAllPlayers();
                }
            }
        }
    }
}
