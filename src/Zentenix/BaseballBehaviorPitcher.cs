/*
 * Runs the pitcher through an at-bat. Warmup or batter's-box messages choose a windup or set
 * position, place the pitcher there, and freeze the pitch animation on its first frame at speed
 * zero. The freeze lasts until a pitch-ready message sets the speed back to one. Later messages
 * turn the pitcher's gaze toward some batted balls, play an after-action motion on some results,
 * and move the ball between the bare hand and the glove. Takeback, release and runner-start times
 * are read from player specs or parameter tables, stored in public properties for other code to
 * read, and refreshed each time a pitch is set up.
 */
using Zentenix.Baseball;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    [RequireComponent(typeof(BaseballPlayerEquipment))]
    [RequireComponent(typeof(CharacterController))]
    [RequireComponent(typeof(BaseballActionMonoBehavior))]
    [RequireComponent(typeof(BaseballLookController))]
    [RequireComponent(typeof(BaseballPlayerAvatar))]
    [RequireComponent(typeof(BaseballPlayerProcedural))]
    public class BaseballBehaviorPitcher : BaseballBehavior
    {
        /// <summary>
        /// Takeback and release timings are refreshed by SetupAnimationStateData on every warmup
        /// and batter's-box message and keep their values between those calls.
        /// </summary>
        public float TakebackTime { get; private set; }
        public float WindupReleaseTime { get; private set; }
        public float SetupReleaseTime { get; private set; }
        public float RunnerStartTime { get; private set; }

        /// <summary>
        /// True after a warmup message aimed at this pitcher, and false again once a batter's-box
        /// message arrives.
        /// </summary>
        public bool IsWarmup { get; private set; }

        protected override void OnBehaviorStart()
        {
            base.OnBehaviorStart();
            responseCallback.Add(BaseballEventMessage.MessageType.VisualSetting, ResponseVisualSetting);
            responseCallback.Add(BaseballEventMessage.MessageType.AnimatorSetting, ResponseAnimatorSetting);
            responseCallback.Add(BaseballEventMessage.MessageType.Warmup, ResponseWarmup);
            responseCallback.Add(BaseballEventMessage.MessageType.BattersBoxBegin, ResponseBattersBoxBegin);
            responseCallback.Add(BaseballEventMessage.MessageType.PitchReady, ResponsePitchReady);
            responseCallback.Add(BaseballEventMessage.MessageType.ImpactBall, ResponseImpactBall);
            responseCallback.Add(BaseballEventMessage.MessageType.CatchBall, ResponseCatchBall);
            responseCallback.Add(BaseballEventMessage.MessageType.JudgeBall, ResponseJudgeBall);
            responseCallback.Add(BaseballEventMessage.MessageType.ThrowSteal, ResponseThrowSteal);
            responseCallback.Add(BaseballEventMessage.MessageType.GrabBall, ResponseGrabBall);
            responseCallback.Add(BaseballEventMessage.MessageType.GrabSwitch, ResponseGrabSwitch);
            responseCallback.Add(BaseballEventMessage.MessageType.CutSceneBegin, ResponseCutSceneBegin);
        }

        protected override void ResponseReposition(BaseballEventMessage message)
        {
            // Reposition clears the gaze and turns off the character controller, so the pitcher is
            // placed by transform alone.
            ResetLookAt(false);
            characterController.enabled = false;
            animator.CrossFade(ConstAnimatorStateName.PitcherIdle, 0f);
        }

        void ResponseVisualSetting(BaseballEventMessage message)
        {
            var m = message as BaseballVisualSettingEventMessage;
            // The pitcher re-dresses only when the visual message says the pitcher was switched.
            if (m != null && m.pitcherSwitched)
            {
                UpdatePersonality(appearanceData, true);
                UpdateEquipment(VisualType.Pitcher);
            }
        }

        void ResponseAnimatorSetting(BaseballEventMessage message)
        {
            var m = message as BaseballAnimatorSettingEventMessage;
            if (m != null && m.pitcherUpdated)
            {
                Dictionary<string, string> replacements = BaseballPlaybackEngine.Instance.persistentData.PitcherClip;
                // The pitcher clip map replaces the current clips, and the idle cross-fade runs in
                // the callback once the override is done.
                StartCoroutine(CoOverrideAnimationClips(replacements, () =>
                {
                    animator.CrossFade(ConstAnimatorStateName.PitcherIdle, 0f);
                }));
            }
        }

        void ResponseWarmup(BaseballEventMessage message)
        {
            var m = message as BaseballWarmupEventMessage;
            if (m != null)
            {
                // Only the pitcher targeted by the warmup prepares a pitch. The ball goes into the
                // bare hand and the timings are loaded before the pose is set.
                if (m.target == role)
                {
                    SetupBall();
                    BaseballSceneAtBatData data = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
                    SetupAnimationStateData(data);
                    IsWarmup = true;
                    // Warmup always uses the set-position pitch and a speed of one, so the motion
                    // plays straight away instead of waiting for a pitch-ready message.
                    SetupTrw(data, true, 1f);
                }
            }
        }

        void ResponseBattersBoxBegin(BaseballEventMessage message)
        {
            // The ball goes into the bare hand and the timings are loaded before the pitch pose is
            // chosen.
            SetupBall();
            BaseballSceneAtBatData data = message.GetUserData<BaseballSceneAtBatData>();
            SetupAnimationStateData(data);

            IsWarmup = false;
            // With speed zero the pitch state is entered but held on its first frame until
            // ResponsePitchReady sets the speed to one. Whether the set or the windup pose is used
            // depends on whether the at-bat is a quick pitch.
            SetupTrw(data, BaseballSceneQuery.IsQuick(data), 0f);

            // The avatar height class indexes the offset arrays, so those arrays need one entry
            // for every height type.
            int playerHeightType = (int)BaseballPlayerAvatar.GetAvaterHeightType(appearanceData.Height);
            Vector3 pitcherOffsetPos = new Vector3(0f, 0f, 0f);
            if (BaseballSceneQuery.IsQuick(data))
            {
                pitcherOffsetPos = BaseballPlaybackEngine.Instance.characterParameter.pitcherPositionOffsetSetUp[playerHeightType].position;
            }
            else
            {
                pitcherOffsetPos = BaseballPlaybackEngine.Instance.characterParameter.pitcherPositionOffsetWindUp[playerHeightType].position;
            }
            // The offset is added after SetupTrw has placed the pitcher at the area location. In
            // the opposite order, that placement would overwrite the offset.
            transform.position += pitcherOffsetPos;
        }

        void ResponsePitchReady(BaseballEventMessage message)
        {
            BaseballSceneAtBatData data = message.data as BaseballSceneAtBatData;
            switch (data.PitBatResult)
            {
                case ConstBaseballScene.PitBatType.Intentional:
                    break;
                case ConstBaseballScene.PitBatType.HitByPitch:
                    break;
                case ConstBaseballScene.PitBatType.WildPitch:
                    break;
            }

            // This frees the pitch animation held at speed zero by ResponseBattersBoxBegin,
            // whatever the pitch result is.
            animator.speed = 1f;
        }

        void ResponseImpactBall(BaseballEventMessage message)
        {
            BaseballSceneAtBatData data = message.GetUserData<BaseballSceneAtBatData>();
            if (data.PitBatResult == ConstBaseballScene.PitBatType.Batted)
            {
                // The pitcher only turns to watch balls hit toward first, third, left or right.
                // For any other position the current look target stays.
                switch (data.BattedResultInfo.BattedBallPosId)
                {
                    case ConstBaseballCommon.PosId.First:
                    case ConstBaseballCommon.PosId.Third:
                    case ConstBaseballCommon.PosId.Left:
                    case ConstBaseballCommon.PosId.Right:
                        SetLookAt(BaseballBehaviorBall.Behavior);
                        break;
                    default:
                        break;
                }
            }
        }

        void ResponseCatchBall(BaseballEventMessage message)
        {
            BaseballSceneAtBatData data = message.GetUserData<BaseballSceneAtBatData>();
            switch (data.PitBatResult)
            {
                case ConstBaseballScene.PitBatType.Strike:
                case ConstBaseballScene.PitBatType.Ball:
                case ConstBaseballScene.PitBatType.StrikeOut:

                case ConstBaseballScene.PitBatType.Walk:
                case ConstBaseballScene.PitBatType.Intentional:
                case ConstBaseballScene.PitBatType.HitByPitch:
                case ConstBaseballScene.PitBatType.WildPitch:
                    break;
                case ConstBaseballScene.PitBatType.Batted:
                case ConstBaseballScene.PitBatType.PassedBall:
                case ConstBaseballScene.PitBatType.UncaughtThirdStrike:
                    // 処理はなし
                    break;
                // Results not named above are logged as errors, and nothing else happens for them.
                default:
                    Debug.LogError("not support pitbattype[ " + data.PitBatResult.ToString() + " ].");
                    break;
            }
        }
        void ResponseGrabBall(BaseballEventMessage message)
        {
            var ball = BaseballBehaviorBall.Ball;
            if (ball != null)
            {
                // Moves the ball into the glove hand, with the side taken from the throwing arm.
                // If there is no ball, nothing happens.
                ball.HoldInGloveHand(equipment, appearanceData.ThrowsType);
            }
        }
        void ResponseGrabSwitch(BaseballEventMessage message)
        {
            var ball = BaseballBehaviorBall.Ball;
            if (ball != null)
            {
                // Moves the ball back into the bare hand, as at pitch setup.
                ball.HoldInBareHand(equipment, appearanceData.ThrowsType);
            }
        }

        void ResponseJudgeBall(BaseballEventMessage message)
        {
            BaseballSceneAtBatData data = message.GetUserData<BaseballSceneAtBatData>();
            switch (data.PitBatResult)
            {
                case ConstBaseballScene.PitBatType.Batted:
                    break;
                case ConstBaseballScene.PitBatType.Walk:
                case ConstBaseballScene.PitBatType.Intentional:
                    break;
                case ConstBaseballScene.PitBatType.Strike:
                    break;
                case ConstBaseballScene.PitBatType.StrikeOut:
                    ConstBaseballCommon.BaseId stealBaseId = BaseballSceneQuery.GetStealBaseId(data);
                    // On a strikeout the after-action plays only when no steal is in progress and
                    // the batter did not swing. For example, a called third strike with no steal
                    // base fades over 0.1 seconds.
                    if (stealBaseId == ConstBaseballCommon.BaseId.Invalid && data.SwingType == ConstBaseballScene.SwingType.NoSwing)
                    {
                        // あとしまつ
                        animator.CrossFade(ConstAnimatorStateName.PitcherAfterAct, 0.1f);
                    }
                    break;
                // A hit batter gets the same after-action with a shorter 0.05 second blend.
                case ConstBaseballScene.PitBatType.HitByPitch:
                    // デッドボールの時あとしまつ仕てよ
                    animator.CrossFade(ConstAnimatorStateName.PitcherAfterAct, 0.05f);
                    break;
                case ConstBaseballScene.PitBatType.Ball:
                case ConstBaseballScene.PitBatType.WildPitch:
                case ConstBaseballScene.PitBatType.PassedBall:
                case ConstBaseballScene.PitBatType.UncaughtThirdStrike:
                    // 処理はなし
                    break;
                default:
                    Debug.LogError("not support pitbattype[ " + data.PitBatResult.ToString() + " ].");
                    break;
            }
            
        }

        void ResponseThrowSteal(BaseballEventMessage message)
        {
            BaseballSceneAtBatData data = message.GetUserData<BaseballSceneAtBatData>();
            ConstBaseballCommon.BaseId stealBaseId = BaseballSceneQuery.GetStealBaseId(data);
            // Only a steal whose base id is First plays the after-action. Steals at other bases
            // leave the animator as it is.
            if (stealBaseId == ConstBaseballCommon.BaseId.First)
            {
                // 進塁前にとどめたランナーがリードをとる場合
                animator.CrossFade(ConstAnimatorStateName.PitcherAfterAct, 0.1f);
            }
        }

        void ResponseCutSceneBegin(BaseballEventMessage message)
        {
            var m = message as BaseballCutSceneBeginEventMessage;
            if (m != null)
            {
                StartCoroutine(CoOverrideCutSceneAnimationClip(m, role, () =>
                {
                    // Once the cut-scene clips are in place, the character controller is on only
                    // for inning-change cut-scenes. For other cut-scenes it is turned off.
                    characterController.enabled = m.IsInningChange();
                }));
            }
        }

        void SetupBall()
        {
            var ball = BaseballBehaviorBall.Ball;
            if (ball != null)
            {
                ball.HoldInBareHand(equipment, appearanceData.ThrowsType);
            }
        }

        /// <summary>
        /// Quick pitches use the set-position area and state, and others use the windup ones. A
        /// missing location leaves the transform unchanged, but the state is still entered.
        /// </summary>
        void SetupTrw(BaseballSceneAtBatData data, bool isQuick, float speed)
        {
            if (isQuick)
            {
                BaseballLocationBasedService.Data loc = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.PitcherSp];
                if (loc != null)
                {
                    transform.position = loc.position;
                    transform.rotation = loc.rotation;
                }
                animator.CrossFade(ConstAnimatorStateName.PitcherSetPitch, 0f);
            }
            else
            {
                BaseballLocationBasedService.Data loc = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.PitcherWu];
                if (loc != null)
                {
                    transform.position = loc.position;
                    transform.rotation = loc.rotation;
                }
                animator.CrossFade(ConstAnimatorStateName.PitcherWindupPitch, 0f);
            }
            // The caller's speed applies to the whole animator: 1 during warmup, and 0 to hold the
            // first frame in the batter's box.
            animator.speed = speed;
            // Culling is switched to always-animate for the zero-delta update and restored
            // afterwards, so the first frame is evaluated even when the pitcher is culled.
            var cullingMode = animator.cullingMode;
            animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
            animator.Update(0f);
            animator.cullingMode = cullingMode;
        }

        void SetupAnimationStateData(BaseballSceneAtBatData data)
        {
            var batterSpec = BaseballPlayerSpecProxy.GetPlayerSpec(data.Batter.PersonalInfo);
            // A batter without a spec, or with a takeback of zero or less, gets the default of
            // 0.38 seconds.
            if (batterSpec != null && batterSpec.TakebackTime > 0f)
            {
                TakebackTime = batterSpec.TakebackTime;
            }
            else
            {
                TakebackTime = 0.38f;
            }

            var pitcherSpec = BaseballPlayerSpecProxy.GetPlayerSpec(data.Pitcher.PersonalInfo);
            if (pitcherSpec != null)
            {
                // A release time from the spec is used only when the spec also names its own
                // windup clip and the time is positive. Otherwise the time comes from the windup
                // table, keyed by pitching form one. For example, an empty clip name with a time
                // of 1.2 still falls back to the table.
                if (!string.IsNullOrEmpty(pitcherSpec.PitchingTrwWu) && pitcherSpec.WindupReleaseTime > 0f)
                {
                    WindupReleaseTime = pitcherSpec.WindupReleaseTime;
                }
                else
                {
                    WindupReleaseTime = BaseballPlaybackEngine.Instance.ballParameter.pitchingWindupTimeData.GetTime(pitcherSpec.PitchingForm1);
                }
                // The set-position release follows the same rule, with the set clip name and the
                // setup table keyed by pitching form two.
                if (!string.IsNullOrEmpty(pitcherSpec.PitchingTrwSp) && pitcherSpec.SetupReleaseTime > 0f)
                {
                    SetupReleaseTime = pitcherSpec.SetupReleaseTime;
                }
                else
                {
                    SetupReleaseTime = BaseballPlaybackEngine.Instance.ballParameter.pitchingSetupTimeData.GetTime(pitcherSpec.PitchingForm2);
                }
                // The runner start time is copied from the spec as it is, with no default.
                RunnerStartTime = pitcherSpec.RunnerStartTime;
            }
            else
            {
                // If there is no pitcher spec, all three pitcher timings are set to zero.
                WindupReleaseTime = 0f;
                SetupReleaseTime = 0f;
                RunnerStartTime = 0f;
            }
        }

        void ModifyAnimationEvent()
        {
            AnimationClip clip_WU = animatorOverrideController[ConstAnimationClipName.P_TRW_WU];
            if (clip_WU != null)
            {
                ModifyAnimationEvent(clip_WU);
            }
            AnimationClip clip_SP = animatorOverrideController[ConstAnimationClipName.P_TRW_SP];
            if (clip_SP != null)
            {
                ModifyAnimationEvent(clip_SP);
            }
        }

        void ModifyAnimationEvent(AnimationClip clip)
        {
            float adjustTime = 0.2f;
            AnimationEvent[] events = clip.events;
            float lastTime = clip.length;
            for (int i = 0; i < events.Length; ++i)
            {
                if (events[i].stringParameter.Equals("ReleaseBall"))
                {
                    lastTime = events[i].time;
                    break;
                }
            }
            bool succeeded = false;
            for (int i = 0; i < events.Length; ++i)
            {
                if (events[i].stringParameter.Equals("Takeback"))
                {
                    events[i].time = Mathf.Clamp(lastTime - adjustTime, 0f, clip.length);
                    succeeded = true;
                    Debug.Log("update anim event");
                }
            }
            if (!succeeded)
            {
                AnimationEvent ae = new AnimationEvent();
                ae.functionName = "OnSignal";
                ae.stringParameter = "Takeback";
                ae.intParameter = 0;
                ae.time = Mathf.Clamp(lastTime - adjustTime, 0f, clip.length);
                clip.AddEvent(ae);
                Debug.Log("add new anim event");
            }
            else
            {
                clip.events = events;
            }
        }
    }

}
