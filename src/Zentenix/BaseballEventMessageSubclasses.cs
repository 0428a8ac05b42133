/*
 * Defines payload messages for baseball playback events. Each is a subclass of
 * BaseballEventMessage that passes one fixed MessageType to the base constructor, so a receiver
 * can branch on the type and then read the subclass's data. Most keep their data in properties
 * with private setters, set once in the constructor. The visual, animator, umpire-call, camera,
 * warmup, ground and next-scene messages instead use public fields that stay writable after
 * construction. Only the release-bat message hands a sender GameObject to the base, and the
 * parameterless next-scene constructor reads the playback engine singleton, so that instance and
 * its scene data must already exist.
 */
using UnityEngine;

namespace Zentenix
{
    public class BaseballGameSpeedEventMessage : BaseballEventMessage
    {
        public float speed { get; private set; }

        /// <summary>
        /// The speed is stored as given; nothing here checks its range or sign.
        /// </summary>
        public BaseballGameSpeedEventMessage(float s)
            : base(MessageType.GameSpeed)
        {
            speed = s;
        }
    }

    public class BaseballPlaySceneDirectlyEventMessage : BaseballEventMessage
    {
        public int sceneId { get; private set; }

        /// <summary>
        /// The id is stored without any validation.
        /// </summary>
        public BaseballPlaySceneDirectlyEventMessage(int id)
            : base(MessageType.ScenePlay)
        {
            sceneId = id;
        }
    }

    public class BaseballReleaseBatEventMessage : BaseballEventMessage
    {
        public BaseballSceneAtBatData atbatData { get; private set; }

        public float floatParameter { get; private set; }

        /// <summary>
        /// Bundles the at-bat data with a float and the sending object; d is stored as passed with
        /// no null check.
        /// </summary>
        public BaseballReleaseBatEventMessage(BaseballSceneAtBatData d, float f, GameObject sender)
            : base(MessageType.ReleaseBat, sender)
        {
            atbatData = d;
            floatParameter = f;
        }
    }

    public class BaseballNotifyThrowBallEventMessage : BaseballEventMessage
    {
        public Vector3 position { get; private set; }

        public BaseballNotifyThrowBallEventMessage(Vector3 p)
            : base(MessageType.NotifyThrowBall)
        {
            position = p;
        }
    }

    public class BaseballTerminateCameraMovementEventMessage : BaseballEventMessage
    {
        public Baseball.ConstBaseballScene.Role role { get; private set; }

        public BaseballTerminateCameraMovementEventMessage(Baseball.ConstBaseballScene.Role role)
            : base(MessageType.TerminateCameraMovement)
        {
            this.role = role;
        }
    }

    public class BaseballVisualSettingEventMessage : BaseballEventMessage
    {
        /// <summary>
        /// These six flags start false because the constructor sets none; the sender sets the ones
        /// that apply after creating the message.
        /// </summary>
        public bool batterSwitched;
        public bool catcherSwitched;
        public bool filederSwitched;
        public bool pitcherSwitched;
        public bool runnerSwitched;
        public bool coachSwitched;

        public BaseballVisualSettingEventMessage()
            : base(MessageType.VisualSetting)
        {
        }
    }

    public class BaseballAnimatorSettingEventMessage : BaseballEventMessage
    {
        /// <summary>
        /// As with the visual message, these flags begin false and are set after construction; only
        /// sceneData comes from the constructor.
        /// </summary>
        public bool batterUpdated;
        public bool catcherUpdated;
        public bool pitcherUpdated;
        public bool umpireUpdated;
        public bool fielderUpdated;
        public BaseballSceneData sceneData;

        public BaseballAnimatorSettingEventMessage(BaseballSceneData data)
            : base(MessageType.AnimatorSetting)
        {
            sceneData = data;
        }
    }

    public class BaseballNotifyCallUmpireEventMessage : BaseballEventMessage
    {
        /// <summary>
        /// Exactly one of baseId and catchPosId carries data. Each constructor fills one and sets
        /// the other to its sentinel, BaseId.Invalid or PosId.None, so a receiver can tell which
        /// form was used by checking for the sentinel.
        /// </summary>
        public ConstBaseballCommon.BaseId baseId;
        public ConstBaseballCommon.PosId catchPosId;
        public ConstBaseballCommon.RunnerResultType result;

        /// <summary>
        /// Base form: the call is tied to a base, and catchPosId is set to None.
        /// </summary>
        public BaseballNotifyCallUmpireEventMessage(ConstBaseballCommon.BaseId baseId,
            ConstBaseballCommon.RunnerResultType result)
            : base(MessageType.NotifyCallUmpire)
        {
            this.baseId = baseId;
            catchPosId = ConstBaseballCommon.PosId.None;
            this.result = result;
        }

        /// <summary>
        /// Position form: the call is tied to the catching position, and baseId is set to Invalid.
        /// </summary>
        public BaseballNotifyCallUmpireEventMessage(ConstBaseballCommon.PosId posId,
            ConstBaseballCommon.RunnerResultType result)
            : base(MessageType.NotifyCallUmpire)
        {
            baseId = ConstBaseballCommon.BaseId.Invalid;
            catchPosId = posId;
            this.result = result;
        }
    }

    public class BaseballEventCameraEventMessage : BaseballEventMessage
    {
        
        public Baseball.ConstBaseballScene.Role target;
        
        public Baseball.ConstBaseballScene.SwitchType switchType;
        
        public BaseballEventCameraEventMessage(Baseball.ConstBaseballScene.Role target, Baseball.ConstBaseballScene.SwitchType switchType)
            : base(MessageType.EventCamera)
        {
            this.target = target;
            this.switchType = switchType;
        }
    }

    public class BaseballWarmupEventMessage : BaseballEventMessage
    {
        
        public Baseball.ConstBaseballScene.Role target;
        
        public BaseballWarmupEventMessage(Baseball.ConstBaseballScene.Role target) : base(MessageType.Warmup)
        {
            this.target = target;
        }
    }

    public class BaseballHighresStadiumGroundEventMessage : BaseballEventMessage
    {
        public bool enable;

        public BaseballHighresStadiumGroundEventMessage(bool enable) : base(MessageType.HighresStadiumGround)
        {
            this.enable = enable;
        }
    }

    public class BaseballNextSceneEventMessage : BaseballEventMessage
    {
        public BaseballSceneAtBatData atbatData;

        /// <summary>
        /// Takes CurrentAtBatData from BaseballPlaybackEngine.Instance at the moment of
        /// construction, so a later reassignment of the engine's current at-bat does not change
        /// this field. Member access on a null instance or null scene data throws here.
        /// </summary>
        public BaseballNextSceneEventMessage()
            : base(MessageType.NextSceneEvent)
        {
            atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
        }

        /// <summary>
        /// Uses the given data instead of reading the engine, so this form does not touch the
        /// singleton.
        /// </summary>
        public BaseballNextSceneEventMessage(BaseballSceneAtBatData data)
            : base(MessageType.NextSceneEvent)
        {
            atbatData = data;
        }
    }
}
