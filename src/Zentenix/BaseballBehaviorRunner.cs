/*
 * Controls a base-runner character: it dresses the model when runners change, swaps in the runner
 * clip set, sends the runner to its switch spot for warmup, and applies cut-scene clips only when
 * the cut-scene includes this runner. The role picks one of the three bases, and so which switch
 * area is used. All handlers are registered in OnBehaviorStart after the base start, and each one
 * drives the animator shared with the base behaviour.
 */
using Zentenix.Baseball;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    [RequireComponent(typeof(BaseballPlayerProcedural))]
    [RequireComponent(typeof(BaseballPlayerAvatar))]
    [RequireComponent(typeof(BaseballLookController))]
    [RequireComponent(typeof(BaseballPlayerEquipment))]
    [RequireComponent(typeof(BaseballActionMonoBehavior))]
    [RequireComponent(typeof(CharacterController))]
    public class BaseballBehaviorRunner : BaseballBehavior
    {
        protected override void OnBehaviorStart()
        {
            base.OnBehaviorStart();
            responseCallback.Add(BaseballEventMessage.MessageType.VisualSetting, ResponseVisualSetting);
            responseCallback.Add(BaseballEventMessage.MessageType.AnimatorSetting, ResponseAnimatorSetting);
            responseCallback.Add(BaseballEventMessage.MessageType.Warmup, ResponseWarmup);
            responseCallback.Add(BaseballEventMessage.MessageType.CutSceneBegin, ResponseCutSceneBegin);
        }

        protected override void ResponseReposition(BaseballEventMessage message)
        {
            // Being placed again snaps the runner into its set-lead pose with no blend.
            animator.CrossFade(ConstAnimatorStateName.RunnerSetLead, 0f);
        }

        void ResponseVisualSetting(BaseballEventMessage message)
        {
            var m = message as BaseballVisualSettingEventMessage;
            // The runner re-dresses only when the visual message reports a runner switch, using
            // the runner equipment type.
            if (m != null && m.runnerSwitched)
            {
                UpdatePersonality(appearanceData, true);
                UpdateEquipment(VisualType.Runner);
            }
        }

        void ResponseAnimatorSetting(BaseballEventMessage message)
        {
            var m = message as BaseballAnimatorSettingEventMessage;
            // This handler checks the catcher flag, which the animator settings event sets together
            // with the others; the clips come from the runner clip set and the runner fades to its
            // set-lead pose, as on a reposition.
            if (m != null && m.catcherUpdated)
            {
                // The runner clip map from persistent data is the set that gets overridden.
                Dictionary<string, string> replacements = BaseballPlaybackEngine.Instance.persistentData.RunnerClip;
                StartCoroutine(CoOverrideAnimationClips(replacements, () =>
                {
                    animator.CrossFade(ConstAnimatorStateName.RunnerSetLead, 0f);
                    // The mask is set up after the clips are swapped, in the same callback as the
                    // cross-fade.
                    equipment.SetupMask(appearanceData);
                }));
            }
        }

        void ResponseWarmup(BaseballEventMessage message)
        {
            var m = message as BaseballWarmupEventMessage;
            if (m != null)
            {
                // First, second and third base runners map to their own switch areas. Any other
                // role keeps the None area.
                ConstBaseballScene.Area switchPlayerLocation = ConstBaseballScene.Area.None;
                switch (role)
                {
                    case ConstBaseballScene.Role.Runner1st:
                        switchPlayerLocation = ConstBaseballScene.Area.SwitchRunner_First;
                        break;
                    case ConstBaseballScene.Role.Runner2nd:
                        switchPlayerLocation = ConstBaseballScene.Area.SwitchRunner_Second;
                        break;
                    case ConstBaseballScene.Role.Runner3rd:
                        switchPlayerLocation = ConstBaseballScene.Area.SwitchRunner_Third;
                        break;
                    default:
                        break;
                }
                // Any warmup message moves this runner, because the message target is not compared
                // with the role as the fielder and pitcher handlers do.
                BaseballLocationBasedService.Data loc = BaseballPlaybackEngine.Instance.locations[switchPlayerLocation];
                transform.position = loc.position;
                transform.rotation = loc.rotation;
                // BRP(フイルム⑦NoticeInstructionBallCamera)演出のためこの時点でウォームアップを開始させておく
                animator.CrossFade(ConstAnimatorStateName.RunnerWarmup, 0f);
            }
        }

        void ResponseCutSceneBegin(BaseballEventMessage message)
        {
            var m = message as BaseballCutSceneBeginEventMessage;
            if (m != null)
            {
                // Runners not included in the cut-scene skip the clip override completely, and
                // there is no callback afterwards.
                if (m.Exist(role))
                {
                    StartCoroutine(CoOverrideCutSceneAnimationClip(m, role, null));
                }
            }
        }
    }
}
