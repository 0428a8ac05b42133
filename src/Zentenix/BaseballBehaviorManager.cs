/*
 * Places and animates a team manager character in response to playback events: it dresses the
 * model as a manager, moves it to its own side's gateway for a walk, and during a player switch
 * moves it to a switch spot and plays a call-out animation. Location comes from the manager's own
 * location table through TryGetLocationLv. The home and visitor managers share this code and tell
 * themselves apart by role, so that during an instruction only the manager on the switching team
 * acts.
 */
using Zentenix.Baseball;
using UnityEngine;

namespace Zentenix
{
    [RequireComponent(typeof(BaseballPlayerProcedural))]
    [RequireComponent(typeof(BaseballPlayerEquipment))]
    public class BaseballBehaviorManager : BaseballBehavior
    {
        public override bool TryGetLocation(out Vector3 pos, out Quaternion rot)
        {
            // Managers use a location lookup of their own instead of the fielder shift lookup.
            return TryGetLocationLv(out pos, out rot);
        }

        protected override void OnBehaviorStart()
        {
            base.OnBehaviorStart();
            responseCallback.Add(BaseballEventMessage.MessageType.VisualSettingFirst, ResponseVisualSettingFirst);
            responseCallback.Add(BaseballEventMessage.MessageType.ManagerWalk, ResponseWalk);
            responseCallback.Add(BaseballEventMessage.MessageType.InstructionBegin, ResponseInstructionBegin);
            responseCallback.Add(BaseballEventMessage.MessageType.CutSceneBegin, ResponseCutSceneBegin);
        }

        protected override void ResponseReposition(BaseballEventMessage message)
        {
            // Snaps straight to manager idle with no blend.
            animator.CrossFade(ConstAnimatorStateName.ManagerIdle, 0f);
        }

        void ResponseVisualSettingFirst(BaseballEventMessage message)
        {
            // Unlike the player roles, there is no switch-flag check here, and personality is
            // updated with false as the second argument. The manager is dressed on the first
            // visual setting message it receives.
            UpdatePersonality(appearanceData, false);
            UpdateEquipment(VisualType.Manager);
        }

        void ResponseWalk(BaseballEventMessage message)
        {
            // The visitor manager goes to the visitor gateway and every other role goes to the
            // home gateway, both taken from the locationsLv table.
            var loc = role == ConstBaseballScene.Role.ManagerVisitor ? BaseballPlaybackEngine.Instance.locationsLv[ConstBaseballScene.Area.GatewayVisitor] : BaseballPlaybackEngine.Instance.locationsLv[ConstBaseballScene.Area.GatewayHome];
            transform.position = loc.position;
            transform.rotation = loc.rotation;
        }

        void ResponseInstructionBegin(BaseballEventMessage message)
        {
            // The message payload is expected to be the whole scene data, and the current at-bat
            // is read from it.
            BaseballSceneData sceneData = message.data as BaseballSceneData;
            BaseballSceneAtBatData data = sceneData.CurrentAtBatData;
            if (data.SwitchPlayer.TeamSide == ConstBaseballCommon.TeamSide.Home && role == ConstBaseballScene.Role.ManagerVisitor)
            {
                // 表の代打時、ビジターマネージャーは呼ばない
                return;
            }
            else if (data.SwitchPlayer.TeamSide == ConstBaseballCommon.TeamSide.Visitor && role == ConstBaseballScene.Role.ManagerHome)
            {
                // 裏の代打時、ホームマネージャーは呼ばない
                return;
            }

            // 野手交代の場合、ファーストかサードの代打準備位置に移動させる
            ConstBaseballScene.Area switchPlayerLocation = ConstBaseballScene.Area.None;
            // A fielder switch sends the home manager to the third-base spot and the visitor
            // manager to the first-base spot. Any other switch sends home to the home spot and
            // visitor to the dugout spot.
            if (data.SwitchType == ConstBaseballScene.SwitchType.Fielder)
            {
                switchPlayerLocation = (role == ConstBaseballScene.Role.ManagerHome) ? ConstBaseballScene.Area.SwitchManager_Third : ConstBaseballScene.Area.SwitchManager_First;
            }
            else
            {
                switchPlayerLocation = (role == ConstBaseballScene.Role.ManagerHome) ? ConstBaseballScene.Area.SwitchManager_Home : ConstBaseballScene.Area.SwitchManager_Dug;
            }
            BaseballLocationBasedService.Data loc = BaseballPlaybackEngine.Instance.locations[switchPlayerLocation];
            // If no location is registered for the chosen area, the manager keeps its current
            // transform, and the call-out animation below still plays.
            if (loc != null)
            {
                transform.position = loc.position;
                transform.rotation = loc.rotation;
            }

            if (data.SwitchType == ConstBaseballScene.SwitchType.Fielder)
            {
                animator.CrossFade(ConstAnimatorStateName.ManagerSwitingCallFielder, 0f);
                // For a fielder switch the home manager gets a second zero-length cross-fade in
                // the same call, which takes the place of the shared fielder call state.
                if (role == ConstBaseballScene.Role.ManagerHome)
                    animator.CrossFade(ConstAnimatorStateName.ManagerSwitingCallFielderHome, 0f);
            }
            else
            {
                animator.CrossFade(ConstAnimatorStateName.ManagerSwitingCall, 0f);
            }
            // Updating with zero delta applies the new state at once without advancing time, so
            // the pose is correct on the same frame as the move.
            animator.Update(0f);
        }

        void ResponseCutSceneBegin(BaseballEventMessage message)
        {
            var m = message as BaseballCutSceneBeginEventMessage;
            if (m != null)
            {
                StartCoroutine(CoOverrideCutSceneAnimationClip(m, role, null));
            }
        }
    }
}
