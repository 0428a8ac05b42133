/*
 * Drives one fielder's movement and animation after the ball is in play, using a small state
 * machine held in fieldingType. OnEnter splits by role: outfielders jog toward the batted-ball
 * position captured at entry. Infielders, the pitcher and the catcher get a cover position from
 * GetCoverBasePosition and a role-specific state. OnUpdate advances that state each frame, mostly
 * by comparing flattened distances with thresholds, then cross-fades to stop or wait animations,
 * reaching Idle and then None. ReceiveEventMessage handles catch, throw and error notices by
 * turning the fielder, stopping the jog, sitting down on a throw line or starting an error cover
 * run.
 */
using UnityEngine;
using Zentenix;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// フィールダー アクション状態.
    /// </summary>
    public class BaseballActionFieldingAction : BaseballActionState
    {
        /// <summary>
        /// States read by OnUpdate and ReceiveEventMessage. None is the resting state reached after
        /// Idle; OnUpdate does nothing in it, but ReceiveEventMessage can still make the fielder
        /// sit down.
        /// </summary>
        private enum FieldingType
        {
            None = -1,
            Idle,	// ゴロの後
            FollowBall,	// トラッキング
            FollowCatchPosition,	// 外野捕球位置までトラッキング
            TryCatch,	// ダッシュ際の左右移動トラッキング
            DashToTargetPoint,
            ErrorCover,
            Wait,
            Catcher,
        }

        /// <summary>
        /// Animator state hash last cross-faded or awaited. Idle waits for it to finish, and -1
        /// marks that the wait is over.
        /// </summary>
        private int nameHash;
        private Vector3 targetPosition;
        /// <summary>
        /// Batted-ball position captured in OnEnter. A first-baseman error cover can scale it
        /// toward the origin, and a throw's target base can replace it; LookAtBallPosition turns
        /// toward whatever it holds.
        /// </summary>
        private Vector3 ballPosition;
        private GameObject ballObject;
        private FieldingType fieldingType;
        /// <summary>
        /// Base position of the first throw entry, used as the pitcher's run target after an error.
        /// It keeps its earlier value (Vector3.zero at first) when that entry is missing or is not
        /// raw throw data.
        /// </summary>
        private Vector3 throwBasePositionFirst;
        private readonly float dashCatchDistance = 30f; // ダッシュ捕球状態に移行する距離

        /// <summary>
        /// Compared with a squared flattened distance in the Wait state, so 9 means within 3 units.
        /// It is set only in the constructor and in GetCoverBasePosition, so an override made there
        /// carries into later entries of the same instance.
        /// </summary>
        private float m_fMoveToTargetSqDistance = 0.0f;	// 基礎目標設置位置に到達したという位置じゃないと見做す距離

        public BaseballActionFieldingAction()
        {
            m_fMoveToTargetSqDistance = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.followBallStopDistance;
        }

        /// <summary>
        /// 状態開始処理.
        /// </summary>
        public override void OnEnter()
        {
            // 位置更新
            this.ballPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
            this.ballObject = BaseballBehaviorBall.Behavior.Target;

            // 1塁に投げる場合があるのでベースポジションを保存しておく
            if (CurrentAtBatData.fielderThrowingInfoList != null && CurrentAtBatData.fielderThrowingInfoList.Count > 0)
            {
                // Only the first throw entry is inspected, and only when it is the raw-data
                // subtype.
                var data = CurrentAtBatData.fielderThrowingInfoList[0];

                if (data != null && data is BaseballSceneFielderThrowingInfoRawData)
                {
                    this.throwBasePositionFirst = GetCurrentBasePosition(data.m_targetBaseId.ToBaseId());
                }
            }

            // 外野フィールダー
            // 捕球位置まで追跡する状態に
            if (BaseballSceneQuery.GetPositionAreaType(Context.behavior.role.ToPosId()) == ConstBaseballCommon.PositionAreaType.Outfield)
            {
                // Outfield roles follow the ball; every other role, including pitcher and catcher,
                // goes through Cover.
                OutFielderAction();
            }
            // 内野フィールダー
            else
            {
                InFielderAction();
            }
        }

        /// <summary>
        /// OutFielder.
        /// </summary>
        private void OutFielderAction()
        {
            // The target stays fixed at the position captured on entry. The fielder faces it once
            // here, and FollowCatchPosition stops them within followBallStopDistance of it,
            // compared as a squared distance.
            targetPosition = this.ballPosition;

            this.Context.behavior.transform.LookAt(this.targetPosition);

            animator.CrossFade(ConstAnimatorStateName.FieldingJogLoop, 0.0f);

            // Head tracking follows the ball while jogging and is released by ResetLookAt when the
            // fielder stops or the state is left.
            SetLookAt(BallBehavior);

            fieldingType = FieldingType.FollowCatchPosition;
        }

        /// <summary>
        /// InFielder.
        /// </summary>
        private void InFielderAction()
        {
            // カバー
            Cover();
        }

        /// <summary>
        /// カバー
        /// 塁に行く
        /// </summary>
        private void Cover()
        {
            // Computed before the switch so the Shortstop and Pitcher cases can override it.
            // GetCoverBasePosition can also change m_fMoveToTargetSqDistance and ballPosition as
            // side effects.
            targetPosition = GetCoverBasePosition(CurrentAtBatData, Context.behavior.role);

            nameHash = ConstAnimatorStateName.FieldingJogLoop;

            bool doAnimate = true;

            switch (this.Context.behavior.role)
            {
                case ConstBaseballScene.Role.First:

                    fieldingType = FieldingType.Wait;

                    break;

                case ConstBaseballScene.Role.Second:

                    fieldingType = FieldingType.Wait;

                    break;

                case ConstBaseballScene.Role.Shortstop:

                    // 捕手はみ出し
                    if (CurrentAtBatData.PitBatResult == Zentenix.Baseball.ConstBaseballScene.PitBatType.WildPitch
                        || CurrentAtBatData.PitBatResult == Zentenix.Baseball.ConstBaseballScene.PitBatType.PassedBall)
                    {
                        // On a wild pitch or passed ball the shortstop goes to the left side of
                        // second instead. m_fMoveToTargetSqDistance keeps whatever
                        // GetCoverBasePosition set for the first area.
                        targetPosition = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.SecondBaseSideLeft);
                    }

                    fieldingType = FieldingType.Wait;

                    break;

                case ConstBaseballScene.Role.Pitcher:

                    // The pitcher heads home on a wild pitch or passed ball, and on an uncaught
                    // third strike only when isExistRunner(3) is true. Otherwise the target stays
                    // at the pitcher area.
                    bool doDash = false;

                    switch (CurrentAtBatData.PitBatResult)
                    {
                        case Zentenix.Baseball.ConstBaseballScene.PitBatType.WildPitch:
                        case Zentenix.Baseball.ConstBaseballScene.PitBatType.PassedBall:

                            doDash = true;

                            break;

                        case Zentenix.Baseball.ConstBaseballScene.PitBatType.UncaughtThirdStrike:

                            if (CurrentAtBatData.isExistRunner(3))
                            {
                                doDash = true;
                            }

                            break;

                        default:
                            break;
                    }

                    if (doDash)
                    {
                        targetPosition = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.Home);

                        // The run becomes a dash only when RunnerResultList[3] holds a result;
                        // otherwise the pitcher jogs to home.
                        if(CurrentAtBatData.RunnerResultList[3] != Zentenix.Baseball.ConstBaseballScene.RunnerResultType.None)
                        {
                            nameHash = ConstAnimatorStateName.FieldingDashLoop;
                        }
                    }

                    // Runs in every pitcher case, whether or not doDash was set. Any throw entry
                    // aimed at Home moves the target to HomeCover, which also overrides the dash
                    // target but keeps the chosen animation.
                    foreach (var fielderThrowingInfo in CurrentAtBatData.fielderThrowingInfoList)
                    {
                        // ホームベースへの送球がバックアップへの指示だった場合
                        if(fielderThrowingInfo.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Home)
                        {
                            targetPosition = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.HomeCover);
                        }
                    }

                    fieldingType = FieldingType.Wait;

                    break;

                case ConstBaseballScene.Role.Catcher:

                    // The catcher keeps its current animation, and OnUpdate waits for CatcherHit
                    // to progress before changing it. GetCoverBasePosition returns Vector3.zero
                    // for this role, so the LookAt below faces the world origin.
                    this.fieldingType = FieldingType.Catcher;

                    doAnimate = false;

                    break;

                default:
                    fieldingType = FieldingType.Wait;
                    break;
            }

            // The fielder is turned toward the target once. Wait only measures the distance and
            // does no per-frame steering.
            this.Context.transform.LookAt(this.targetPosition);

            if (doAnimate)
            {
                animator.CrossFade(nameHash, 0.0f);
            }
        }

        /// <summary>
        /// Returns the spot a role covers. First, third and pitcher get fixed areas; second and
        /// shortstop get an area refined by BaseballSceneQuery.GetBaseCoverArea; any other role
        /// gets Vector3.zero. Example: a second baseman with PreBaseSituation[1] at 0 starts from
        /// SecondBaseSideFar, and if GetBaseCoverArea returns SecondBase the threshold becomes 4,
        /// so Wait ends within 2 units.
        /// </summary>
        private Vector3 GetCoverBasePosition(BaseballSceneAtBatData atbatData, ConstBaseballScene.Role role)
        {
            Zentenix.Baseball.ConstBaseballScene.Area area = Zentenix.Baseball.ConstBaseballScene.Area.None;

            switch (role)
            {
                case ConstBaseballScene.Role.First:
                    
                    // After an error catch the first baseman stops halfway between FirstBase and
                    // FirstBaseSide and uses a squared arrival radius of 9, which is 3 units.
                    if(BaseballSceneQuery.IsErrorCatch(CurrentAtBatData))
                    {
                        // ボールを見られるように、少し手前に移動する
                        ballPosition *= 0.95f;

                        // ballPosition is scaled by 0.95 just above, which pulls it toward the
                        // world origin; LookAtBallPosition later turns toward this adjusted point.
                        Vector3 pos1 = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.FirstBase);
                        Vector3 pos2 = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.FirstBaseSide);
                        Vector3 newPos = (pos1 + pos2) * 0.5f;

                        m_fMoveToTargetSqDistance = 9f;

                        return newPos;
                    }
                    else
                    {
                        return GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.FirstBaseSide);
                    }
                    

                case ConstBaseballScene.Role.Second:
                    
                    area = Zentenix.Baseball.ConstBaseballScene.Area.SecondBaseSideRight;
                    
                    // A PreBaseSituation[1] value of 0 or more selects the far side of second
                    // instead of the right side, before GetBaseCoverArea makes the final choice.
                    if (CurrentAtBatData.PreBaseSituation[1] >= 0)
                    {
                        area = Zentenix.Baseball.ConstBaseballScene.Area.SecondBaseSideFar;
                    }

                    area = BaseballSceneQuery.GetBaseCoverArea(atbatData, role.ToPosId(), area);

                    break;

                case ConstBaseballScene.Role.Shortstop:
                    
                    area = BaseballSceneQuery.GetBaseCoverArea(atbatData, role.ToPosId(), Zentenix.Baseball.ConstBaseballScene.Area.SecondBaseSideLeft);

                    break;

                case ConstBaseballScene.Role.Third:
                    return GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.ThirdBaseSide);

                case ConstBaseballScene.Role.Pitcher:
                    return GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.Pitcher);
            }

            // Only the area-based roles reach here. SecondBase and FirstBase results get their own
            // squared arrival radii (4 and 10); other areas keep the current value.
            if (area != Zentenix.Baseball.ConstBaseballScene.Area.None)
            {
                if (area == Zentenix.Baseball.ConstBaseballScene.Area.SecondBase)
                {
                    m_fMoveToTargetSqDistance = 4f;
                }
                else if (area == Zentenix.Baseball.ConstBaseballScene.Area.FirstBase)
                {
                    m_fMoveToTargetSqDistance = 10f;
                }
                return GetPosition(area);

            }

            // Reached by roles with no case above, such as Catcher.
            return Vector3.zero;
        }


        /// <summary>
        /// State update.
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        public override void OnUpdate(float deltaTime)
        {
            // Advances fieldingType once per frame. Each branch that finishes switches to Idle,
            // and Idle switches to None once its animation ends.
            float distance = 0f;
            float sqrDistance = 0f;

            switch (this.fieldingType)
            {
                case FieldingType.Idle:

                    // Idle waits for the animation stored in nameHash to end, or for the stop loop
                    // to be playing, then blends into the base wait pose. nameHash becomes -1 and
                    // the state becomes None, so this fires once.
                    if (IsAnimationFinish(nameHash) || EqualAnimationName(ConstAnimatorStateName.FieldingStopLoop))
                    {
                        animator.CrossFade(ConstAnimatorStateName.FieldingOnWaitBase, 0.4f);
                        this.nameHash = -1;
                        this.fieldingType = FieldingType.None;
                    }

                    break;

                case FieldingType.ErrorCover:

                    // ReceiveEventMessage puts only the pitcher and outfield roles into
                    // ErrorCover. The pitcher measures distance to the saved first-base position;
                    // outfielders re-read the live ball each frame, keep facing it and measure to
                    // it.
                    switch (Context.behavior.role)
                    {
                        case ConstBaseballScene.Role.Pitcher:

                            distance = Vector3Utility.FlattenMagnitude(this.Context.transform.position,
                                this.throwBasePositionFirst);

                            nameHash = ConstAnimatorStateName.FieldingStop;

                            break;

                        case ConstBaseballScene.Role.Left:
                        case ConstBaseballScene.Role.Center:
                        case ConstBaseballScene.Role.Right:

                            this.ballObject = BaseballBehaviorBall.Behavior.Target;

                            this.Context.transform.LookAt(this.ballObject.transform.position);

                            distance = Vector3Utility.FlattenMagnitude(this.Context.transform.position,
                                this.ballObject.transform.position);

                            nameHash = ConstAnimatorStateName.FieldingJogStop;

                            break;

                        default:
                            break;
                    }

                    // Arrival is a plain flattened distance compared with coverBaseDistance,
                    // unlike the squared comparisons in Wait and FollowCatchPosition.
                    if (distance < BaseballPlaybackEngine.Instance.fieldingParameter.infieldFieldingData.coverBaseDistance)
                    {
                        animator.CrossFade(nameHash, 0.2f);
                        this.fieldingType = FieldingType.Idle;
                    }

                    break;


                case FieldingType.Wait:

                    // Squared flattened distance to the cover target, compared with
                    // m_fMoveToTargetSqDistance. For example, 2.5 units away gives 6.25, which
                    // ends Wait under a radius of 9 but not under 4.
                    sqrDistance = Vector3Utility.FlattenSqrMagnitude(targetPosition,
                        this.Context.behavior.transform.position);

                    if (sqrDistance <= m_fMoveToTargetSqDistance)
                    {
                        // LookAtBallPosition picks a turning stop animation and stores it in
                        // nameHash, which Idle then waits on.
                        LookAtBallPosition();

                        this.fieldingType = FieldingType.Idle;
                    }

                    break;

                case FieldingType.FollowCatchPosition:

                    sqrDistance = Vector3Utility.FlattenSqrMagnitude(targetPosition,
                        this.Context.behavior.transform.position);

                    // followBallStopDistance is compared directly with a squared distance here; it
                    // is the same value the constructor uses for the Wait threshold.
                    if (sqrDistance <= BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.followBallStopDistance)
                    {
                        animator.CrossFade(ConstAnimatorStateName.FieldingJogStop, 0.1f);
                        this.fieldingType = FieldingType.Idle;

                        ResetLookAt(true);
                    }

                    break;

                case FieldingType.Catcher:

                    // A grounder fielded by the catcher with runners on base switches to the sign
                    // animation early, once IsAnimating(CatcherHit, 0.22f) is false. Any other
                    // play waits for the 0.9 check and returns to the base wait pose.
                    if (this.CurrentAtBatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Catcher
                        && CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder && CurrentAtBatData.HasRunner)
                    {

                        if (!IsAnimating(ConstAnimatorStateName.CatcherHit, 0.22f))
                        {

                            animator.CrossFade(ConstAnimatorStateName.CatcherSign, 0.2f);

                            this.fieldingType = FieldingType.Idle;
                        }
                    }
                    else if (!IsAnimating(ConstAnimatorStateName.CatcherHit, 0.9f))
                    {
                        animator.CrossFade(ConstAnimatorStateName.FieldingOnWaitBase, 0.1f);

                        this.fieldingType = FieldingType.Idle;
                    }

                    break;


                default:
                    break;
            }
        }

        /// <summary>
        /// State exit processing.
        /// </summary>
        public override void OnLeave()
        {
            // Clears the grounder-follow parameter with -1 and releases head tracking, whatever
            // state the fielder was in.
            animator.SetInteger(ConstAnimatorParameter.FielderFollowGrounder, -1);

            ResetLookAt(true);
        }

        /// <summary>
        /// Picks a jog-stop turn from the angle between the flattened forward and the direction to
        /// the target. The dot product shows how far behind the target lies, the sign of the cross
        /// product's y gives the side, and left-handed throwers are mirrored. Example: facing +z
        /// with the target along +x gives dot 0 and cross.y 1, so a right-handed thrower gets
        /// FieldingJogStop90R and a left-handed one FieldingJogStop90L.
        /// </summary>
        private int GetRotationAnimation(Vector3 vec1, Vector3 vec2)
        {
            float rot = Vector3.Dot(vec1, vec2);

            var cross = Vector3.Cross(vec1, vec2);

            if (cross.y > 0)
            {
                // 左投げは逆
                if (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right)
                {
                    return GetJogStopMotionRight(rot);
                }
                else
                {
                    return GetJogStopMotionLeft(rot);
                }
            }
            else
            {
                // 左投げは逆
                if (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right)
                {
                    return GetJogStopMotionLeft(rot);
                }
                else
                {
                    return GetJogStopMotionRight(rot);
                }
            }
        }

        private int GetDashStopMotionRight(float rot)
        {
            if (rot >= -1.0f && rot < -0.75f)
            {
                return ConstAnimatorStateName.FieldingDashStop180;
            }
            else if (rot >= -0.75f && rot < -0.25f)
            {
                return ConstAnimatorStateName.FieldingDashStop90R;
            }
            else if (rot >= -0.25f && rot < 0.25f)
            {
                return ConstAnimatorStateName.FieldingDashStop90R;
            }
            else if (rot >= -0.25f && rot < 0.75f)
            {
                return ConstAnimatorStateName.FieldingDashStop90R;

            }

            return ConstAnimatorStateName.FieldingStop;
        }

        private int GetDashStopMotionLeft(float rot)
        {
            if (rot >= -1.0f && rot < -0.75f)
            {
                return ConstAnimatorStateName.FieldingDashStop180;
            }
            else if (rot >= -0.75f && rot < -0.25f)
            {
                return ConstAnimatorStateName.FieldingDashStop90L;
            }
            else if (rot >= -0.25f && rot < 0.25f)
            {
                return ConstAnimatorStateName.FieldingDashStop90L;
            }
            else if (rot >= -0.25f && rot < 0.75f)
            {
                return ConstAnimatorStateName.FieldingDashStop90L;

            }

            return ConstAnimatorStateName.FieldingStop;
        }

        /// <summary>
        /// Tracing the branches: a dot from -1 up to -0.75 gives the 180 turn, -0.75 up to 0.75
        /// gives the right 90 turn, and 0.75 or more (nearly straight ahead) gives the plain jog
        /// stop.
        /// </summary>
        private int GetJogStopMotionRight(float rot)
        {
            if (rot >= -1.0f && rot < -0.75f)
            {
                return ConstAnimatorStateName.FieldingJogStop180;
            }
            else if (rot >= -0.75f && rot < -0.25f)
            {
                return ConstAnimatorStateName.FieldingJogStop90R;
            }
            else if (rot >= -0.25f && rot < 0.25f)
            {
                return ConstAnimatorStateName.FieldingJogStop90R;
            }
            else if (rot >= -0.25f && rot < 0.75f)
            {
                return ConstAnimatorStateName.FieldingJogStop90R;

            }

            return ConstAnimatorStateName.FieldingJogStop;
        }

        /// <summary>
        /// Same bands as GetJogStopMotionRight, returning the left 90 turn for the middle band.
        /// </summary>
        private int GetJogStopMotionLeft(float rot)
        {
            if (rot >= -1.0f && rot < -0.75f)
            {
                return ConstAnimatorStateName.FieldingJogStop180;
            }
            else if (rot >= -0.75f && rot < -0.25f)
            {
                return ConstAnimatorStateName.FieldingJogStop90L;
            }
            else if (rot >= -0.25f && rot < 0.25f)
            {
                return ConstAnimatorStateName.FieldingJogStop90L;
            }
            else if (rot >= -0.25f && rot < 0.75f)
            {
                return ConstAnimatorStateName.FieldingJogStop90L;

            }

            return ConstAnimatorStateName.FieldingJogStop;
        }

        /// <summary>
        /// Flattens both vectors so only the horizontal angle matters, then cross-fades to the
        /// chosen turn and keeps its hash in nameHash for Idle to wait on.
        /// </summary>
        private void LookAtBallPosition()
        {
            Vector3 lookVec = this.ballPosition - this.Context.behavior.transform.position;

            lookVec.y = 0;

            Vector3 forwardVec = this.Context.behavior.transform.forward;

            forwardVec.y = 0;

            nameHash = GetRotationAnimation(forwardVec, lookVec.normalized);

            animator.CrossFade(nameHash, 0.1f);
        }

        /// <summary>
        /// 受信したイベントメッセージ処理.
        /// </summary>
        /// <param name="message">Message.</param>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {

            switch (message.message)
            {
                case BaseballEventMessage.MessageType.NotifyCatchFly:
                case BaseballEventMessage.MessageType.ThrowingBegin:

                    // cast is null unless the message is a throwing-begin message object; only the
                    // None branch uses it, and it checks for null first.
                    BaseballThrowingBeginEventMessage cast = message as BaseballThrowingBeginEventMessage;

                    switch (this.fieldingType)
                    {
                        case FieldingType.Idle:

                            // In Idle, an infielder reacts only when the ball went to the
                            // outfield. ballPosition is overwritten with each throw entry's base
                            // in turn, so the last one wins, and the fielder turns toward it. An
                            // Invalid target returns at that point without turning, though earlier
                            // entries have already changed ballPosition.
                            if (BaseballSceneQuery.GetPositionAreaType(CurrentAtBatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Outfield
                                && BaseballSceneQuery.GetPositionAreaType(Context.behavior.role.ToPosId()) == ConstBaseballCommon.PositionAreaType.Infield)
                            {
                                foreach (var info in CurrentAtBatData.fielderThrowingInfoList)
                                {
                                    if (info.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Invalid)
                                    {
                                        return;
                                    }

                                    ballPosition = GetCurrentBasePosition(info.m_targetBaseId.ToBaseId());
                                }

                            LookAtBallPosition();
                            }

                            break;
                        // An outfielder still jogging stops as soon as a catch or throw is
                        // reported, without waiting to reach the target.
                        case FieldingType.FollowCatchPosition:

                            animator.CrossFade(ConstAnimatorStateName.FieldingJogStop, 0.1f);
                            this.fieldingType = FieldingType.Idle;

                            ResetLookAt(true);

                            break;

                        case FieldingType.None:

                            if (cast != null)
                            {
                                // 後逸フリ送球の場合はその場に座り込む
                                if (cast.IsOnDiagonalLine(this.Context.behavior.transform.position))
                                {
                                    // The fielder sits down only when on the throw's line and
                                    // closer to its start than the throw's end is. For example,
                                    // with a 20-unit throw a fielder 12 units from the start sits,
                                    // while one 25 units away does not.
                                    var distancePassed = Vector3Utility.FlattenMagnitude(cast.startPos, cast.endPos);
                                    var distanceThrow = Vector3Utility.FlattenMagnitude(cast.startPos, this.Context.behavior.transform.position);

                                    if (distanceThrow < distancePassed)
                                    {
                                        nameHash = ConstAnimatorStateName.FieldingSitDown;
                                        animator.CrossFade(nameHash, 0f);
                                    }
                                }
                            }

                            break;

                    }

                    break;

                case BaseballEventMessage.MessageType.NotifyError:

                    // Only the pitcher and outfielders respond to an error. The pitcher dashes
                    // toward the first-base position saved in OnEnter, and outfielders turn to the
                    // live ball without changing animation; the ErrorCover branch of OnUpdate then
                    // ends each run.
                    switch (this.Context.behavior.role)
                    {
                        case ConstBaseballScene.Role.Pitcher:

                            // ピッチャーはファーストへカバーに入る
                            this.Context.transform.LookAt(this.throwBasePositionFirst);

                            animator.CrossFade(ConstAnimatorStateName.FieldingDashLoop, 0.1f);

                            fieldingType = FieldingType.ErrorCover;


                            break;

                        case ConstBaseballScene.Role.Left:
                        case ConstBaseballScene.Role.Center:
                        case ConstBaseballScene.Role.Right:

                            this.ballObject = BaseballBehaviorBall.Behavior.Target;

                            this.Context.transform.LookAt(this.ballObject.transform.position);

                            fieldingType = FieldingType.ErrorCover;


                            break;

                        default:
                            break;
                    }

                    break;

                default:
                    break;
            }

        }
    }
}
