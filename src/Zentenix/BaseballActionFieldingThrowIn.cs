/*
 * Runs one fielder's throw-in action from state entry until the throw animation ends. OnEnter
 * picks the target point, either toward the relay catcher or from the throwing data alone. It then
 * chooses how to animate the throw. Outfielders, and any throw with no shared animation
 * parameters, use a fixed throw clip with root-rotation matching. Other throws use the first
 * shared parameter. Animation events arrive later through ReceiveEventMessage: GrabSwitch moves
 * the ball to the bare hand, and ThrowBall releases it at the stored target. OnUpdate switches to
 * the BeLazy state once the clip stops playing.
 */
using Zentenix;
using UnityEngine;

namespace Zentenix
{
public class BaseballActionFieldingThrowIn : BaseballActionState
{
    /// <summary>
    /// Set in OnEnter and kept so that the later ThrowBall event throws at the same point the
    /// animation was turned toward.
    /// </summary>
    private Vector3 targetPosition;
    /// <summary>
    /// Hash of the throw animator state; OnUpdate leaves this action as soon as IsAnimating reports
    /// this state is no longer playing.
    /// </summary>
    private int nameHash;

    public BaseballActionFieldingThrowIn()
    {
    }

    public override void OnEnter()
    {
        if (Context.property.ActionList.CurrentThrowingData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Relay)
        {
            ConstBaseballCommon.PosId relayTargetPosId = Context.property.ActionList.CurrentThrowingData.m_catchPlayerPosId;
            var relayTarget = BaseballObjectRepository.Instance.Get(relayTargetPosId.ToRole());
            Vector3 relayTargetPosition = relayTarget.transform.position;
            // For a relay, the target is computed from the fielder's position toward the relay
            // catcher's current position. It is also published as CurrentRelayPosition in the
            // shared persistent data.
            targetPosition = Context.property.ActionList.GetThrowingTargetPosition(Context.transform.position, relayTargetPosition);

            BaseballPlaybackEngine.Instance.persistentData.CurrentRelayPosition = targetPosition;
        }
        else
        {
            targetPosition = Context.property.ActionList.GetThrowingTargetPosition(Context.transform.position);
        }


        Vector3 forward = Context.transform.position.FlattenDirection(targetPosition);
        float forwardMagnitude = Context.transform.position.FlattenSqrMagnitude(targetPosition);

        var playerPosId = Context.behavior.role.ToPosId();

        var throwFrames = BaseballPlaybackEngine.Instance.persistentData.CurrentAnimationParameter;


        // 外野手は送球のアニメーションがコードで決められている？
        if (BaseballSceneQuery.GetPositionAreaType(playerPosId) == ConstBaseballCommon.PositionAreaType.Outfield ||
            throwFrames == null)
        {
            var param = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData;
            float threshold = param.throwingDirThreshold;

            var fieldingDirection = GetFieldingDirection(Context.transform.forward, Context.transform.right, forward, threshold);

            bool requestAnimationMatching = false;
            // Only the four listed direction results select FieldingThrowOT and request matching;
            // any other result leaves nameHash as it was and crossfades to it without matching.
            switch (fieldingDirection)
            {
                case FieldingDirection.Forward:
                case FieldingDirection.Backward:
                case FieldingDirection.Right:
                case FieldingDirection.Left:
                    nameHash = ConstAnimatorStateName.FieldingThrowOT;
                    requestAnimationMatching = true;
                    break;
                default:
                    break;
            }

            animator.CrossFade(nameHash, .3f);

            if (requestAnimationMatching)
            {
                SetMatchTarget(
                    nameHash,
                    () =>
                    {
                        const float startNormalizedTime = 0.0f;
                        const float endNormalizedTime = 0.15f;
                        const AvatarTarget targetBodyPart = AvatarTarget.Root;
                        var targetPosition = Vector3.zero;
                        var targetRotation = Quaternion.LookRotation(forward);
                        // The position weight is zero and the rotation weight is one. Only the
                        // root's rotation is matched, so the body faces the flattened throw
                        // direction over the first 15% of the clip, and Vector3.zero as the target
                        // position has no effect.
                        var weightMask = new MatchTargetWeightMask(new Vector3(0.0f, 0.0f, 0.0f), 1.0f);
                        animator.MatchTarget(targetPosition, targetRotation, targetBodyPart, weightMask, startNormalizedTime, endNormalizedTime);
                    });
            }
        }
        else
        {
            // Infield throws with shared parameters use the first parameter entry; the state hash
            // returned here is what OnUpdate waits on.
            this.nameHash = this.SetupSharedThrowAnimation(throwFrames[0], forward);
        }
    }

    public override void OnUpdate(float deltaTime)
    {
        if (!IsAnimating(nameHash))
        {
            // The throw clip has finished, so the fielder blends into the wait-on-base pose before
            // handing control to BeLazy.
            animator.CrossFade(ConstAnimatorStateName.FieldingOnWaitBase, 0.1f);
            ChangeState(BeLazy);
        }
    }

    public override void OnLeave()
    {
    }


    public override void ReceiveEventMessage(BaseballEventMessage message)
    {
        if (message.message == BaseballEventMessage.MessageType.GrabSwitch)
        {
            var ball = BallBehavior;
            if (ball != null)
            {
                ball.HoldInBareHand(Context.equipment, Context.behavior.appearanceData.ThrowsType);
            }
        }
        // 実際に送球している
        else if (message.message == BaseballEventMessage.MessageType.ThrowBall)
        {
            ThrowTo(targetPosition, Context.property.ActionList.CurrentThrowingData);

            SignalThrowingToCamera(targetPosition);
        }
    }

}
}
