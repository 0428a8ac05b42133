/*
 * Drives a fielder's reaction while the batted ball is a home run, working from the stored
 * batted-ball data because no fielding data exists for that area. OnEnter turns the fielder toward
 * the ball's recorded position, takes the fielder named in the at-bat result as the main fielder,
 * and picks a starting animation and internal state from the fielder's area and the catch
 * distance. OnUpdate then moves the main fielder into wall-stop, give-up or watch poses, using the
 * ball's z position and a forward capsule cast against the terrain layer. Other outfielders give
 * up once the ball passes a fixed z. OnLeave clears the FielderStop flag.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
    /// フィールディング状態。
    /// </summary>
    public class BaseballActionFieldingHomeRun : BaseballActionState
    {
        /// <summary>
        /// Only this position runs the ball and wall checks in OnUpdate. OnEnter sets it only when
        /// the at-bat result names a position; otherwise it keeps whatever it held before.
        /// </summary>
        private ConstBaseballCommon.PosId mainFielder;

        /// <summary>
        /// Runninng and Jog mean the fielder is still moving, Wait means stopped at the wall,
        /// GiveUp means the jog-stop is playing, and Idle means no further transitions are pending.
        /// </summary>
        private stateType state;

        /// <summary>
        /// Fixed z limit for outfielders other than the main one: once the ball's z is at or below
        /// -80 they give up.
        /// </summary>
        private readonly float stopBallPositionZ = -80.0f;
        /// <summary>
        /// Reach of the forward capsule cast. A terrain collider within 4.5 units ahead counts as
        /// reaching the wall.
        /// </summary>
        private readonly float stopDistance = 4.5f;

        private enum stateType
        {
            Idle,
            Runninng,
            Jog,
            Wait,
            GiveUp,
        }

        //==========================================================================================
        // パブリック関数
        //==========================================================================================
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public BaseballActionFieldingHomeRun()
        {

        }

        /// <summary>
        /// 入った時の処理。
        /// </summary>
        public override void OnEnter()
        {
            // ホームランエリアのためフィーリングデータが取れない。
            // 直接フィールディングデータを見て行う。
            var info = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBall;
            int hangTimeInt = info.GetInteger(ConstBattedBallCommon.IntegerParam.HangTime);

            // バットが飛んで行った場所に顔を向ける。
            var position = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
            // Setting the target's height to the fielder's own height makes LookAt turn only
            // around the vertical axis, so the body stays upright.
            position.y = this.Context.transform.position.y;
            Context.transform.LookAt(position);

            var atbatResult = this.CurrentAtBatData.BattedResultInfo;
            // If the result names no position, mainFielder keeps its earlier value.
            if (atbatResult.BattedBallPosId != ConstBaseballCommon.PosId.None)
            {
                mainFielder = atbatResult.BattedBallPosId;
            }

            // The animation choice depends on the area of this fielder's own position, not on
            // where the ball went.
            var poseType = BaseballSceneQuery.GetPositionAreaType(Context.behavior.role.ToPosId());

            switch (poseType)
            {
                case ConstBaseballCommon.PositionAreaType.Infield:
                    // Infielders stop at once. OnUpdate swaps to the wait pose once this clip has
                    // finished.
                    animator.CrossFade(ConstAnimatorStateName.FieldingJogStop, 0.0f);
                    state = stateType.GiveUp;
                    break;
                case ConstBaseballCommon.PositionAreaType.Outfield:
                    // ボール捕球位置までの距離。
                    float distance = atbatResult.GetBattedBallCatchDistance();
                    // The catch distance sorts outfielders three ways: below shortDistance they
                    // chase, above longDistance they give up, and between the two they jog.
                    if (distance < BaseballPlaybackEngine.Instance.fieldingParameter.homerunData.shortDistance)
                    {
                        // Only the main fielder gets the chase animation from
                        // GetMoveAnimationNameHash. Other close fielders jog but still enter
                        // Runninng, so the Runninng wall check applies to them only if they are
                        // the main fielder.
                        if (Context.behavior.role.ToPosId() == mainFielder)
                        {
                            int nName = GetMoveAnimationNameHash();
                            animator.CrossFade(nName, 0.0f);
                        }
                        else
                        {
                            animator.CrossFade(ConstAnimatorStateName.FieldingJogLoop, 0.0f);
                        }
                        state = stateType.Runninng;
                    }
                    else if (distance > BaseballPlaybackEngine.Instance.fieldingParameter.homerunData.longDistance)
                    {
                        animator.CrossFade(ConstAnimatorStateName.FieldingJogStop, 0.0f);
                        state = stateType.GiveUp;
                    }
                    else
                    {
                        animator.CrossFade(ConstAnimatorStateName.FieldingJogLoop, 0.0f);
                        state = stateType.Jog;
                    }

                    // Cleared for every outfield case, so the animator starts the state in a
                    // moving pose.
                    animator.SetBool(ConstAnimatorParameter.FielderStop, false);
                    break;

                default:
                    // Fielders in any other area only play the stand animation, and state is not
                    // assigned here.
                    animator.CrossFade(ConstAnimatorStateName.FieldingStandHomerun, 0.0f);
                    break;
            }
        }

        /// <summary>
        /// 更新時の処理。
        /// </summary>
        /// <param name="deltaTime">1フレームの経過時間。</param>
        public override void OnUpdate(float deltaTime)
        {
            // 処理対象のフィールダーのみ判定を行う。
            if (Context.behavior.role.ToPosId() == mainFielder)
            {
                var playerPos = Context.behavior.transform.position;

                // This is true once the ball's z is at or below the fielder's own z, that is, once
                // the ball is level with or behind them along z.
                if (CheckToGiveUp(playerPos.z))
                {
                    switch (state)
                    {
                        // A fielder still moving switches to the jog loop with FielderStop set,
                        // through GiveUpToRunning.
                        case stateType.Runninng:
                        case stateType.Jog:
                            GiveUpToRunning();
                            state = stateType.GiveUp;

                            break;
                        // A fielder already stopped at the wall turns to watch the home run and
                        // finishes in Idle, which leaves no further switch in this method.
                        case stateType.Wait:
                            animator.CrossFade(ConstAnimatorStateName.FieldingLookHomerun, 0.0f);
                            state = stateType.Idle;

                            break;
                    }

                }
                else
                {
                    // Bit mask for the layer named "Terrain Collider", so the cast below hits only
                    // colliders on that layer.
                    int layerMask = 1 << LayerMask.NameToLayer("Terrain Collider");
                    var startPos = Context.transform.position;
                    // Lifting the start point by 1 unit keeps the cast clear of the ground it
                    // stands on.
                    startPos.y += 1;

                    switch (state)
                    {
                        case stateType.Runninng:
                            // With equal end points the capsule acts as a sphere of radius 0.5
                            // swept stopDistance forward. A hit plays the wall stop, sets
                            // FielderStop and waits in Wait until the ball passes.
                            if (Physics.CapsuleCast(startPos, startPos, 0.5f, Context.transform.forward, stopDistance, layerMask))
                            {
                                animator.CrossFade(ConstAnimatorStateName.FieldingStopWall, 0.0f);
                                animator.SetBool(ConstAnimatorParameter.FielderStop, true);
                                state = stateType.Wait;
                            }
                            break;
                        case stateType.Jog:
                            // A jogging fielder that reaches the wall gives up instead of playing
                            // the wall stop.
                            if (Physics.CapsuleCast(startPos, startPos, 0.5f, Context.transform.forward, stopDistance, layerMask))
                            {
                                GiveUpToRunning();
                            }

                            break;
                    }
                }
            }
            else
            {
                // Fielders that are not the main fielder take no wall check. Only outfielders
                // react, and only to the fixed z limit.
                var poseType = BaseballSceneQuery.GetPositionAreaType(Context.behavior.role.ToPosId());

                if (poseType == ConstBaseballCommon.PositionAreaType.Outfield)
                {
                    if (CheckToGiveUp(stopBallPositionZ))
                    {
                        // This has an effect only while they are still in Runninng or Jog.
                        GiveUpToRunning();
                    }
                }
            }

            // ボールのチェック
            if (state == stateType.GiveUp && IsAnimationFinish(ConstAnimatorStateName.FieldingJogStop))
            {
                // The 0.1 s blend into the base wait pose and the switch to Idle make this happen
                // once per give-up.
                animator.CrossFade(ConstAnimatorStateName.FieldingOnWaitBase, 0.1f);
                state = stateType.Idle;
            }
        }

        /// <summary>
        /// 終了時の処理。
        /// </summary>
        public override void OnLeave()
        {
            // Clears the flag so the next state does not start with the fielder stopped.
            animator.SetBool(ConstAnimatorParameter.FielderStop, false);
        }

        /// <summary>
        /// Acts only from Runninng or Jog, so calling it every frame after giving up changes
        /// nothing further.
        /// </summary>
        private void GiveUpToRunning()
        {
            if (state == stateType.Runninng || state == stateType.Jog)
            {
                animator.CrossFade(ConstAnimatorStateName.FieldingJogLoop, 0.0f);
                animator.SetBool(ConstAnimatorParameter.FielderStop, true);
                state = stateType.GiveUp;
            }
        }

        /// <summary>
        /// Returns false when no ball target exists, so without a ball no fielder gives up through
        /// this check.
        /// </summary>
        private bool CheckToGiveUp(float distanceZ)
        {
            // 諦める確認
            var ball = BaseballBehaviorBall.Behavior.Target;
            if (ball != null)
            {
                if (ball.transform.position.z <= distanceZ)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
