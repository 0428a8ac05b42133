/*
 * Drives a ball along precomputed paths instead of physics, handing the motion itself to a
 * BaseballPrecomputedBallController. Incoming messages are routed through responseCallback. A
 * batted impact with precomputed data starts Batted from the animated reference ball's position,
 * ThrowTo starts a throw from the ball's current spot, and the hold methods attach the ball to a
 * glove or bare hand. Update advances the controller each frame and, once a started movement ends,
 * sends a single arrival message to the receiver or handles a home run. grabbedStep and
 * grabbedSeconds track how long the ball sat in a glove before it was thrown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.Baseball;

namespace Zentenix
{
    public class BaseballPrecomputedBall : BaseballAbstractBall
    {
        private MeshRenderer meshRenderer;
        private GameObject   referenceObject;
        private BaseballPrecomputedBallController ballController = null;

        private Vector3 totalEnd;
        private float elapsedSeconds;
        private float endSeconds;

        private Define.Player.RightAndLeft throwsType;
        private int currentMovementIndex;

        /// <summary>
        /// Filled in Start. Message types without an entry are ignored by OnReceiveEventMessage,
        /// and StandBy shares the Reposition handler.
        /// </summary>
        protected Dictionary<BaseballEventMessage.MessageType, Action<BaseballEventMessage>> responseCallback { get; private set; }

        /// <summary>タッグアップ有無用フラグ</summary>
        private bool isTagupPlay = false;
        /// <summary>カメラ切り替え時の遅延時間(秒)</summary>
        private float tagupCameraDelaySecond = 0.0f;

        private bool isBatted = false;
        /// <summary>
        /// Holds 0 after reposition and 1 from the first glove hold, while grabbedSeconds counts up
        /// each frame; it becomes 2 after ThrowTo. Only ResponseReposition sets it back to 0.
        /// </summary>
        private int grabbedStep = 0;
        private float grabbedSeconds = 0.0f;

        /// <summary>
        /// False while a movement started by Batted or ThrowTo still owes its arrival message;
        /// Update sets it back to true after sending that message once.
        /// </summary>
        private bool dontSendMessage = true;

        private List<IntervalMovement> intervalMovementList = new List<IntervalMovement>();

        void Awake()
        {
            // Created in Awake so the controller exists before Update first runs.
            ballController = new BaseballPrecomputedBallController(gameObject);
        }

        void Start()
        {
            responseCallback = new Dictionary<BaseballEventMessage.MessageType, Action<BaseballEventMessage>>();
            responseCallback.Add(BaseballEventMessage.MessageType.StandBy, ResponseReposition);
            responseCallback.Add(BaseballEventMessage.MessageType.Reposition, ResponseReposition);
            responseCallback.Add(BaseballEventMessage.MessageType.ReleaseBall, ResponseReleaseBall);
            responseCallback.Add(BaseballEventMessage.MessageType.ReleaseWarmupBall, ResponseReleaseBall);

            responseCallback.Add(BaseballEventMessage.MessageType.CatchBall, ResponseCatchBall);
            responseCallback.Add(BaseballEventMessage.MessageType.ImpactBall, ResponseImpactBall);
            responseCallback.Add(BaseballEventMessage.MessageType.FieldingBallBegin, ResponseFieldingBallBegin);

            meshRenderer = GetComponent<MeshRenderer>();
            referenceObject = GameObject.Find("BaseballAnimatedBall");

            // Needs meshRenderer, so it must come after GetComponent.
            ToSleep();
        }

        void Update()
        {
            // Advanced every frame; while the controller is in its DontMove state this call does
            // nothing.
            ballController.Movement(Yto3Time.deltaTime);

            if (isUpdating == true)
            {
                // isUpdating is only ever cleared here, never set. So when a hold method sets it
                // while the controller is idle, it lasts only until the next frame.
                isUpdating = ballController.IsMoving;
            }

            if (this.grabbedStep == 1)
            {
                grabbedSeconds += Yto3Time.deltaTime;
            }

            // Fires once per movement, on the first frame after the controller stops.
            if (isUpdating == false && dontSendMessage == false)
            {
                this.SendEventMessage();
                dontSendMessage = true;
            }

            UpdateCheerHit();
        }

        #region 公開用メソッド

        public override void ToSleep()
        {
            isUpdating = false;
            meshRenderer.enabled = false;
            shadowCast = false;
            ResetCheerHit();
        }

        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            if (responseCallback.ContainsKey(message.message) == true)
            {
                responseCallback[message.message](message);
            }
        }

        private void ResponseReposition(BaseballEventMessage message)
        {
            // 最初の配置
            (gameObject.transform).localPosition = Vector3.zero;
            (gameObject.transform).localRotation = Quaternion.identity;
            ToSleep();

            // Reset here so the next glove hold restarts the grab timer.
            grabbedStep = 0;
        }

        private void ResponseReleaseBall(BaseballEventMessage message)
        {
            ToSleep();
        }

        private void ResponseCatchBall(BaseballEventMessage message)
        {

        }

        private void ResponseImpactBall(BaseballEventMessage message)
        {
            var at = message.GetUserData<BaseballSceneAtBatData>();

            // Cleared on every impact and set again only for a precomputed batted ball.
            isForceLook = false;

            if (at.SceneType == ConstBaseballScene.SceneType.Batted)
            {
                var firstAction = BaseballSceneQuery.GetFirstAction(at);

                // The ball moves here only for a batted scene that has a first action, is not
                // physics-based and has precomputed data enabled.
                if (firstAction != null && IsPhysicalbased(at) == false)
                {
                    var currentBattedBall = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBall;

                    if (currentBattedBall != null && BaseballSceneQuery.IsPrecomputedEnable(currentBattedBall))
                    {
                        var targetPos = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
                        // Straight-line distance from the origin selects the movement parameters,
                        // e.g. a target at (30, 0, 40) gives 50.
                        var targetDistance = targetPos.magnitude;
                        var mp = currentBattedBall.GetMovementParameter(targetDistance);

                        isForceLook = currentBattedBall.catchStoppedBall;

                        Batted(targetPos, mp, firstAction.m_throwPlayerPosId.ToRole(), currentBattedBall.bounceOffWall);

                        NotifyPlayingSeconds(transform.position, targetPos);

                        SetupCheerHit(at);

                        if (at.IsTagUpPlay)
                        {
                            isTagupPlay = true;
                            // For example, a 4 second flight gives a 2 second delay.
                            tagupCameraDelaySecond = mp.totalSeconds * 0.5f;// カメラ移動なし
                        }
                        else
                        {
                            isTagupPlay = false;
                            tagupCameraDelaySecond = 0.0f;
                        }
                    }
                }
            }
        }

        private void ResponseFieldingBallBegin(BaseballEventMessage message)
        {
        }

        /// <summary>
        /// サイコロの結果により打球移動
        /// </summary>
        private void Batted(Vector3 target, MovementParameter param, ConstBaseballScene.Role receiver, bool boundOffWall)
        {
            isBatted = true;
            isUpdating = true;
            dontSendMessage = false;

            Receiver = receiver;
            meshRenderer.enabled = true;
            var start = referenceObject.transform.position;
            // A ball off the wall may first travel to a raycast reflection point; otherwise it
            // goes straight to the target.
            var targetList = (boundOffWall == true) ? GetTargetList(start, target) : new List<Vector3>() { target };
            // Passing true makes the controller play the fair/foul call at the first bounce.
            ballController.MoveTo(start, targetList, param.Seconds, true);
        }

        /// <summary>
        /// 指定座標に投げ込む処理
        /// </summary>
        public override void ThrowTo(Vector3 target, MovementParameter param, ConstBaseballScene.Role receiver)
        {
            isBatted = false;
            isUpdating = true;
            dontSendMessage = false;

            Receiver = receiver;
            meshRenderer.enabled = true;
            // Throws start from wherever the ball currently is, such as in a hand, rather than
            // from the reference ball.
            var start = transform.position;
            var targetList = GetTargetList(start, target);
            ballController.MoveTo(start, targetList, param.Seconds, false);

            // Setting 2 stops grabbedSeconds from counting and keeps a later glove hold from
            // restarting it before the next reposition.
            grabbedStep = 2;

            BaseballCameraObserver.Instance.ThrowingDirection = (target - start).normalized;
        }

        /// <summary>
        /// The role is ignored. The result is the controller's remaining horizontal time compared
        /// with seconds, or false without a controller.
        /// </summary>
        public override bool LessReachRemainingSeconds(float seconds, ConstBaseballScene.Role role)
        {
            if (ballController != null)
            {
                return ballController.LessReachRemainingSeconds(seconds);
            }

            return false;
        }

        public override void HoldInGloveHand(BaseballPlayerEquipment equipment, Define.Player.RightAndLeft throwsType)
        {
            this.throwsType = throwsType;
            var position = (this.throwsType == Define.Player.RightAndLeft.RIGHT) ? BaseballPlayerEquipment.BodyParts.GLOVE_RIGHT : BaseballPlayerEquipment.BodyParts.GLOVE_LEFT;
            if (equipment.Connect(gameObject, position) == true)
            {
                transform.localPosition = GetGroveJointPosition(this.throwsType != Define.Player.RightAndLeft.RIGHT);
                meshRenderer.enabled = true;
                isUpdating = true;
                shadowCast = false;

                // Only the first glove hold after a reposition starts the timer; later holds keep
                // the running count.
                if (grabbedStep == 0)
                {
                    grabbedStep = 1;
                    grabbedSeconds = 0.0f;
                }
            }
        }

        public override void HoldInBareHand(BaseballPlayerEquipment equipment, Define.Player.RightAndLeft throwsType)
        {
            this.throwsType = throwsType;
            var position = (this.throwsType == Define.Player.RightAndLeft.RIGHT) ? BaseballPlayerEquipment.BodyParts.BARE_RIGHT : BaseballPlayerEquipment.BodyParts.BARE_LEFT;
            if (equipment.Connect(gameObject, position) == true)
            {
                transform.localPosition = GetJointPosition(this.throwsType != Define.Player.RightAndLeft.RIGHT);
                meshRenderer.enabled = true;
                isUpdating = true;
                shadowCast = false;
            }
        }

        /// <summary>
        /// Outputs are zeroed first so they are defined even when false is returned.
        /// </summary>
        public override bool TryGetPredictivePoint(out Vector3 point, out float seconds)
        {
            point = Vector3.zero;
            seconds = 0;

            if (ballController != null)
            {
                return ballController.TryGetPredictivePoint(out point, out seconds);
            }

            return false;
        }

        private void ChangeTagupCamera()
        {
            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.StartTagupCamera, null));
            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Camera, new BaseballEventMessage(BaseballEventMessage.MessageType.StartTagupCamera, null));
            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Camera, new BaseballEventMessage(BaseballEventMessage.MessageType.EndTagupCamera, null), 0.75f);
        }
        public override string GetDebugString()
        {
            if (isUpdating)
            {
                return string.Format("ON  : Prb Grabbed Seconds[ {0} ]", this.grabbedSeconds);
            }
            else
            {
                return string.Format("OFF : Prb Grabbed Seconds[ {0} ]", this.grabbedSeconds);
            }
        }
        #endregion 公開用メソッド

        /// <summary>
        /// Returns either [reflection point, target] or just [target].
        /// </summary>
        private List<Vector3> GetTargetList(Vector3 start, Vector3 target)
        {
            var result = new List<Vector3>();

            var cameraReflectionCalcDegree = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.reflectionCalcDegree;
            // An x of exactly 0 counts as the right side.
            var isRight = (target.x >= 0.0f);
            // Both ends are lifted to y = 1 so the ray runs level, one unit above the ground.
            var actualStart = new Vector3(start.x, 1.0f, start.z);
            var actualEnd = new Vector3(target.x, 1.0f, target.z);
            Vector3 reflectionPos = Vector3.zero;
            if (TryGetReflectionPosition(out reflectionPos, actualStart, actualEnd, isRight, cameraReflectionCalcDegree))
            {
                result.Add(reflectionPos);
            }
            result.Add(target);

            return result;
        }

        private bool TryGetReflectionPosition(out Vector3 result, Vector3 start, Vector3 target, bool right, float degree)
        {
            var forward = (target - start).normalized;
            // The ray is turned about the vertical axis by degree, in opposite directions for each
            // side, e.g. by -10 degrees for a right-side target when degree is 10.
            forward = (right == true) ? (Quaternion.Euler(0.0f, -degree, 0.0f)) * forward : (Quaternion.Euler(0.0f, degree, 0.0f)) * forward;
            // Only terrain colliders within 200 units are hit; a miss adds no reflection point.
            var maxDistance = 200.0f;
            var terrainColliderLayer = LayerMask.GetMask("Terrain Collider");
            RaycastHit rh;

            if (Physics.Raycast(start, forward, out rh, maxDistance, terrainColliderLayer) == true)
            {
                result = rh.point;
                return true;
            }
            else
            {
                result = Vector3.zero;
                return false;
            }
        }

        private void SendEventMessage()
        {
            // A home run ends by putting the ball to sleep, with NotifyHR called only for a batted
            // ball that has a valid receiver. Other results send a catch message naming the
            // receiver to both the field player and camera layers.
            var at = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;

            if (BaseballSceneQuery.IsHR(at.BattedResultInfo) == true)
            {
                if (isBatted == true && Receiver != ConstBaseballScene.Role.Invalid)
                {
                    NotifyHR();
                }
                ToSleep();
            }
            else if (BaseballMessageManager.Instance != null && Receiver != ConstBaseballScene.Role.Invalid)
            {
                BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballCatchThrowingBallEventMessage(Receiver));
                BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Camera, new BaseballCatchThrowingBallEventMessage(Receiver));
            }
        }

        #region inner class

        private class IntervalMovement
        {
            public Vector3 start;
            public Vector3 end;
            public float totalSeconds;
            public float euler;
        }
        #endregion inner class
    }
}
