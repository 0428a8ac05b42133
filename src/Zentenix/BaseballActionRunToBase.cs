/*
 * Carries a runner from the current base toward the next. OnEnter drops the bat and uses
 * GetStopState to decide which state follows arrival. SettingToState then sets the target point
 * and switch distance, the run loop starts at the runner's speed, and flags for a steal wait and a
 * tag-up time limit are set. Each frame, OnUpdate steers toward the target and switches on
 * distance, on a heading reversal, or on the time limit, but a steal wait holds the switch until
 * ThrowingBegin moves the runner. Error, move-up and home run messages can redirect the run.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
    /// 塁へ向かうステート。
    /// </summary>
    public class BaseballActionRunToBase : BaseballActionState
    {
        /// <summary>
        /// The point that arrival distance is measured against. SettingToState and the error
        /// handler replace it, mostly with y set to 0.
        /// </summary>
        Vector3    targetPos;
        /// <summary>
        /// The last frame's normalized heading. It is zero on entry, so the first reversal test
        /// gets a dot product of 0 and cannot trigger.
        /// </summary>
        Vector3    prevDirection;
        /// <summary>
        /// The flat distance from targetPos at which OnUpdate switches to nextStateName. It is set
        /// per next state in SettingToState.
        /// </summary>
        float      stateChangeDistance;

        /// <summary>
        /// The state entered on arrival. In the first-base branch of GetStopState, one case assigns
        /// nothing, so the value from the previous entry, or the initial StopOnBase, is kept.
        /// </summary>
        string nextStateName = BaseballActionState.StopOnBase;
        /// <summary>
        /// While true, arrival never changes state. The ThrowingBegin handler clears it after
        /// repositioning the runner.
        /// </summary>
        bool bStealWait;

        /// <summary>
        /// This flag enables the play-time limit, and fToStopSeconds is the time in
        /// Context.m_fPlayTime after which arrival is forced.
        /// </summary>
        bool bCheckPlayTime;
        float fToStopSeconds;
        
        //==========================================================================================
        // パブリック関数
        //==========================================================================================
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public BaseballActionRunToBase()
        {
        }

        /// <summary>
        ///  入った時の処理。
        /// </summary>
        public override void OnEnter()
        {
            // Reset on entry. Only the tag-up case below turns it on.
            bCheckPlayTime = false;

            var atBatData = CurrentAtBatData;

            // 現在塁ID
            var currentBaseId = Context.property.currentBaseId;

            if( currentBaseId == Zentenix.ConstBaseballCommon.BaseId.HomeBase )
            {
                // Run-begin is sent only for runners leaving home base.
                SendRunBegin( currentBaseId );
            }

            // 目標塁ID
            var targetBaseId = Context.property.runnerActionInfo.TargetBaseId;

            // 塁へ向かう目標地点
            targetPos = GetNextBasePosition(currentBaseId);

            // 進む方向ベクトル
            prevDirection = Vector3.zero;

            // バットを捨てる。
            Context.equipment.TossBat(Vector3.zero);

            // 次のステートを探す
            GetStopState(atBatData, currentBaseId, targetBaseId);

            // 遷移に必要なデータを探す。
            SettingToState( currentBaseId, targetBaseId );

            // Faces whatever target SettingToState chose, which may differ from the next base.
            Context.transform.LookAt(targetPos);
            SetWeightParameter(1.0f, 0.0f, 0.5f, 0.0f, 0.5f);
            // The blend time is fixed at 0.1 s, not normalized, so it does not depend on clip
            // length.
            animator.CrossFadeInFixedTime(ConstAnimatorStateName.RunnerRunLoop, 0.1f);

            // Animation speed follows runningSpeed as it stands on entry.
            SetAnimationSpeed(Context.property.runningSpeed);

			var info = Context.property.runnerActionInfo;
            // A steal wait applies only to a steal action that is not a squeeze play and whose
            // pitch result is a steal success or steal failure.
            bStealWait = (info.ActionType == ConstBaseballCommon.RunnerActionType.Steal) &&
			                !atBatData.IsSqueezePlay &&
                            ((CurrentAtBatData.PitBatPlusResult == ConstBaseballCommon.PlusResult.StealFail) ||
                             (CurrentAtBatData.PitBatPlusResult == ConstBaseballCommon.PlusResult.StealSuccess));

            // タッチアップ時の到達時間を計算する。
            var infoAnimation = BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos[(int)Context.property.runnerActionInfo.m_currentBaseId];
            // The tag-up limit applies to a fly out where the runner's animation info covers more
            // than one base. The info is indexed by the runner's m_currentBaseId.
            if (infoAnimation.runBaseNum > 1 &&
                infoAnimation.runResult == ConstBaseballCommon.RunnerResultType.FlyOut)
            {
                // The limit applies only when a throw goes to the target base and the runner will
                // stop or slide there.
                if (BaseballSceneQuery.CheckThrowBallToBase( atBatData, targetBaseId.ToTargetBaseId()))
                {
                    if (this.nextStateName.Equals(BaseballActionState.Sliding) || this.nextStateName.Equals(BaseballActionState.StopOnBase))
                    {
                        this.bCheckPlayTime = true;
                        // Stop time is the total run seconds minus the stop portion scaled by the
                        // run rate. For example, 4.0 - 0.6 / 1.2 gives 3.5 s.
                        this.fToStopSeconds = infoAnimation.GetTotalSeconds();
                        // A near-zero rate skips the subtraction, which avoids dividing by zero,
                        // and keeps the full total.
                        if (infoAnimation.runSpeedRate > Mathf.Epsilon)
                        {
                            this.fToStopSeconds -= infoAnimation.stopSeconds / infoAnimation.runSpeedRate;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  更新時の処理。
        /// </summary>
        /// <param name="deltaTime">前フレームからの経過時間。</param>
        public override void OnUpdate(float deltaTime)
        {
            bool bNextState = false;

            // Distance on the ground plane, so height differences do not delay arrival.
            float td = Vector3Utility.FlattenMagnitude(Context.transform.position, targetPos);

            // 塁間middleの時は、targetPosに到達したらステートを変える。
            // 塁間(塁間~塁間もきるため-2.0f)からベースの間に入ったら、ループモーション中でも次のステートへ変更できるように修正。
            if (td <= stateChangeDistance)
            {
                bNextState = true;
            }
            else
            {
                var dire = targetPos - Context.transform.position;

                // A runner still rounding a base steers toward the around-base point instead of
                // targetPos.
                if (!Context.property.IsBaseArrived)
                {
                    // ベースを回り込んできている場合は、回り込み位置を目標とする。
                    var baseDirection = GetAroundBasePosition(Context.property.currentBaseId);
                    dire = baseDirection - Context.transform.position;
                }

                dire.Normalize();

                // 回転はSlerpで行う。
                var newRotation = Quaternion.LookRotation(dire);
                // Slerp with t = deltaTime turns a fraction of the remaining angle each frame. At
                // 60 fps that is about 1.7%, which gives a gradual turn.
                Context.transform.rotation = Quaternion.Slerp(Context.transform.rotation, newRotation, deltaTime);

                // Cos 120° is -0.5. A dot product below it means the heading flipped by more than
                // 120°, that is, the runner overshot the target. For example, (0,0,1) then
                // (0,0,-1) gives -1, which forces arrival.
                if (Vector3.Dot(prevDirection, dire) < Mathf.Cos(120.0f * Mathf.Deg2Rad))
                {
                    bNextState = true;
                }

                prevDirection = dire;
            }

            if ( bCheckPlayTime && !bNextState)
            {
                // The time limit is checked only when distance and reversal have not already
                // forced arrival.
                if ( Context.m_fPlayTime > this.fToStopSeconds)
                {
                    bNextState = true;
                }
            }

            // Even when arrival conditions are met, a pending steal wait keeps the runner in this
            // state.
            if (bNextState && !bStealWait)
            {
                // ベースに到着した設定にする。
                if (!Context.property.IsBaseArrived)
                {
                    // A runner who had not yet been counted at the base is advanced with
                    // StepCurrentBase before the next state runs.
                    Context.property.StepCurrentBase();
                }

                ChangeState(nextStateName);
            }
        }

        /// <summary>
        /// 終了時の処理。
        /// </summary>
        public override void OnLeave()
        {

        }

        /// <summary>
        /// 塁到着後に遷移するステートを探す。
        /// </summary>
        private void GetStopState(BaseballSceneAtBatData atbatData, ConstBaseballCommon.BaseId currentBaseId, ConstBaseballCommon.BaseId targetBaseId)
        {
            // Sliding type and result come from the runner's action info.
            var info = Context.property.runnerActionInfo;

            // A runner still rounding a base goes to RunToError if an error throw targets this
            // base, and to RunTurning otherwise. The return skips the sliding rules.
            if (!Context.property.IsBaseArrived)
            {
                // ベースを回り込んでいる途中。
                var errorThrow = BaseballSceneQuery.GetErrorThrow(atbatData);
                // The throw's m_targetBaseId is shifted down by one and compared with the current
                // base.
                if (errorThrow != null && BaseballSceneQuery.Equals((ConstBaseballCommon.TargetBaseId)(errorThrow.m_targetBaseId - 1), currentBaseId))
                {
                    nextStateName = BaseballActionState.RunToError;
                }
                else
                {
                    nextStateName = BaseballActionState.RunTurning;
                }
                return;
            }

            // On a fly out, only a runner heading to first may wait there.
            if (Context.property.runnerActionInfo.ResultType == ConstBaseballCommon.RunnerResultType.FlyOut)
            {
                if (targetBaseId == ConstBaseballCommon.BaseId.First)
                {
                    // If entry 1 of the post-play base situation is non-negative, the out count
                    // decides: two or more outs stop on the base, fewer go to Run1BWait.
                    if (atbatData.postBaseSituationData[1] >= 0)
                    {
                        if (atbatData.OutCount >= 2)
                        {
                            nextStateName = BaseballActionState.StopOnBase;
                        }
                        else
                        {
                            nextStateName = BaseballActionState.Run1BWait;
                        }
                    }
                    else
                    {
                        nextStateName = BaseballActionState.StopOnBase;
                    }
                }
                else
                {
                    nextStateName = BaseballActionState.StopOnBase;
                }
            }
            else if (targetBaseId == ConstBaseballCommon.BaseId.First)
            {
                // When the runner is heading to first, an infield ball or a throw to first leads
                // to Run1B, and an outfield ball without a throw stops on the base.
                if (BaseballSceneQuery.GetPositionAreaType(atbatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Infield)
                {
                    nextStateName = BaseballActionState.Run1B;
                }
                else if (BaseballSceneQuery.CheckThrowBallToBase(atbatData, Context.property.runnerActionInfo.TargetBaseId.ToTargetBaseId()))
                {
                    nextStateName = BaseballActionState.Run1B;
                }
                else if (BaseballSceneQuery.GetPositionAreaType(atbatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Outfield)
                {
                    nextStateName = BaseballActionState.StopOnBase;
                }
            }
            else if (targetBaseId == ConstBaseballCommon.BaseId.Num)
            {
                // A target of BaseId.Num counts as reaching home.
                nextStateName = BaseballActionState.Homein;
            }
            else
            {
                nextStateName = BaseballActionState.StopOnBase;
            }

            // スライディングの判定。
            if (!CurrentSceneData.IsSlidingInfoOfBinaryData)
            {
                // Sliding is considered only toward second, third, or home for the last runner
                // scoring, never toward first.
                if (targetBaseId != ConstBaseballCommon.BaseId.First &&
                    (targetBaseId != ConstBaseballCommon.BaseId.Num ||
                     BaseballSceneQuery.IsLastHomeinRunner(CurrentAtBatData, Context.property.runnerActionInfo.CurrentBaseId)))
                {
                    // An explicit sliding type from the action info always leads to a slide.
                    if (info.SlidingType != ConstBaseballCommon.SlidingType.None)
                    {
                        nextStateName = BaseballActionState.Sliding;
                    }
                    else
                    {
                        var errorThrowInfo = BaseballSceneQuery.GetErrorThrow(atbatData);
                        // With no explicit type, a tag-up play, an error throw or the JustPlay
                        // mode forces a foot slide. Writing m_slidingType lets SettingToState read
                        // Foot.
                        if (atbatData.IsTagUpPlay || errorThrowInfo != null ||
                            BaseballPlaybackEngine.Instance.persistentData.scenePlayingType == BaseballScenePersistentData.ScenePlayingType.JustPlay)
                        {
                            nextStateName = BaseballActionState.Sliding;
                            Context.property.runnerActionInfo.m_slidingType = ConstBaseballCommon.SlidingType.Foot;
                        }
                    }
                }
            }
            else if (info.SlidingType != ConstBaseballCommon.SlidingType.None)
            {
                // Sliding info from the binary data decides alone: a runner it gives no sliding
                // type keeps the state chosen above.
                nextStateName = BaseballActionState.Sliding;
            }
        }

        /// <summary>
        /// 次のステートへの遷移に必要なデータを設定する。
        /// </summary>
        private void SettingToState(ConstBaseballCommon.BaseId currentBaseId, ConstBaseballCommon.BaseId targetBaseId)
        {
            // StopOnBase aims at the target base on the ground and uses the animation info's stop
            // distance.
            if (nextStateName == BaseballActionState.StopOnBase)
            {
                targetPos = GetCurrentBasePosition(targetBaseId);
                stateChangeDistance = BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos[(int)Context.property.runnerActionInfo.m_currentBaseId].stopDistance;
                targetPos.y = 0.0f;
            }
            else if (nextStateName == BaseballActionState.RunTurning)
            {
                // RunTurning switches at the turn distance and aims at the next base.
                stateChangeDistance = BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos[(int)Context.property.runnerActionInfo.m_currentBaseId].trunBaseDistance;
                targetPos = GetNextBasePosition(currentBaseId);
                targetPos.y = 0.0f;
            }
            else if (nextStateName == BaseballActionState.Run1B)
            {
                // Run1B and Run1BWait keep the targetPos set in OnEnter and change only the switch
                // distance.
                stateChangeDistance = BaseballPlaybackEngine.Instance.fieldingParameter.runnerFieldingData.actionDistanceStopBaseFirst;
            }
            else if (nextStateName == BaseballActionState.Run1BWait)
            {
                stateChangeDistance = BaseballPlaybackEngine.Instance.fieldingParameter.runnerFieldingData.actionDistanceStopWaitFirst;
            }
            else if (nextStateName == BaseballActionState.Homein)
            {
                stateChangeDistance = BaseballPlaybackEngine.Instance.fieldingParameter.runnerFieldingData.actionDistanceStopHomeIn;
                // Home-in aims at the home-in area, not at the base itself.
                targetPos = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.Homein);
                targetPos.y = 0.0f;
            }
            else if (nextStateName == BaseballActionState.Sliding)
            {
                stateChangeDistance = BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos[(int)Context.property.runnerActionInfo.m_currentBaseId].stopDistance;
                // A head slide is renamed to HeadSliding after its distance is set, so it shares
                // the Sliding stop distance.
                if (Context.property.runnerActionInfo.SlidingType == ConstBaseballCommon.SlidingType.Head)
                {
                    nextStateName = BaseballActionState.HeadSliding;
                }
            }
            else if (nextStateName == BaseballActionState.SlidingDP)
            {
                stateChangeDistance = BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos[(int)Context.property.runnerActionInfo.m_currentBaseId].stopDistance;
            }
            else if (nextStateName == BaseballActionState.HeadSliding)
            {
                stateChangeDistance = BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos[(int)Context.property.runnerActionInfo.m_currentBaseId].stopDistance;
            }
            else if (nextStateName == BaseballActionState.RunToError)
            {
                // RunToError switches at the sliding action distance.
                stateChangeDistance = BaseballPlaybackEngine.Instance.fieldingParameter.runnerFieldingData.actionDistanceSliding;
            }
        }

        /// <summary>
        /// メッセージを受け取ったとき。
        /// </summary>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            SetRunnerBaseInPosition(message);
            WaitForceRunEvent(message);

            // The move-up end is checked first, so it takes priority over error, home run and
            // throwing messages.
            if (IsEndMoveup(message, Context.property.runnerActionInfo.TargetBaseId.ToTargetBaseId()))
            {
                ChangeState(BaseballActionState.EndMoveup);
            }
            else if (message.message == BaseballEventMessage.MessageType.NotifyError)
            {
                var errorThrowMessage = message as BaseballNotifyErrorEventMessage;
                // Only an error throw whose shifted target matches the current base redirects the
                // run.
                if (errorThrowMessage != null && BaseballSceneQuery.Equals((ConstBaseballCommon.TargetBaseId)(errorThrowMessage.info.m_targetBaseId - 1), Context.property.currentBaseId))
                {
                    var distance = targetPos - Context.transform.position;
                    distance.y = 0.0f;
                    // If the runner is still outside the allowed distance, the run is redirected
                    // into a turn around the base at the sliding distance.
                    if (distance.sqrMagnitude > stateChangeDistance)
                    {
                        stateChangeDistance = BaseballPlaybackEngine.Instance.fieldingParameter.runnerFieldingData.actionDistanceSliding;
                        nextStateName = BaseballActionState.RunTurning;

                        targetPos = GetAroundBasePosition(Context.property.currentBaseId);
                        targetPos.y = 0.0f;
                    }
                }
            }
            else if (message.message == BaseballEventMessage.MessageType.HomerunBegin)
            {
                ChangeState(BaseballActionState.HomerunStay);
            }
            else if (message.message == BaseballEventMessage.MessageType.ThrowingBegin)
            {
                var info = Context.property.runnerActionInfo;
                // A pending steal is resolved at the throw. The runner is placed short of the
                // target along a fixed diagonal and given a speed that depends on the result and
                // the slide type.
                if (bStealWait && (info.ActionType == ConstBaseballCommon.RunnerActionType.Steal))
                {
                    // For second base this gives a unit offset of about (-0.707, 0, 0.707) from
                    // the target.
                    var advancePos = new Vector3(-1, 0, 1).normalized;
                    float fPosOffset = this.stateChangeDistance;
                    
                    if ( info.TargetBaseId == ConstBaseballCommon.BaseId.Second )
                    {
                        // Safe runners get the faster speed at the normal offset. Runners who are
                        // out are slowed and placed farther back, 1 unit for a head slide and 5
                        // for a foot slide.
                        if ( info.ResultType == ConstBaseballCommon.RunnerResultType.Safe )
                        {
                            if( info.SlidingType == ConstBaseballCommon.SlidingType.Head )
                            {
                                Context.property.runningSpeed = 1.2f;
                            }
                            else
                            {
                                Context.property.runningSpeed = 1.2f;
                            }
                        }
                        else
                        {
                            if( info.SlidingType == ConstBaseballCommon.SlidingType.Head )
                            {
                                Context.property.runningSpeed = 1.1f;
                                fPosOffset = this.stateChangeDistance + 1.0f;
                            }
                            else
                            {
                                Context.property.runningSpeed = 1.1f;
                                fPosOffset = this.stateChangeDistance + 5.0f;
                            }
                        }
                    }
                    else
                    {
                        // For other bases the diagonal mirrors to (-1, 0, -1). A foot-slide runner
                        // who is out starts 4 units farther back.
                        advancePos = new Vector3(-1, 0, -1).normalized;
                        fPosOffset = this.stateChangeDistance;

                        if ( info.ResultType == ConstBaseballCommon.RunnerResultType.Safe )
                        {
                            if( info.SlidingType == ConstBaseballCommon.SlidingType.Head )
                            {
                                Context.property.runningSpeed = 1.35f;
                            }
                            else
                            {
                                Context.property.runningSpeed = 1.3f;
                            }
                        }
                        else
                        {
                            if( info.SlidingType == ConstBaseballCommon.SlidingType.Head )
                            {
                                Context.property.runningSpeed = 1.1f;
                            }
                            else
                            {
                                Context.property.runningSpeed = 1.2f;
                                fPosOffset = this.stateChangeDistance + 4.0f;
                            }
                        }
                    }

                    // For example, an offset of 2 puts the runner at targetPos + (-1.41, 0, 1.41)
                    // for second base.
                    Context.behavior.transform.position = targetPos + (advancePos * fPosOffset);
                    // Clearing the wait lets OnUpdate make the arrival switch from the new
                    // position.
                    bStealWait = false;
                }
            }
        }
    }
}
