/*
 * Fielding action states for baseball playback, each derived from BaseballActionState and driven
 * through OnEnter, per-frame OnUpdate(deltaTime) and OnLeave, moving on with ChangeState.
 * BaseballActionFieldingOut and BaseballActionFieldingFlyIn place the fielder in OnEnter so that
 * the catch clip's GrabBall event lines up with the ball's predicted arrival. They write the
 * result into Context.property.fieldingSetting, then switch state once the ball check against
 * eventFireSeconds passes. The two move states run a Setup, ToBattedPoint, ToBall chase with the
 * character controller and hand over to Catch within magnitudeCatchupHit.
 * BaseballActionOutFielderFielding repositions and dashes to the batted position, and
 * BaseballActionOutFielderCatching matches the glove hand to it and picks the next state. Tuning
 * values come from the shared BaseballPlaybackEngine.Instance, through
 * fieldingParameter.outfieldFieldingData and persistentData.
 */
using System;
using Zentenix.Baseball;
using UnityEngine;
using Zentenix;
using Random = System.Random;

namespace Zentenix
{
    /// <summary>
    /// Positions an outfielder at entry so the chosen catch clip's GrabBall event coincides with
    /// the ball reaching its predicted point, then waits and hands over to FieldingMove.
    /// </summary>
    public class BaseballActionFieldingOut : BaseballActionState
    {
        /// <summary>
        /// Seconds from clip start to the GrabBall event, shortened in OnEnter when the clip starts
        /// part-way; OnUpdate passes it to LessReachRemainingSeconds each frame. It stays 0 when
        /// the clip has no event info.
        /// </summary>
        private float eventFireSeconds = 0f;

        public BaseballActionFieldingOut()
        { }

        public override void OnEnter()
        {
            float elapsedSeconds = 0.0f;
            Vector3 targetPos;
            // When no predicted point is available, nothing is moved and fieldingSetting is not
            // written; only the look-at at the end runs.
            if (BallBehavior.TryGetPredictivePoint(out targetPos, out elapsedSeconds))
            {
                // The possibly adjusted start is used both for picking the clip and for the facing
                // direction below, so an adjusted start changes both.
                Vector3 position = GetModifiedStartPosition(targetPos, this.Context.transform.position);
                int     nameHash = GetAnimFullPathHash(targetPos, position, this.Context.transform.forward);

                Vector3    forwardVec = Vector3Utility.FlattenDirection(position, targetPos);
                // This facing rotation is also used to turn the clip's local offset and the dash
                // lead into world space, so all three stay consistent.
                Quaternion rotation = Quaternion.LookRotation(forwardVec, Vector3.up);

                // イベント発生により開始するアニメーションの正規化時間
                // 捕球アニメーションを途中から再生する際に必須
                float normalizedTime = 0.0f;

                // ターゲット正規化時間
                // 捕球アニメーション再生が終了するまでの再生時間をアニメーション長で正規化した時間
                // 捕球アニメーションを途中から再生する際に必須
                float targetNormalizedTime = 0.0f;

                // ダッシュ移動時間
                float preDashMovementInSecond = 0.0f;

                // 開始位置のオフセット
                Vector3 positionOffset = Vector3.zero;

                BaseballAnimationEventInfoList.EventInfo eventInfo = GetEventInfo(nameHash);

                if (eventInfo != null)
                {
                    Matrix4x4 capsuleMatrix = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);
                    // The value from eventInfo.GetPosition is rotated by the facing rotation into
                    // world space; subtracting it from targetPos below gives the spot to start
                    // from so the catch lands on targetPos.
                    positionOffset = capsuleMatrix.MultiplyVector(eventInfo.GetPosition(Context.behavior));

                    eventFireSeconds = this.EventFireSeconds(nameHash, BaseballEventMessage.MessageType.GrabBall);

                    // Early case example: eventFireSeconds 1.2, elapsedSeconds 0.8, clip length
                    // 2.0 gives offset 0.4, normalizedTime 0.2, eventFireSeconds reduced to 0.8
                    // (equal to elapsedSeconds) and targetNormalizedTime 0.4. When the two times
                    // are equal, neither branch runs and the clip starts at 0 with no lead.
                    if (elapsedSeconds < eventFireSeconds)
                    {
                        // ボール到達までの経過時間より早いなら、途中再生へ進める
                        float offsetSeconds = eventFireSeconds - elapsedSeconds;
                        normalizedTime = offsetSeconds / eventInfo.length;
                        eventFireSeconds -= offsetSeconds;
                    }
                    else if (elapsedSeconds > eventFireSeconds)
                    {
                        // ダッシュ移動して追いつくパターン
                        float offsetSeconds = elapsedSeconds - eventFireSeconds;
                        // Late case: the ball takes longer than the clip to reach the grab point,
                        // so the fielder starts further back by dash speed times the extra time.
                        // Example: dashMovementInSecond 6, elapsed 1.5, fire 1.0 gives a 3-unit
                        // lead; eventFireSeconds is left unchanged.
                        preDashMovementInSecond = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.dashMovementInSecond * offsetSeconds;
                    }

                    // Computed after any reduction above, so in the early case this equals
                    // elapsedSeconds divided by the clip length.
                    targetNormalizedTime = eventFireSeconds / eventInfo.length;
                }

                // ターゲット地点に到達するための開始位置
                Vector3 startPosition = targetPos - positionOffset;
                // y = 0f をセットするので、上書きして現在地点を起点としてYを変更しない
                startPosition.y = 0.0f;

                // Written for later fielding states to read; duration is filled in below depending
                // on whether a dash lead exists.
                this.Context.property.fieldingSetting.startPosition = startPosition;
                this.Context.property.fieldingSetting.startRotation = rotation;
                this.Context.property.fieldingSetting.stateNameHash = nameHash;
                this.Context.property.fieldingSetting.normalizedTime = normalizedTime;
                this.Context.property.fieldingSetting.targetNormalizedTime = targetNormalizedTime;

                // With a lead, the fielder is set back along its facing by the lead distance and
                // starts in the dash loop with duration 0.1; without one it stands on
                // startPosition with duration 0.
                if (preDashMovementInSecond > 0.0f)
                {
                    Matrix4x4 capsuleMatrix = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);
                    // Rotating -Vector3.forward by the facing rotation gives the direction behind
                    // the fielder, so the lead runs toward the catch point.
                    this.Context.transform.position = startPosition + capsuleMatrix.MultiplyVector(-Vector3.forward * preDashMovementInSecond);
                    this.Context.transform.rotation = rotation;

                    animator.CrossFade(ConstAnimatorStateName.FieldingDashLoop, 0.0f);

                    this.Context.property.fieldingSetting.duration = 0.1f;
                }
                else
                {
                    this.Context.transform.position = startPosition;
                    this.Context.transform.rotation = rotation;

                    this.Context.property.fieldingSetting.duration = 0.0f;
                }
            }

