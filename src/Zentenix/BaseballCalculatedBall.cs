/*
 * Simulates a thrown or batted baseball as a point moving along a simple ballistic path. A start
 * point, an end point and a flight time become a constant horizontal velocity plus a starting
 * vertical speed, and Step adds gravity and ground bounces each frame until the time runs out.
 * Event messages drive its life: StandBy and Reposition reset it and load the current at-bat data,
 * ImpactBall launches a batted flight from the animated reference ball, and ThrowTo launches a
 * fielder's throw. When a flight ends, it either handles a home run or tells the fielder and
 * camera layers about the catch. The hold methods attach it to a glove or bare hand and stop the
 * simulation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Baseball;

namespace Zentenix
{
    public class BaseballCalculatedBall : BaseballAbstractBall
    {
        /// <summary>
        /// Radius in world units, used as the floor for the ball's height, so the ball's centre
        /// never drops below this value.
        /// </summary>
        public const float BALL_RADIUS = 0.03f;
        /// <summary>
        /// Default share of vertical speed kept after a ground bounce: a ball falling at 10 units/s
        /// comes back up at 5.5.
        /// </summary>
        public const float BALL_BOUND_RESTITUTION = 0.55f;

        /// <summary>
        /// Restitution for the current flight; MoveTo resets it to the default and may replace it
        /// for throws that bounce.
        /// </summary>
        private float m_fBoundRestitution = BALL_BOUND_RESTITUTION;

        private MeshRenderer meshRenderer;
        /// <summary>
        /// Looked up by name in Start; batted flights start from its position.
        /// </summary>
        private GameObject referenceObject;

        /// <summary>
        /// End points of the current flight; Step snaps the ball to end once the flight time is
        /// reached.
        /// </summary>
        private Vector3 start;
        private Vector3 end;
        /// <summary>
        /// The current velocity, despite the name: x and z stay constant during a flight, while y
        /// loses gravity each frame and flips sign on bounces.
        /// </summary>
        private Vector3 force;
        /// <summary>
        /// Target kept for TryGetPredictivePoint, paired with endSeconds.
        /// </summary>
        private Vector3 totalEnd;

        private float eulerSpeed;

        /// <summary>
        /// True only while Step is moving a flight forward; holding the ball or sleeping clears it.
        /// </summary>
        private bool isCalculating = false;

        private float m_fTotalSeconds;
        private float m_fElapsedSeconds;
        /// <summary>
        /// Time from launch to the top of the arc, used as the tag-up camera delay.
        /// </summary>
        private float m_fHighestSeconds;

        private float endSeconds;

        private Define.Player.RightAndLeft throwsType = Define.Player.RightAndLeft.Right;

        /// <summary>
        /// Bounces so far in the current flight; MoveTo resets it, and it limits the fair-call and
        /// smoke effects.
        /// </summary>
        private int m_nBoundTimes = 0;
        /// <summary>
        /// Planned bounce count for a throw; ThrowTo sets it before MoveTo reads it.
        /// </summary>
        private int m_nThrowBoundTimes = 0;

        private bool isTagupPlay = false;

        private float tagupCameraDelaySecond = 0.0f;

        private bool isBatted = false;

        private int grabbedStep = 0; // 0:none, 1:grabbed, 2:thrown
        /// <summary>
        /// Seconds since the ball first went into a glove; it only counts while grabbedStep is 1
        /// and is shown by GetDebugString.
        /// </summary>
        private float grabbedSeconds = 0;

        private BaseballSceneAtBatData atbatData;

        protected Dictionary<BaseballEventMessage.MessageType, Action<BaseballEventMessage>> responseCallback { get; private set; }

        void Awake()
        {

        }

        // Use this for initialization
        void Start()
        {
            // StandBy and Reposition share one reset handler, and both release messages only hide
            // the ball; message types not added here are ignored.
            responseCallback = new Dictionary<BaseballEventMessage.MessageType, Action<BaseballEventMessage>>();
            responseCallback.Add(BaseballEventMessage.MessageType.StandBy, ResponseReposition);
            responseCallback.Add(BaseballEventMessage.MessageType.Reposition, ResponseReposition);
            responseCallback.Add(BaseballEventMessage.MessageType.ReleaseBall, ResponseReleaseBall);
            responseCallback.Add(BaseballEventMessage.MessageType.ReleaseWarmupBall, ResponseReleaseBall);
            responseCallback.Add(BaseballEventMessage.MessageType.CatchBall, ResponseCatchBall);
            responseCallback.Add(BaseballEventMessage.MessageType.ImpactBall, ResponseImpactBall);
            responseCallback.Add(BaseballEventMessage.MessageType.FieldingBallBegin, ResponseFieldingBallBegin);
            responseCallback.Add(BaseballEventMessage.MessageType.FieldingBeginOverview, ResponseFieldingBeginOverview);

            meshRenderer = GetComponent<MeshRenderer>();
            referenceObject = GameObject.Find("BaseballAnimatedBall");
            // The ball starts hidden and idle until a flight or hold activates it.
            ToSleep();
        }

        void Update()
        {
            Step();

            if (grabbedStep == 1)
            {
                // Counts only between the first glove catch and the next throw.
                grabbedSeconds += Yto3Time.deltaTime;
            }

            UpdateCheerHit();
        }

        /// <summary>
        /// Moves an active flight forward by one frame. On the frame the elapsed time reaches the
        /// total, the ball snaps to end and isCalculating turns false inside this same call, so the
        /// arrival branch below runs once per flight; later calls return early.
        /// </summary>
        private void Step()
        {
            if(!isCalculating)
            {
                return;
            }

            float fDeltaTime = Yto3Time.deltaTime;

            m_fElapsedSeconds += fDeltaTime;

            if(isTagupPlay)
            {
                // Counts down from the time to the top of the arc, so the tag-up camera starts
                // when the ball peaks.
                tagupCameraDelaySecond -= fDeltaTime;
                if(tagupCameraDelaySecond <= 0.0f)
                {
                    ChangeTagupCamera();
                    isTagupPlay = false;
                    tagupCameraDelaySecond = 0.0f;
                }
            }

            if(m_fElapsedSeconds >= m_fTotalSeconds)
            {
                // Clamps elapsed time so getRemainingSeconds returns zero after arrival.
                m_fElapsedSeconds = m_fTotalSeconds;
                transform.position = end;
                isCalculating = false;
                shadowCast = false;
            }

            Vector3 p = transform.position;

            if(isCalculating)
            {
                // Simple Euler step: position moves with this frame's velocity before gravity
                // changes it.
                p.x += force.x * fDeltaTime;
                p.y += force.y * fDeltaTime;
                p.z += force.z * fDeltaTime;
                force.y += Physics.gravity.y * fDeltaTime;

                // Bounce: a ball falling at -8 with restitution 0.55 rebounds at 4.4. Any rebound
                // below 1 becomes a random 0.9 to 1.1, so the ball keeps hopping low instead of
                // rolling flat.
                if(p.y < BALL_RADIUS)
                {
                    p.y = BALL_RADIUS;
                    force.y = Mathf.Abs(force.y * m_fBoundRestitution);
                    // Runs before the bounce count goes up, so the first bounce is seen as count
                    // 0.
                    _checkBoundEffect(p);
                    if(force.y < 1.0f)
                    {
                        force.y = UnityEngine.Random.Range(0.9f, 1.1f);
                    }
                    ++m_nBoundTimes;
                }
                transform.position = p;
                // Spins about the ball's local x axis at eulerSpeed degrees per second.
                transform.Rotate(Vector3.right, eulerSpeed * fDeltaTime);
            }
            else
            {
                if(p.y < BALL_RADIUS)
                {
                    p.y = BALL_RADIUS;
                }
                transform.position = p;

                // On a home run, only a batted ball with a receiver sends the notice; the ball is
                // hidden in either case.
                if (BaseballSceneQuery.IsHR(atbatData.BattedResultInfo))
                {
                    if (isBatted && (Receiver != Baseball.ConstBaseballScene.Role.Invalid))
                    {
                        NotifyHR();
                    }
                    ToSleep();
                }
                else if(BaseballMessageManager.Instance != null && Receiver != Baseball.ConstBaseballScene.Role.Invalid)
                {
                    // Plays catch or fumble sounds only when the receiver is the fielder recorded
                    // as fielding the batted ball.
                    if (atbatData.BattedResultInfo.BattedBallPosId == Receiver.ToPosId())
                    {
                        if (atbatData.isFinePlay())
                        {
                            BaseballSeUtility.PlayWithAisac((int)Define.SoundAisac.SeAisacType.NaturalSoundBallInMitt);
                            BaseballSeUtility.PlayWithAisac((int)Define.SoundAisac.SeAisacType.NaturalSoundBallInGloveEnd);
                        }
                        else if (atbatData.isError())
                        {
                            BaseballSeUtility.PlayWithAisac((int)Define.SoundAisac.SeAisacType.NaturalSoundFumble);
                        }
                    }

                    // 捉球許可条件追加
                    bool isCatchStoppedBall = true;

                    // When the batted detail marks catchStoppedBall, the fielder layer is not told
                    // and ReceivedFielder stays Invalid, but the camera layer still gets the
                    // message.
                    if (isBatted && BaseballPlaybackEngine.Instance.persistentData.currentPrecompiledData.battedDetail != null)
                    {
                        isCatchStoppedBall = !BaseballPlaybackEngine.Instance.persistentData.currentPrecompiledData.battedDetail.catchStoppedBall;
                    }

                    if (isCatchStoppedBall)
                    {
                        BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballCatchThrowingBallEventMessage(Receiver));
                        ReceivedFielder = Receiver;
                    }
                    BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Camera, new BaseballCatchThrowingBallEventMessage(Receiver));
                }
            }
        }

        /// <summary>
        /// On the first bounce of a batted non-home-run hit, checks the fair call. On the first two
        /// bounces, it plays ground smoke, except on mobile, for balls fielded by the catcher, for
        /// bunts, and when the ray finds no ground collider.
        /// </summary>
        private void _checkBoundEffect(Vector3 vPos)
        {
            if (m_nBoundTimes == 0 && isBatted &&
                atbatData.BattedResultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Hit &&
                !atbatData.IsHR)
            {
                atbatData.CheckAndPlayFairCall(vPos);
            }

            if (!BaseballPlatform.IsMobile &&
                m_nBoundTimes < 2 &&
                atbatData.BattedResultInfo.BattedBallPosId != ConstBaseballCommon.PosId.Catcher &&
                !(BaseballSceneQuery.IsBunt(atbatData)) &&
                _isGround())
            {
                _playEffect("EffectSmokeGroundL_01_Lv");
            }
        }

        /// <summary>
        /// Hides the ball and stops both updating and simulation without moving it.
        /// </summary>
        public override void ToSleep()
        {
            isUpdating = false;
            isCalculating = false;
            this.meshRenderer.enabled = false;

            shadowCast = false;
            ResetCheerHit();
        }

        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            // Message types without a handler are ignored.
            if (responseCallback.ContainsKey(message.message))
            {
                responseCallback[message.message](message);
            }
        }

        /// <summary>
        /// Puts the ball back at its parent's origin, reloads the at-bat data for this play and
        /// clears the receiver and grab state.
        /// </summary>
        private void ResponseReposition(BaseballEventMessage message)
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;

            this.atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
            this.ReceivedFielder = Baseball.ConstBaseballScene.Role.Invalid;

            ToSleep();

            grabbedStep = 0;
        }

        private void ResponseReleaseBall(BaseballEventMessage message)
        {
            ToSleep();
        }

        private void ResponseCatchBall(BaseballEventMessage message)
        {
        }

        /// <summary>
        /// Launches a batted flight only in a fielding scene that has a first throwing action, is
        /// not physics-based, and has a current batted ball without a precomputed path. The flight
        /// time comes from battedBallSeconds, and the receiver is the player who makes that first
        /// throw.
        /// </summary>
        private void ResponseImpactBall(BaseballEventMessage message)
        {
            BaseballSceneAtBatData data = message.GetUserData<BaseballSceneAtBatData>();

            if (data.SceneType == Baseball.ConstBaseballScene.SceneType.Fielding)
            {
                BaseballSceneFielderThrowingInfoRawData thrown = BaseballSceneQuery.GetFirstAction(data);

                if ((thrown != null) && !IsPhysicalbased(data))
                {
                    BaseballBattedBallParameter.BattedDetail battedBall = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBall;
                    if (battedBall != null
                        && !BaseballSceneQuery.IsPrecomputedEnable(battedBall))
                    {
                        Vector3 target = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
                        Batted(target,
                            BaseballPlaybackEngine.Instance.persistentData.PlaytimeData.battedBallSeconds,
                            thrown.m_throwPlayerPosId.ToRole()
                            );

                        NotifyPlayingSeconds(transform.position, target);

                        SetupCheerHit(data);

                        if(data.IsTagUpPlay)
                        {
                            isTagupPlay = true;
                            // Tag-up camera waits until the ball reaches the top of its arc.
                            tagupCameraDelaySecond = m_fHighestSeconds;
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

        private void ResponseFieldingBeginOverview(BaseballEventMessage message)
        {
            BaseballSceneAtBatData data = message.GetUserData<BaseballSceneAtBatData>();

            if (data.isHomerun())
            {
                // Scales from the unit scale, so repeated overview messages on home runs
                // give the same scale.
                gameObject.transform.localScale = Vector3.one * BaseballPlaybackEngine.Instance.fieldingParameter.homerunData.battedBallScale;
            }
            else
            {
                // Non-home-run plays reset to unit scale.
                gameObject.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Shortens the flight by runningCatchOnBaseDelay and starts it from the animated reference
        /// ball, not from this ball's position.
        /// </summary>
        private void Batted(Vector3 target, float fTotalSeconds, Baseball.ConstBaseballScene.Role receiver)
        {
            isBatted = true;
            fTotalSeconds -= BaseballPlaybackEngine.Instance.persistentData.runningCatchOnBaseDelay;
            MoveTo(referenceObject.transform.position, target, fTotalSeconds, receiver);
        }

        /// <summary>
        /// Bounce count order: a short-bound situation flag forces 1, an over-the-target throwing
        /// error forces 2, and otherwise the count of planned bounces is used.
        /// </summary>
        public override void ThrowTo(Vector3 target, BaseballAbstractBall.MovementParameter param, Baseball.ConstBaseballScene.Role receiver)
        {
            isBatted = false;
            if((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_THROWING_SHORT_BOUND) != 0)
            {
                m_nThrowBoundTimes = 1;
            }
            else if(atbatData.IsErrorThrowOver)
            {
                m_nThrowBoundTimes = 2;
            }
            else
            {
                m_nThrowBoundTimes = param.bounds.Count;
            }
            MoveTo(transform.position, target, param.totalSeconds, receiver);
            // Reads the start field that MoveTo just set, so it must come after MoveTo.
            BaseballCameraObserver.Instance.ThrowingDirection = (target - start).normalized;
            // Stops the grab timer; HoldInGloveHand won't restart it until Reposition sets
            // grabbedStep back to 0.
            grabbedStep = 2;
        }

        /// <summary>
        /// In flight, true when the time left is within seconds: total 2, elapsed 1.5 and seconds
        /// 0.6 give true. After a flight, true only when role matches the fielder that received the
        /// ball.
        /// </summary>
        public override bool LessReachRemainingSeconds(float seconds, Baseball.ConstBaseballScene.Role role)
        {
            if (isCalculating)
            {
                return (m_fTotalSeconds - m_fElapsedSeconds) <= seconds;
            }

            if (role != global::Zentenix.Baseball.ConstBaseballScene.Role.Invalid)
            {
                return role == ReceivedFielder;
            }

            return false;
        }

        public override float getRemainingSeconds()
        {
            // Zero after a finished flight, because Step clamps elapsed to total.
            return (m_fTotalSeconds - m_fElapsedSeconds);
        }

        /// <summary>
        /// Sets who receives the ball and clears any earlier catch before the flight starts.
        /// </summary>
        public void MoveTo(Vector3 start, Vector3 end, float fTotalSeconds, Zentenix.Baseball.ConstBaseballScene.Role receiver)
        {
            this.Receiver = receiver;
            this.ReceivedFielder = Zentenix.Baseball.ConstBaseballScene.Role.Invalid;

            MoveTo(start, end, fTotalSeconds, 0.1f);
        }

        /// <summary>
        /// Works out the starting vertical speed. Batted balls use the precompiled velocity. Throws
        /// use g*T/2 + dy/T, the speed that reaches end.y after T seconds: T=1, dy=0 gives 4.905.
        /// </summary>
        private void MoveTo(Vector3 start, Vector3 end, float fTotalSeconds, float euler)
        {
            m_nBoundTimes = 0;
            m_fTotalSeconds = fTotalSeconds;
            m_fBoundRestitution = BALL_BOUND_RESTITUTION;
            float fDistance = Vector3Utility.FlattenMagnitude(start, end);

            // Keeps T positive so the divisions below and the check in InternalMoveTo never see
            // zero.
            if (m_fTotalSeconds < Mathf.Epsilon)
            {
                m_fTotalSeconds = 0.01f;
            }

            float fVY = 0f;
            if(isBatted)
            {
                fVY = BaseballPlaybackEngine.Instance.persistentData.currentPrecompiledData.ballVelocity.y;
            }
            else
            {
                float fDeltaY = end.y - start.y;
                fVY = 0.5f * Mathf.Abs(Physics.gravity.y) * m_fTotalSeconds + fDeltaY / m_fTotalSeconds;

                if (m_nThrowBoundTimes > 0)
                {
                    // One bounce on a short throw: the time splits 80/20 (95/5 with the
                    // short-bound flag). The first arc reaches y=0 at fVYTime, and restitution is
                    // the rebound speed needed to reach end.y in the pop-up time. For T=1,
                    // start.y=1.5, end.y=0.5: fVY=2.049, impact -5.799, pop-up 3.481, restitution
                    // 0.600, capped at 1.
                    if (m_nThrowBoundTimes == 1 && fDistance < BaseballPlaybackEngine.Instance.fieldingParameter.throwData.OutFielderNoBoundRange)
                    {
                        float fVYTime = m_fTotalSeconds * 0.8f;
                        float fPopUpTime = m_fTotalSeconds * 0.2f;
                        if((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_THROWING_SHORT_BOUND) != 0)
                        {
                            fVYTime = m_fTotalSeconds * 0.95f;
                            fPopUpTime = m_fTotalSeconds * 0.05f;
                        }
                        fVY = 0.5f * Mathf.Abs(Physics.gravity.y) * fVYTime + (-start.y) / fVYTime;
                        float fYVelocity = fVY + Physics.gravity.y * fVYTime;
                        float fPopUpYVelocity = 0.5f * Mathf.Abs(Physics.gravity.y) * fPopUpTime + end.y / fPopUpTime;

                        m_fBoundRestitution = Mathf.Abs(fPopUpYVelocity / fYVelocity);
                        if (m_fBoundRestitution > 1.0f)
                        {
                            m_fBoundRestitution = 1.0f;
                        }
                    }
                    else
                    {
                        // Other bouncing throws cut the launch speed so the ball lands short, then
                        // bounce with restitution 0.6.
                        if (atbatData.IsErrorThrowOver)
                        {
                            if (atbatData.getThrowingInfo(ConstBaseballCommon.ThrowingResult.ErrorOver).m_targetBaseId == ConstBaseballCommon.TargetBaseId.Second)
                            {
                                fVY *= 0.68f;
                            }
                            else
                            {
                                fVY *= BaseballCalculatedBall.BALL_BOUND_RESTITUTION;
                            }
                        }
                        else
                        {
                            // Launch speeds above 10 become a random 8.0 to 8.3; lower ones are
                            // cut to 70 to 80 percent.
                            if(fVY > 10)
                            {
                                fVY = UnityEngine.Random.Range(8.0f, 8.3f);
                            }
                            else
                            {
                                fVY *= UnityEngine.Random.Range(0.7f, 0.8f);
                            }
                        }
                        m_fBoundRestitution = 0.6f;
                    }
                }
            }

            totalEnd = end;
            endSeconds = m_fTotalSeconds;

            // Time to the top is vy/g: 4.905/9.81 gives 0.5 s; a zero or falling launch peaks at
            // once.
            if(fVY <= 0)
            {
                m_fHighestSeconds = 0.0f;
            }
            else
            {
                m_fHighestSeconds = fVY / Mathf.Abs(Physics.gravity.y);
            }

            InternalMoveTo(start, end, m_fTotalSeconds, 1, fVY);

            // Throws move one frame right away; batted flights wait for the next Update.
            if(!isBatted)
            {
                Step();
            }
        }

        /// <summary>
        /// Sets horizontal speeds so x and z reach end exactly at seconds, detaches the ball so the
        /// positions are in world space, and starts the simulation. Non-positive seconds only logs
        /// an error and leaves the state unchanged.
        /// </summary>
        private void InternalMoveTo(Vector3 start, Vector3 end, float seconds, float euler, float fVY)
        {
            // set parameter
            if (seconds > 0.0f)
            {
                float vx = (end.x - start.x) / seconds;
                float vz = (end.z - start.z) / seconds;
                float vy = fVY;
                this.start = start;
                this.end = end;
                this.force = new Vector3(vx, vy, vz);
                this.isUpdating = true;

                transform.parent = null;
                transform.position = start;

                this.eulerSpeed = euler;
                this.meshRenderer.enabled = true;

                isCalculating = true;
                shadowCast = true;

                m_fTotalSeconds = seconds;
                m_fElapsedSeconds = 0.0f;
            }
            else
            {
                Debug.LogError("invalid seconds.");
            }
        }

        /// <summary>
        /// The glove hand is opposite the throwing hand. If Connect fails, nothing changes. The
        /// grab timer starts only on the first glove hold after a reset.
        /// </summary>
        public override void HoldInGloveHand(BaseballPlayerEquipment equipment, Zentenix.Define.Player.RightAndLeft throwsType)
        {
            this.throwsType = throwsType;

            BaseballPlayerEquipment.BodyParts slot =
                this.throwsType == Define.Player.RightAndLeft.Right ? BaseballPlayerEquipment.BodyParts.LeftHand : BaseballPlayerEquipment.BodyParts.RightHand;

            if (equipment.Connect(gameObject, slot))
            {
                this.transform.localPosition = GetGroveJointPosition(this.throwsType != Define.Player.RightAndLeft.Right);
                this.meshRenderer.enabled = true;
                this.isUpdating = true;
                this.isCalculating = false;

                shadowCast = false;

                if(grabbedStep == 0)
                {
                    grabbedStep = 1;
                    grabbedSeconds = 0.0f;
                }
            }
        }

        /// <summary>
        /// The bare hand is the throwing hand; it does not touch the grab timer.
        /// </summary>
        public override void HoldInBareHand(BaseballPlayerEquipment equipment, Zentenix.Define.Player.RightAndLeft throwsType)
        {
            this.throwsType = throwsType;

            BaseballPlayerEquipment.BodyParts slot =
                this.throwsType == Define.Player.RightAndLeft.Right ? BaseballPlayerEquipment.BodyParts.RightHand : BaseballPlayerEquipment.BodyParts.LeftHand;

            if (equipment.Connect(gameObject, slot))
            {
                this.transform.localPosition = GetJointPosition(this.throwsType != Define.Player.RightAndLeft.Right);
                this.meshRenderer.enabled = true;
                this.isUpdating = true;
                this.isCalculating = false;

                shadowCast = false;
            }
        }

        /// <summary>
        /// Only reports during a flight; seconds is the whole flight time, not the time left.
        /// </summary>
        public override bool TryGetPredictivePoint(out Vector3 point, out float seconds)
        {
            point = Vector3.zero;
            seconds = 0.0f;

            if (isCalculating)
            {
                point = this.totalEnd;
                seconds = this.endSeconds;
                return true;
            }

            return false;
        }

        private void ChangeTagupCamera()
        {
            // Both the fielder and camera layers start the tag-up camera; the end message goes to
            // the camera layer with an extra 0.75f argument.
            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.StartTagupCamera, null));
            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Camera, new BaseballEventMessage(BaseballEventMessage.MessageType.StartTagupCamera, null));
            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Camera, new BaseballEventMessage(BaseballEventMessage.MessageType.EndTagupCamera, null), 0.75f);
        }

        public override string GetDebugString()
        {
            return string.Format("{0} : Cb Grabbed Seconds[ {1} ]",
                isUpdating ? "ON " : "OFF", grabbedSeconds
                );
        }

        private bool _isGround()
        {
            // Casts down from height 1 for 2 units on the terrain layer, so it finds surfaces
            // between y=1 and y=-1 and counts only colliders whose name contains "ground".
            Ray ray = new Ray(new Vector3(transform.position.x, 1f, transform.position.z), Vector3.down);
            RaycastHit hitInfo;
            int layerMask = LayerMask.GetMask("Terrain Collider");
            if (Physics.Raycast(ray, out hitInfo, 2f, layerMask))
            {
                if (hitInfo.collider.name.Contains("ground"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Spawns the effect on the ground below the ball. Its alpha grows with horizontal speed
        /// and falls with bounces: a speed sum of 40 gives 0.5 on bounce 0 and 0.25 on bounce 1.
        /// Size is scaled by 1, then 0.7.
        /// </summary>
        private void _playEffect(string sEffectName)
        {
            GameObject objEffect = BaseballPlaybackEngine.Instance.assetCache.GetEffect(sEffectName);

            if (objEffect != null)
            {
                GameObject objEffectInstance = (GameObject)GameObject.Instantiate(objEffect);
                objEffectInstance.transform.parent = null;
                objEffectInstance.transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
                objEffectInstance.transform.rotation = Quaternion.identity;

                ParticleSystem particleSystem = objEffectInstance.GetComponent<ParticleSystem>();
                if (particleSystem != null)
                {
                    float fSpeed = Mathf.Abs(force.x) + Mathf.Abs(force.z);
                    float fBoundTimes = m_nBoundTimes;
                    float fAToZeroPlayerBoundLevel = Mathf.Clamp01(fSpeed / 80.0f) / (fBoundTimes + 1f);
                    particleSystem.startColor = new Color(1f,1f,1f, fAToZeroPlayerBoundLevel);
                    particleSystem.startSize = particleSystem.startSize * Mathf.Clamp01(1.0f - 0.3f * fBoundTimes);
                }
            }
        }

        /// <summary>
        /// Picks a random vertical speed by field area, ball type and strength. Infield grounders
        /// take fixed ranges, and outfield grounders take 3 to 7. Other hits scale fVY: an outfield
        /// single at 20 becomes 14 to 15, and 60 percent of the time is then multiplied by 0.78.
        /// </summary>
        private float _calculateBattedBallVelocityY(float fVY)
        {
            float fTweaked = fVY;
            ConstBaseballCommon.PosId posID = atbatData.BattedResultInfo.BattedBallPosId;

            if (BaseballSceneQuery.GetPositionAreaType(atbatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Infield)
            {
                if (atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder)
                {
                    if (atbatData.BattedResultInfo.BattedBallStrengthType == ConstBaseballCommon.BattedBallStrengthType.Weak)
                    {
                        fTweaked = UnityEngine.Random.Range(-3f, 0.2f);
                    }
                    else
                    {
                        float fMin = -5f;
                        float fMax = 2f;

                        if (posID == ConstBaseballCommon.PosId.Second || posID == ConstBaseballCommon.PosId.Shortstop)
                        {
                            fMin = -12f;
                            fMax = 5.5f;
                        }
                        else if (posID == ConstBaseballCommon.PosId.First || posID == ConstBaseballCommon.PosId.Second)
                        {
                            fMin = -9f;
                            fMax = 3.2f;
                        }

                        fTweaked = UnityEngine.Random.Range(fMin, fMax);
                    }
                }
                else
                {
                    fTweaked = fVY * UnityEngine.Random.Range(0.7f, 0.9f);
                }
            }
            else
            {
                if (atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder)
                {
                    fTweaked = UnityEngine.Random.Range(3f, 7f);
                }
                else if (atbatData.BattedResultInfo.BattedTotalBases > 1)
                {
                    fTweaked = fVY * UnityEngine.Random.Range(0.8f, 1f);
                }
                else
                {
                    fTweaked = fVY * UnityEngine.Random.Range(0.7f, 0.75f);

                    if(UnityEngine.Random.Range(0, 100) < 60)
                    {
                        fTweaked *= 0.78f;
                    }
                }

            }

            return fTweaked;
        }
    }
}
