/*
 * Drives a fielder character through playback events: each handler registered at start reacts to
 * one message type by re-dressing the model, swapping animation clips, starting a warmup pose or
 * applying cut-scene clips. The shared animator, appearance data and role come from the base
 * behaviour. Where the character stands comes from the fielder shift location that matches its
 * position and the current at-bat.
 */
using Zentenix.Baseball;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    [RequireComponent(typeof(BaseballLookController))]
    [RequireComponent(typeof(BaseballPlayerAvatar))]
    [RequireComponent(typeof(BaseballPlayerProcedural))]
    [RequireComponent(typeof(BaseballPlayerEquipment))]
    [RequireComponent(typeof(CharacterController))]
    [RequireComponent(typeof(BaseballActionMonoBehavior))]
    public class BaseballBehaviorFielder : BaseballBehavior
    {
        public override bool TryGetLocation(out Vector3 pos, out Quaternion rot)
        {
            // The role is turned into a field position id, so that the shift lookup can give each
            // fielder its own spot for the current at-bat. The result is true or false depending
            // on whether that lookup finds a location.
            ConstBaseballCommon.PosId posId = role.ToPosId();
            return BaseballPlaybackEngine.Instance.locations.TryGetFielderShiftLocation(out pos, out rot, posId, BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData);
        }

        protected override void OnBehaviorStart()
        {
            // Base start runs first, so the handlers below are added alongside whatever the base
            // registers.
            base.OnBehaviorStart();
            responseCallback.Add(BaseballEventMessage.MessageType.VisualSetting, ResponseVisualSetting);
            responseCallback.Add(BaseballEventMessage.MessageType.AnimatorSetting, ResponseAnimatorSetting);
            responseCallback.Add(BaseballEventMessage.MessageType.Warmup, ResponseWarmup);
            responseCallback.Add(BaseballEventMessage.MessageType.CutSceneBegin, ResponseCutSceneBegin);
        }

        protected override void ResponseReposition(BaseballEventMessage message)
        {
            // A zero-length cross-fade snaps straight to the fielding idle state when the
            // character is placed again.
            animator.CrossFade(ConstAnimatorStateName.FieldingIdle, 0f);
        }

        void ResponseVisualSetting(BaseballEventMessage message)
        {
            var m = message as BaseballVisualSettingEventMessage;
            // The visual message is shared by several roles, so a fielder re-dresses only when its
            // switch flag is set.
            if (m != null && m.filederSwitched)
            {
                UpdatePersonality(appearanceData, true);
                UpdateEquipment(VisualType.Fielder);
            }
        }

        void ResponseAnimatorSetting(BaseballEventMessage message)
        {
            var m = message as BaseballAnimatorSettingEventMessage;
            if (m != null && m.fielderUpdated)
            {
                Dictionary<string, string> replacements = BaseballPlaybackEngine.Instance.persistentData.FielderClip;
                // The replacement clip map comes from persistent playback data. The idle
                // cross-fade is passed as the coroutine callback, so it targets the overridden
                // clips rather than the old ones.
                StartCoroutine(CoOverrideAnimationClips(replacements, () =>
                {
                    animator.CrossFade(ConstAnimatorStateName.FieldingIdle, 0f);
                }));
            }
        }

        void ResponseWarmup(BaseballEventMessage message)
        {
            var m = message as BaseballWarmupEventMessage;
            if (m != null)
            {
                // A warmup message names one role, so only the fielder whose role matches goes
                // into its warmup animation.
                if (m.target == role)
                {
                    animator.CrossFade(ConstAnimatorStateName.FieldingWarmup, 0f);
                }
            }
        }

        void ResponseCutSceneBegin(BaseballEventMessage message)
        {
            var m = message as BaseballCutSceneBeginEventMessage;
            if (m != null)
            {
                // No completion callback is needed, because fielders need no state change after
                // the cut-scene clips are applied.
                StartCoroutine(CoOverrideCutSceneAnimationClip(m, role, null));
            }
        }
    }
}