            // Runs whether or not a predicted point was found; OnLeave clears it.
            SetLookAt(BallBehavior);
        }

        /// <summary>
        /// Returns position unchanged unless the direction to targetPos opposes the direction
        /// toward the world origin (negative dot). In that case it returns a point along -origin at
        /// targetPos.magnitude plus the margin. Example with unit directions: fielder (0,0,60),
        /// target (0,0,80), margin 5 gives (0,0,85). targetPos.magnitude includes its height.
        /// </summary>
        private Vector3 GetModifiedStartPosition(Vector3 targetPos, Vector3 position)
        {
            float marginMagnitude = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.magnitudeModifiedMargin;
            Vector3 origin        = Vector3Utility.FlattenDirection(position, Vector3.zero);
            Vector3 flatPos       = Vector3Utility.FlattenDirection(position, targetPos);

            return (Vector3.Dot(flatPos, origin) < 0.0f) ? -origin * (targetPos.magnitude + marginMagnitude) : position;
        }

        public override void OnUpdate(float deltaTime)
        {
            // Checked every frame with the eventFireSeconds set in OnEnter; this is the only way
            // out of the state.
            if (BallBehavior.LessReachRemainingSeconds(eventFireSeconds))
            {
                //  変更
                ChangeState(BaseballActionState.FieldingMove);
            }
        }

        public override void OnLeave()
        {
            ResetLookAt();
        }

        /// <summary>
        /// Picks the catch clip from where the target lies relative to the fielder's forward, using
        /// the forward/back and right/left dash thresholds. Forward and Backward use the GR clip,
        /// and the side clips swap between RF and LF when ThrowsType is not RightThrows.
        /// </summary>
        private int GetAnimFullPathHash(Vector3 targetPos, Vector3 position, Vector3 forward)
        {
            // Default for any direction value the switch does not list.
            int nameHash = ConstAnimatorStateName.FieldingCatchDashGR;

            Vector3                                  flatForwardVec = Vector3Utility.FlattenDirection(position, targetPos);
            BaseballFieldingParameter.OutfieldFieldingData outFieldingData = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData;
            FieldingDirection                        fieldingDirection = GetFieldingDirection
                (forward, flatForwardVec, outFieldingData.dashFowardBackThreshold, outFieldingData.dashRightLeftThreshold);

            switch (fieldingDirection)
            {
                case FieldingDirection.Forward :
                case FieldingDirection.Backward:
                    nameHash = ConstAnimatorStateName.FieldingCatchDashGR;
                    break;
                case FieldingDirection.Right:
                    if (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RightThrows)
                    {
                        nameHash = ConstAnimatorStateName.FieldingCatchDashRF;
                    }
                    else
                    {
                        nameHash = ConstAnimatorStateName.FieldingCatchDashLF;
                    }
                    break;

                case FieldingDirection.Left:
                    if (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RightThrows)
                    {
                        nameHash = ConstAnimatorStateName.FieldingCatchDashLF;
                    }
                    else
                    {
                        nameHash = ConstAnimatorStateName.FieldingCatchDashRF;
                    }
                    break;
            }

            return nameHash;
        }
    }

    /// <summary>
    /// 外野・浅いフライ to ゴロ 捕球前 移動
    /// </summary>
    public class BaseballActionFieldingMoveOut : BaseballActionState
    {
        /// <summary>
        /// Batted-ball position at the fielder's height during ToBattedPoint, replaced by the
        /// ball's position at the fielder's height each ToBall frame.
        /// </summary>
        private Vector3                     wayPoint;
        /// <summary>
        /// Horizontal velocity passed to SimpleMove, which takes units per second and applies
        /// gravity itself.
        /// </summary>
        private Vector3                     moveSpeed;
        /// <summary>
        /// Taken from BallBehavior.Target in Setup; the later steps read it, so they must not run
        /// before Setup completes.
        /// </summary>
        private GameObject                  ballObj;
        private BaseballFieldingParameter.OutfieldFieldingData fieldingData;

        private BaseballActionFieldingMoveOut.MoveState moveState;

        /// <summary>
        /// Setup waits out delaySecond, ToBattedPoint runs at a fixed velocity toward the batted
        /// point, and ToBall re-aims at the ball every frame; the state only advances forward.
        /// </summary>
        private enum MoveState
        {
            Setup,
            ToBattedPoint,
            ToBall,
        }

        public BaseballActionFieldingMoveOut()
        { }

        public override void OnEnter()
        {
            fieldingData = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData;
            // Reset on every entry so the delay and setup run again.
            moveState    = BaseballActionFieldingMoveOut.MoveState.Setup;
        }

        public override void OnUpdate(float deltaTime)
        {
            switch (moveState)
            {
                case BaseballActionFieldingMoveOut.MoveState.Setup:
                    Setup(deltaTime);
                    break;
                case BaseballActionFieldingMoveOut.MoveState.ToBattedPoint:
                    ToBattedPoint(deltaTime);
                    break;
                case BaseballActionFieldingMoveOut.MoveState.ToBall:
                    ToBall(deltaTime);
                    break;
            }
        }

        public override void OnLeave()
        {
            // Restores the animator speed that Setup changed to animationSpeed.
            animator.speed = 1.0f;
            ResetLookAt();
        }

        /// <summary>
        /// Does nothing until ElapsedSeconds reaches delaySecond. Then, in one frame, it starts the
        /// dash loop, takes the ball object, registers its transform as the move destination and
        /// fixes a velocity toward the batted point.
        /// </summary>
        private void Setup(float deltaTime)
        {
            if (this.ElapsedSeconds < fieldingData.delaySecond)
            {
                return;
            }
            
            this.animator.CrossFade(ConstAnimatorStateName.FieldingDashLoop2, 0.0f);

            animator.speed = fieldingData.animationSpeed;

            moveState = MoveState.ToBattedPoint;
            ballObj   = BallBehavior.Target;
            this.Context.property.SetMoveDestination(ballObj.transform);

            this.wayPoint = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
            // Using the fielder's own height keeps LookAt to a yaw and keeps the velocity level.
            this.wayPoint.y = this.Context.transform.position.y;
            this.Context.transform.LookAt(this.wayPoint);

            // Computed once here; ToBattedPoint keeps this velocity without re-aiming.
            moveSpeed   = (wayPoint - this.Context.transform.position).normalized * BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveAnimationSpeed;
            moveSpeed.y = 0;

            SetLookAt(BallBehavior);
        }

        /// <summary>
        /// Switches to ToBall once the ball is horizontally at least as close to the waypoint as
        /// the fielder is, comparing squared lengths. Example: ball 3 away and fielder 4 away gives
        /// 9 &lt;= 16, so it switches. The move still runs this frame with the old velocity.
        /// </summary>
        private void ToBattedPoint(float deltaTime)
        {
            var ballAndWayPoint = (this.wayPoint - this.ballObj.transform.position);
            ballAndWayPoint.y = 0.0f;
            var baseballAndWayPoint = (this.wayPoint - this.Context.transform.position);
            baseballAndWayPoint.y = 0.0f;

            if (ballAndWayPoint.sqrMagnitude <= baseballAndWayPoint.sqrMagnitude)
            {
                this.moveState = MoveState.ToBall;
            }

            this.Context.behavior.characterController.SimpleMove(moveSpeed);
        }

        /// <summary>
        /// Each frame re-aims at the ball's current horizontal position. MoveTowards shifts the
        /// forward vector by at most rotationSpeed times deltaTime (a vector step, not an angle),
        /// then the fielder moves at moveAnimationSpeed. The distance check runs after the move.
        /// </summary>
        private void ToBall(float deltaTime)
        {
            this.wayPoint   = ballObj.transform.position;
            this.wayPoint.y = this.Context.transform.position.y;

            Vector3 forward   = this.Context.transform.forward;
            Vector3 meToward  = (wayPoint - this.Context.transform.position).normalized;
            Vector3 newFoward = Vector3.MoveTowards(forward, meToward, fieldingData.rotationSpeed * deltaTime);

            this.Context.transform.rotation = Quaternion.LookRotation(newFoward);

            moveSpeed   = (wayPoint - this.Context.transform.position).normalized * BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveAnimationSpeed;
            moveSpeed.y = 0;

            this.Context.behavior.characterController.SimpleMove(moveSpeed);

            Vector3 meToBall = ballObj.transform.position - this.Context.transform.position;
            meToBall.y = 0;

            // Squared horizontal distance against the squared threshold; example:
            // magnitudeCatchupHit 1.5 switches to Catch at a squared distance of 2.25 or less.
            if (meToBall.sqrMagnitude <= fieldingData.magnitudeCatchupHit * fieldingData.magnitudeCatchupHit)
            {
                ChangeState(BaseballActionState.Catch);
            }
        }
    }

    /// <summary>
    /// The same three-step chase as BaseballActionFieldingMoveOut. Its first leg aims at a terrain
    /// point raycast from the field origin toward the batted position, and it also ends that leg on
    /// coming within magnitudeTerminateToBattedPoint.
    /// </summary>
    public class BaseballActionFieldingLongBall : BaseballActionState
    {
        /// <summary>
        /// Terrain hit point or fallback position during ToBattedPoint, then the ball's position at
        /// the fielder's height during ToBall.
        /// </summary>
        private Vector3                     targetPosition;
        private Vector3                     moveSpeed;
        private GameObject                  ballObj;
        private BaseballFieldingParameter.OutfieldFieldingData fieldingData;

        private BaseballActionFieldingLongBall.MoveState moveState;

        private enum MoveState
        {
            Setup,
            ToBattedPoint,
            ToBall,
        }

        public BaseballActionFieldingLongBall()
        { }

        public override void OnEnter()
        {
            fieldingData = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData;
            moveState    = BaseballActionFieldingLongBall.MoveState.Setup;
        }

        public override void OnUpdate(float deltaTime)
        {
            switch (moveState)
            {
                case BaseballActionFieldingLongBall.MoveState.Setup:
                    Setup(deltaTime);
                    break;
                case BaseballActionFieldingLongBall.MoveState.ToBattedPoint:
                    ToBattedPoint(deltaTime);
                    break;
                case BaseballActionFieldingLongBall.MoveState.ToBall:
                    ToBall(deltaTime);
                    break;
            }
        }

        public override void OnLeave()
        {
            animator.speed = 1.0f;
            ResetLookAt();
        }

        private void Setup(float deltaTime)
        {
            if (this.ElapsedSeconds < fieldingData.delaySecond)
            {
                return;
            }
            
            this.animator.CrossFade(ConstAnimatorStateName.FieldingDashLoop2, 0.0f);

            animator.speed = fieldingData.animationSpeed;

            moveState = MoveState.ToBattedPoint;
            ballObj   = BallBehavior.Target;
            this.Context.property.SetMoveDestination(ballObj.transform);

            // The hit point keeps the terrain's height, so LookAt may tilt the fielder;
            // moveSpeed.y is cleared below to keep the movement horizontal.
            this.targetPosition = GetStartTargetPosition();
            this.Context.transform.LookAt(this.targetPosition);

            moveSpeed   = (targetPosition - this.Context.transform.position).normalized * BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveAnimationSpeed;
            moveSpeed.y = 0;

            SetLookAt(BallBehavior);
        }

        /// <summary>
        /// Two exits lead to ToBall: arriving within magnitudeTerminateToBattedPoint of the target
        /// (example: threshold 2 means squared distance 4 or less), or the ball being at least as
        /// close to the target as the fielder. Either way, this frame's move still uses the fixed
        /// velocity.
        /// </summary>
        private void ToBattedPoint(float deltaTime)
        {
            float flatDistance = Vector3Utility.FlattenSqrMagnitude(this.Context.transform.position, this.targetPosition);
            if (flatDistance <= fieldingData.magnitudeTerminateToBattedPoint * fieldingData.magnitudeTerminateToBattedPoint)
            {
                this.moveState = MoveState.ToBall;
            }
            var ballAndWayPoint = (this.targetPosition - this.ballObj.transform.position);
            ballAndWayPoint.y = 0.0f;
            var baseballAndWayPoint = (this.targetPosition - this.Context.transform.position);
            baseballAndWayPoint.y = 0.0f;

            if (ballAndWayPoint.sqrMagnitude <= baseballAndWayPoint.sqrMagnitude)
            {
                this.moveState = MoveState.ToBall;
            }

            this.Context.behavior.characterController.SimpleMove(moveSpeed);
        }

        /// <summary>
        /// Identical steering and catch check to the move state above, chasing the ball object and
        /// switching to Catch.
        /// </summary>
        private void ToBall(float deltaTime)
        {
            this.targetPosition = ballObj.transform.position;
            this.targetPosition.y = this.Context.transform.position.y;

            Vector3 forward   = this.Context.transform.forward;
            Vector3 meToward  = (targetPosition - this.Context.transform.position).normalized;
            Vector3 newFoward = Vector3.MoveTowards(forward, meToward, fieldingData.rotationSpeed * deltaTime);

            this.Context.transform.rotation = Quaternion.LookRotation(newFoward);

            moveSpeed   = (targetPosition - this.Context.transform.position).normalized * BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveAnimationSpeed;
            moveSpeed.y = 0;

            this.Context.behavior.characterController.SimpleMove(moveSpeed);

            Vector3 meToBall = ballObj.transform.position - this.Context.transform.position;
            meToBall.y = 0;

            if (meToBall.sqrMagnitude <= fieldingData.magnitudeCatchupHit * fieldingData.magnitudeCatchupHit)
            {
                ChangeState(BaseballActionState.Catch);
            }
        }

        /// <summary>
        /// 開始時のボール予測地点を取得する
        /// </summary>
        private Vector3 GetStartTargetPosition()
        {
            // Casts a ray from one unit above the world origin along the flattened direction
            // toward the batted position, up to 200 units, against the "Terrain Collider" layer,
            // and returns the first hit point.
            var pos    = Vector3.zero;
            var flat   = Vector3Utility.FlattenDirection(pos, BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition);
            // Raised after the direction is taken, so only the ray's start moves up and its
            // direction stays the same.
            pos += Vector3.up * 1.0f;

            RaycastHit hitInfo;
            float distance = 200f;
            var mask = LayerMask.GetMask("Terrain Collider");
            if(Physics.Raycast(pos, flat, out hitInfo, distance, mask))
            {
                return hitInfo.point;
            }

            //  見つからない場合はボールの位置そのまま返しておく
            var newPos = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
            // Fallback keeps the batted position's horizontal place at the fielder's own height.
            newPos.y = this.Context.transform.position.y;

            return newPos;
        }
    }

    /// <summary>
    /// 外野とボールが一定の距離まで進んだ時
    /// </summary>
    public class BaseballActionOutFielderFielding : BaseballActionState
    {
        /// <summary>
        /// The batted-ball position read at entry and held fixed; this state never follows the ball
        /// object.
        /// </summary>
        private Vector3 targetPosition;
        private BaseballFieldingParameter.OutfieldFieldingData fieldingData;

        public BaseballActionOutFielderFielding()
        { }

        /// <summary>
        /// Places the fielder on the line from its current position to the batted position,
        /// battedBallSeconds times moveAnimationSpeed short of it. Running at that speed then
        /// covers the gap in about battedBallSeconds. Example: 2 s at speed 7 starts 14 units back.
        /// </summary>
        public override void OnEnter()
        {
            this.fieldingData = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData;

            this.targetPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
            // Holds a time in seconds, taken from battedBallSeconds; the next line turns it into a
            // distance.
            float distanceToTargetPos        = BaseballPlaybackEngine.Instance.persistentData.PlaytimeData.battedBallSeconds;
            float fixedDistanceToTargetPos   = distanceToTargetPos * BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveAnimationSpeed;
            var   fieldingToBallForwardVec = Vector3Utility.FlattenDirection(this.Context.transform.position, this.targetPosition);

            animator.CrossFade(ConstAnimatorStateName.FieldingDashLoop2, 0.0f);
            animator.speed = fieldingData.animationSpeed;
            // With battedBallSeconds 0 the fielder lands on targetPosition and the first ToBall
            // call switches to OutFielderCatching.
            this.Context.transform.position = this.targetPosition - (fieldingToBallForwardVec * fixedDistanceToTargetPos);
            this.Context.transform.rotation = Quaternion.LookRotation(fieldingToBallForwardVec);

            SetLookAt(this.BallBehavior);
        }

        public override void OnUpdate(float deltaTime)
        {
            ToBall(deltaTime);
        }

        public override void OnLeave()
        {
            animator.speed = 1.0f;
            ResetLookAt();
        }

        /// <summary>
        /// Steers and runs toward the fixed targetPosition like the chase states above. The
        /// distance check uses that fixed point rather than the ball, and the next state is
        /// OutFielderCatching.
        /// </summary>
        private void ToBall(float deltaTime)
        {
            var forward         = this.Context.transform.forward;
            var fieldingToBall  = (this.targetPosition - this.Context.transform.position).normalized;
            var newFoward       = Vector3.MoveTowards(forward, fieldingToBall, fieldingData.rotationSpeed * deltaTime);

            this.Context.transform.rotation = Quaternion.LookRotation(newFoward);

            Vector3 dash = (this.targetPosition - this.Context.transform.position).normalized * BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveAnimationSpeed;
            dash.y = 0;
            Context.behavior.characterController.SimpleMove(dash);

            Vector3 ballPos   = targetPosition - this.Context.transform.position;
            ballPos.y = 0;

            if (ballPos.sqrMagnitude <= fieldingData.magnitudeCatchupHit * fieldingData.magnitudeCatchupHit)
            {
                ChangeState(BaseballActionState.OutFielderCatching);
            }
        }
    }


    public class BaseballActionOutFielderCatching : BaseballActionState
    {
        /// <summary>
        /// Always FieldingCatch, set in OnEnter; OnUpdate uses it to test whether the clip is still
        /// running.
        /// </summary>
        private int nameHash;
        /// <summary>
        /// GrabBall fire time over clip length; left at its prior value, 0 at first, when the clip
        /// has no event info.
        /// </summary>
        private float targetNormalizeTime;

        public BaseballActionOutFielderCatching()
        { }

        public override void OnEnter()
        {
            // Plays the catch clip at once with no blend, so the match window below starts from
            // its beginning.
            this.nameHash = ConstAnimatorStateName.FieldingCatch;
            animator.CrossFade(this.nameHash, 0.0f);

            // A right thrower matches the left hand and any other ThrowsType the right hand.
            AvatarTarget avatarTarget = Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RightThrows
                ? AvatarTarget.LeftHand
                : AvatarTarget.RightHand;

            // Captured before the callback, so the lambda uses the position at entry even if
            // persistentData changes later.
            Vector3 ballPos = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;

            var eventInfo = GetEventInfo(this.nameHash);
            if (eventInfo != null)
            {
                var fireSeconds = this.EventFireSeconds(this.nameHash, BaseballEventMessage.MessageType.GrabBall);
                targetNormalizeTime = fireSeconds / eventInfo.length;
            }

            // The callback matches the chosen hand to ballPos from normalized time 0 up to
            // targetNormalizeTime. The weight mask takes the position weights from
            // Vector3Utility.plane and a rotation weight of 0, so Quaternion.identity has no
            // effect.
            SetMatchTarget(this.nameHash, () =>
            {
                animator.MatchTarget(ballPos,
                                     Quaternion.identity,
                                     avatarTarget,
                                     new MatchTargetWeightMask(Vector3Utility.plane, 0.0f),
                                     0.0f,
                                     targetNormalizeTime);
            });
        }

        public override void OnUpdate(float deltaTime)
        {
            // Waits until IsAnimating reports false for the catch clip at targetNormalizeTime,
            // then grabs the ball and picks one next state.
            if (!IsAnimating(nameHash, targetNormalizeTime))
            {
                GrabBall(false);

                var batData = this.CurrentAtBatData;

                // Priority order: a walk-off signals the next scene event and idles. A
                // BaseCovering entry in ParameterBank throws to the cover position via
                // WaitThrowing. Otherwise NeedsThrow leads to Throw, and anything else to
                // StandNoThrow.
                if (batData.IsWalkOff)
                {
                    SignalNextSceneEvent();
                    ChangeState(BaseballActionState.BeLazy);
                }
                else if (ParameterBank.Peek<object>(ParameterBank.Key.BaseCovering, null) != null)
                {
                    Context.property.ThrowingTargetPositionPassball = Context.property.ActionList.CoverPosition;
                    ChangeState(BaseballActionState.WaitThrowing);
                }
                else if (Context.property.ActionList.NeedsThrow)
                {
                    ChangeState(BaseballActionState.Throw);
                }
                else
                {
                    ChangeState(BaseballActionState.StandNoThrow);
                }
            }
        }

        public override void OnLeave()
        {
            // Stops any target matching still running from the OnEnter callback.
            InterruptMatchTarget();
        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.GrabBall)
            {
            }
        }
    }

    /// <summary>
    /// ホームランで走者が走り終わるまで待つ
    /// </summary>
    public class BaseballActionFieldingHomeRunWait : BaseballActionState
    {
        public BaseballActionFieldingHomeRunWait()
        { }

        /// <summary>
        /// Only the catcher is moved, onto the HomeSide area position; every role plays the base
        /// wait clip. OnUpdate does nothing, so the state ends only when another caller changes it.
        /// </summary>
        public override void OnEnter()
        {
            if (Context.behavior.role == ConstBaseballScene.Role.Catcher)
            {
                var home = GetPosition(ConstBaseballScene.Area.HomeSide);
                Context.behavior.transform.position = home;
            }

            animator.CrossFade(ConstAnimatorStateName.FieldingOnWaitBase, 0.0f);
        }

        public override void OnUpdate(float deltaTime)
        { }

        public override void OnLeave()
        { }
    }

    /// <summary>
    /// 内野フライ
    /// </summary>
    public class BaseballActionFieldingFlyIn : BaseballActionState
    {
        /// <summary>
        /// The per-catch choice: catch clip, run clip for a dash lead, run speed per second for the
        /// lead distance, banRelay copied into fieldingSetting, and the facing vector used for the
        /// start rotation.
        /// </summary>
        struct FlyAnimationInfo
        {
            public int nameHash;
            public int runNameHash;

            public float movementInSecond;
            public bool  banRelay;

            public Vector3 forwardVec;
        }

        private float eventFireSeconds    = 0f;

        int nPhase = 0;

        /// <summary>
        /// Gates OnUpdate's transition; set false in OnEnter only for the catcher, and released
        /// once the catcher's receiveCastMask is set.
        /// </summary>
        bool bChangeState = true;

        public BaseballActionFieldingFlyIn()
        { }

        /// <summary>
        /// Same placement scheme as BaseballActionFieldingOut, with these differences. The clip and
        /// facing come from the role and batted result, and the lead uses the clip's own run speed.
        /// No targetNormalizedTime is written, and the look-at is set only when there is a lead.
        /// </summary>
        public override void OnEnter()
        {
            nPhase = 0;
            bChangeState = true;
            float elapsedSeconds = 0.0f;
            Vector3 targetPos;
            if (BallBehavior.TryGetPredictivePoint(out targetPos, out elapsedSeconds))
            {
                FlyAnimationInfo info;
                info.nameHash           = 0;
                info.runNameHash        = 0;
                info.movementInSecond   = 0.0f;
                info.forwardVec         = Vector3.zero;
                info.banRelay           = false;

                // The catcher always uses the FieldingCatchFlyB clip, faces from the Home area
                // toward the target and holds the transition until its receiveCastMask is set.
                if (Context.behavior.role == ConstBaseballScene.Role.Catcher)
                {
                    info.nameHash = ConstAnimatorStateName.FieldingCatchFlyB;
                    Vector3 position = GetPosition(ConstBaseballScene.Area.Home);
                    info.forwardVec = Vector3Utility.FlattenDirection(position, targetPos);
                    bChangeState = false;
                }
                else
                {
                    TryGetAnimationInfo(out info, targetPos);
                }

                // キャッチモーション開始時のカプセルの向き
                Quaternion rotation = Quaternion.LookRotation(info.forwardVec, Vector3.up);

                // イベント発生により開始するアニメーションの正規化時間
                // 捕球アニメーションを途中から再生する際に必須
                float normalizedTime = 0.0f;

                // ダッシュ移動時間
                float preDashMovementInSecond = 0.0f;

                // 開始位置のオフセット
                Vector3 positionOffset = Vector3.zero;

                BaseballAnimationEventInfoList.EventInfo eventInfo = GetEventInfo(info.nameHash);

                if (eventInfo != null)
                {
                    Matrix4x4 capsuleMatrix = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);
                    positionOffset = capsuleMatrix.MultiplyVector(eventInfo.GetPosition(Context.behavior));

                    eventFireSeconds = this.EventFireSeconds(info.nameHash, BaseballEventMessage.MessageType.GrabBall);

                    // Example: fire 1.0, elapsed 0.6, length 2.5 gives offset 0.4, normalizedTime
                    // 0.16 and eventFireSeconds 0.6.
                    if (elapsedSeconds < eventFireSeconds)
                    {
                        // ボール到達までの経過時間より早いなら、途中再生へ進める
                        float offsetSeconds = eventFireSeconds - elapsedSeconds;
                        normalizedTime = offsetSeconds / eventInfo.length;

                        eventFireSeconds -= offsetSeconds;
                    }
                    else
                    {
                        // ダッシュ移動して追いつくパターン
                        float offsetSeconds = elapsedSeconds - eventFireSeconds;
                        // The else branch also covers equal times, where the lead comes out as 0
                        // and the no-dash placement runs. Example: jog speed 3 with 0.5 s extra
                        // gives a 1.5-unit lead.
                        preDashMovementInSecond = info.movementInSecond * offsetSeconds;
                    }
                }

                // ターゲット地点に到達するための開始位置
                Vector3 startPosition = targetPos - positionOffset;
                // y = 0f をセットするので、上書きして現在地点を起点としてYを変更しない
                startPosition.y = 0.0f;

                this.Context.property.fieldingSetting.startPosition = startPosition;
                this.Context.property.fieldingSetting.startRotation = rotation;
                this.Context.property.fieldingSetting.stateNameHash = info.nameHash;
                this.Context.property.fieldingSetting.normalizedTime = normalizedTime;
                this.Context.property.fieldingSetting.banRelay      = info.banRelay;

                if (preDashMovementInSecond > 0.0f)
                {
                    Matrix4x4 capsuleMatrix = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);
                    this.Context.transform.position = startPosition + capsuleMatrix.MultiplyVector(-Vector3.forward * preDashMovementInSecond);
                    this.Context.transform.rotation = rotation;

                    // Plays the run clip chosen with the catch clip, jog or dash loop, for
                    // covering the lead.
                    animator.CrossFade(info.runNameHash, 0.0f);

                    this.Context.property.fieldingSetting.duration = 0.1f;

                    SetLookAt(BallBehavior);
                }
                else
                {
                    this.Context.transform.position = startPosition;
                    this.Context.transform.rotation = rotation;

                    this.Context.property.fieldingSetting.duration = 0.0f;
                }
            }
        }

        /// <summary>
        /// For the catcher, the first frame that receiveCastMask is true opens the gate and blends
        /// to idle over 0.1; the gate then stays open, so this happens once. The transition to
        /// FieldingFlyMoveIn then waits on the ball check against eventFireSeconds.
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            if (Context.behavior.role == ConstBaseballScene.Role.Catcher)
            {
                var catcher = Context.behavior as BaseballBehaviorCatcher;
                if (catcher != null && catcher.receiveCastMask && bChangeState == false)
                {
                    bChangeState = true;
                    animator.CrossFade(ConstAnimatorStateName.FieldingIdle, 0.1f);
                }
            }
            if (BallBehavior.LessReachRemainingSeconds(eventFireSeconds) && bChangeState)
            {
                ChangeState(BaseballActionState.FieldingFlyMoveIn);
            }
        }

        public override void OnLeave()
        {
            ResetLookAt();
        }

        /// <summary>
        /// Fills every field of the out parameter with defaults first: a random jog catch, the jog
        /// loop, jog speed, facing from the direction FlattenDirection gives for targetPos and
        /// home, and no relay ban. Later branches only override parts of it.
        /// </summary>
        private bool TryGetAnimationInfo(out FlyAnimationInfo flyAnimationInfo, Vector3 targetPos)
        {
            ConstBaseballScene.Role role = Context.behavior.role;
            
            BaseballSceneBattedResultInfo resultInfo = CurrentAtBatData.BattedResultInfo;

            Define.Player.RightAndLeft throwsType = Context.behavior.appearanceData.ThrowsType;

            var home = GetPosition(ConstBaseballScene.Area.Home);

            var fwd = Vector3Utility.FlattenDirection(targetPos, home);
            // Random.value lies in [0, 1], so each jog catch clip is picked about half the time.
            flyAnimationInfo.nameHash      = UnityEngine.Random.value > 0.5f ? ConstAnimatorStateName.FieldingCatchFlyJog : ConstAnimatorStateName.FieldingCatchFlyJog3;
            flyAnimationInfo.forwardVec    = fwd;
            flyAnimationInfo.runNameHash   = ConstAnimatorStateName.FieldingJogLoop;
            flyAnimationInfo.movementInSecond = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.jogMovementInSecond;
            flyAnimationInfo.banRelay       = false;

            //  外野手の照れ捕
            if (role == ConstBaseballScene.Role.Left ||
                role == ConstBaseballScene.Role.Center ||
                role == ConstBaseballScene.Role.Right
               )
            {
                if (!Context.property.ActionList.NeedsThrow)
                {
                    // One roll chooses among three cases: below 0.10 a dive, 0.10 up to 0.20 a
                    // slide, and otherwise the jog defaults stay. Both special catches use dash
                    // speed, face from the fielder toward the target and ban the relay.
                    var debugProb = UnityEngine.Random.value;
                    if (debugProb < 0.10f)
                    {
                        flyAnimationInfo.nameHash             = ConstAnimatorStateName.FieldingCatchFlyDiv;
                        flyAnimationInfo.runNameHash          = ConstAnimatorStateName.FieldingDashLoop;
                        flyAnimationInfo.movementInSecond     = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.dashMovementInSecond;
                        flyAnimationInfo.forwardVec           = Vector3Utility.FlattenDirection(this.Context.transform.position, targetPos);
                        flyAnimationInfo.banRelay             = true;
                    }
                    else if (debugProb < 0.20f)
                    {
                        flyAnimationInfo.nameHash             = ConstAnimatorStateName.FieldingCatchFlySld;
                        flyAnimationInfo.runNameHash          = ConstAnimatorStateName.FieldingDashLoop;

                        flyAnimationInfo.movementInSecond     = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.dashMovementInSecond;
                        flyAnimationInfo.forwardVec           = Vector3Utility.FlattenDirection(this.Context.transform.position, targetPos);
                        flyAnimationInfo.banRelay             = true;
                    }
                }
            }


            // For a liner only nameHash is replaced; the run clip, speed, facing and banRelay from
            // above stay, including a dive or slide choice. This check returns before the
            // foul-zone check, so a liner never reaches it.
            if (resultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Liner)
            {
                var unity_wayVec   = Vector3Utility.FlattenDirection(this.Context.transform.position, targetPos);
                // Forward, Backward and Right all map to the R2 clip, and Left alone to L2.
                var fieldingDirection = GetFieldingDirection(this.Context.transform.forward, this.Context.transform.right, unity_wayVec, 60.0f);
                switch(fieldingDirection)
                {
                case FieldingDirection.Forward:
                //  理屈で行くと、ライナーゾーンにいることがおかしいので、ライトで処理する
                case FieldingDirection.Backward:
                case FieldingDirection.Right:
                    flyAnimationInfo.nameHash = ConstAnimatorStateName.FieldingCatchGrFineR2;
                    break;

                case FieldingDirection.Left:
                    flyAnimationInfo.nameHash = ConstAnimatorStateName.FieldingCatchGrFineL2;
                    break;
                }
                return true;
            }

            // Forward and Backward keep the clip chosen above. Right and Left pick the 90-degree
            // clip, swapped by ThrowsType, and turn the home-based fwd by plus or minus 90 degrees
            // about Y, replacing any dive or slide facing.
            if (resultInfo.IsFoulZone)
            {
                var unity_wayVec   = Vector3Utility.FlattenDirection(this.Context.transform.position, targetPos);
                var fieldingDirection = GetFieldingDirection(this.Context.transform.forward, this.Context.transform.right, unity_wayVec, 0);
                switch(fieldingDirection)
                {
                case FieldingDirection.Forward:
                case FieldingDirection.Backward:
                    break;

                case FieldingDirection.Right:
                    flyAnimationInfo.nameHash = throwsType == Define.Player.RightAndLeft.RightThrows ? ConstAnimatorStateName.FieldingCatchFlyR090 : ConstAnimatorStateName.FieldingCatchFlyL090;
                    // Euler(0, 90, 0) turns (0,0,1) into (1,0,0); the -90 case below turns it into
                    // (-1,0,0).
                    var rotZ90 = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0.0f, 90.0f, 0.0f), Vector3.one);
                    flyAnimationInfo.forwardVec = rotZ90.MultiplyVector(fwd);
                    break;

                case FieldingDirection.Left:
                    flyAnimationInfo.nameHash = throwsType == Define.Player.RightAndLeft.RightThrows ? ConstAnimatorStateName.FieldingCatchFlyL090 : ConstAnimatorStateName.FieldingCatchFlyR090;
                    var rotZm90 = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0.0f, -90.0f, 0.0f), Vector3.one);
                    flyAnimationInfo.forwardVec = rotZm90.MultiplyVector(fwd);
                    break;
                }
                return true;
            }
            return true;
        }
    }
}
