/*
 * Runs the fly-catch clip from fieldingSetting with the glove matched to the ball. On the catch
 * message it decides what follows: a relay run, a stop or idle clip and BeLazy, or a throw. The
 * catch handler sets lastPlay, needsAction and isTagup. OnUpdate reads them once the clip ends or,
 * with runners on, once the tag-up wait passes. The handler also reports the batter result and a
 * fly out to the other players.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// 飛球の捕球時の移動（モーションの移動を使用、捕球後送球 or 送球までを遷移管理）
    /// </summary>
    public class BaseballActionFieldingFlyCatchMove : BaseballActionState
    {
        /// <summary>
        /// Longest wait in seconds after a catch with runners on before the next state is forced,
        /// even if the clip is still playing.
        /// </summary>
        private const float tagupWaitMax = 0.4f;
        private int nameHash = 0;
        private bool lastPlay;
        private bool needsAction;
        private bool isTagup;
        private float tagupWaitSeconds;

        public BaseballActionFieldingFlyCatchMove()
        {
        }

        public override void OnEnter()
        {
            nameHash = Context.property.fieldingSetting.stateNameHash;
            animator.CrossFade(nameHash, Context.property.fieldingSetting.duration, 0, Context.property.fieldingSetting.normalizedTime);

            // Defaults before any catch: if the clip ends without a catch message, OnUpdate takes
            // the relay branch.
            lastPlay = true;
            needsAction = true;
            isTagup = false;
            tagupWaitSeconds = 0;

            MatchGloveTarget(nameHash, Context.property.fieldingSetting.normalizedTime, Context.property.fieldingSetting.targetNormalizedTime);
        }

        public override void OnUpdate(float deltaTime)
        {
            // The clip counts as finished once IsAnimating at 1.0 reports false.
            bool finishAnimation = !IsAnimating(nameHash, 1.0f);

            // The tag-up timer only runs after a catch with runners on; e.g. at 60 fps about 24
            // frames pass before 0.4 s is reached.
            if (isTagup)
            {
                tagupWaitSeconds += deltaTime;
                if (tagupWaitSeconds >= tagupWaitMax)
                {
                    finishAnimation = true;
                }
            }

            if (finishAnimation)
            {
                // 仕切り直し
                if (lastPlay)
                {
                    // 中継に行く必要があるプレイ
                    if (needsAction)
                    {
                        ChangeState(FieldingFlyRelayIn);
                    }
                    // アクションに行かないプレイ
                    else
                    {
                        // Liners and bunts end in the throw-stop clip and other plays in the
                        // base-wait clip, the same choice FieldingCatchEnd makes.
                        if (CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Liner)
                        {
                            animator.CrossFade(ConstAnimatorStateName.FieldingThrowStop, 0.20f);
                        }
                        else if (CurrentAtBatData.BattedResultInfo.BattedSwingType == ConstBaseballScene.SwingType.Bunt)
                        {
                            animator.CrossFade(ConstAnimatorStateName.FieldingThrowStop, 0.20f);
                        }
                        else
                        {
                            animator.CrossFade(ConstAnimatorStateName.FieldingOnWaitBase, 0.20f);
                        }
                        ChangeState(BeLazy);
                    }
                }
                // 送球するモーションが直後に待っている
                else
                {
                    ChangeState(Throw);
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
                // 受け取り者として処理
                if (message as BaseballCatchThrowingBallEventMessage is var args && args != null && args.receiver == Context.behavior.role)
                {
                    GrabBall(true);
                    ResetLookAt(true);

                    // lastPlay follows NeedsThrow, so a needed throw sends the clip end to Throw.
                    if (Context.property.ActionList.NeedsThrow)
                    {
                        lastPlay = false;
                    }
                    else
                    {
                        lastPlay = true;
                    }

                    // 走者に対する通知
                    SignalBatterResult(lastPlay, 0.4f);

                    // ランナーへの判定通知
                    BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballNotifyCallUmpireEventMessage(CurrentAtBatData.BattedResultInfo.BattedBallPosId, ConstBaseballCommon.RunnerResultType.FlyOut));

                    // The checks below can only clear needsAction; any one of a fine play, a
                    // banned relay, runners on base or an inning change stops the relay.
                    needsAction = true; // 普通のフライを捕球したら中継に行くはず。

                    if (CurrentAtBatData.isFinePlay())
                    {
                        needsAction = false; //ファインプレイは他のアクションに遷移しない。
                    }

                    if (Context.property.fieldingSetting.banRelay)
                    {
                        needsAction = false;
                    }

                    // Runners on base also start the tag-up timer, so OnUpdate moves on after 0.4
                    // s at the latest.
                    if (CurrentAtBatData.HasRunner)
                    {
                        needsAction = false;
                        isTagup = true;
                        tagupWaitSeconds = 0;
                        
                        //この処理は野手のモーションに関するものなので、走者のモーションステートで走者全体のタッチアップ通知を待つと、
                        //通知が無い走者がきたら待ちっぱなしになるので、猶予を作り強制遷移を通す
                    }
                    if (CurrentAtBatData.IsInningChange)
                    {
                        needsAction = false; //最後のアウトのカットオフマンへの送球は不要。
                    }

                    SignalCatchingFlyToAllPlayers();
                }
            }
        }
    }
}
