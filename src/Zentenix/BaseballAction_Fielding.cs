/*
 * Drives a fielder from the moment a batted ball is assigned to them until the catch is finished,
 * as a chain of states. BaseballActionFieldingCatchStart plans the approach once. It weighs the
 * time left before the ball arrives against the running time, and the time until the catch
 * animation's grab event. It then scales animation speed, moves the fielder closer, or places the
 * fielder directly. Results pass through Context.property.fieldingSetting and GrabBallEvent, so
 * CatchStart's OnEnter must run before MoveStop, CatchWait and Catch read them. Catch matches the
 * hand to the ball, registers the grab, and moves on to Throw, relay, CatchEnd or the runner-look.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// Catch開始
	/// 「handheld_catch」ステートの再生開始時間と
	/// WorldPosition[CatchPosition] - 「handheld_catch」のMovingデータの逆引き位置
	/// へ移動する時間を設定する
	/// </summary>
    public class BaseballActionFieldingCatchStart : BaseballActionState
    {

        //対象選手の認識座標
        Vector3 grabBallPosition;

        //捕球アニメーションスタート座標
        Vector3 catchAnimationStartPosition;

        //捕球アニメーションスタート座標のオフセット
        Vector3 catchAnimationOffset;

        //squatMovingのアニメーションスタート座標
        Vector3 stopAnimationStartPosition;

        //squatMovingのアニメーションスタート座標のオフセット
        Vector3 stopOffset;

        //行動開始位置
        Vector3 startPosition;

        //打球が捕球場所に到達するまでの時間（アニメーション待ち）
        float battingToGrabSeconds;

        //いつまでに走るか
        float stopDistance;
        /// <summary>
        /// Planned running time before the stop or catch animation. OnUpdate compares it with
        /// Context.m_fPlayTime, which OnEnter resets to zero, so it works as a deadline even when
        /// the distance check never fires.
        /// </summary>
        float m_fDashSeconds;

        //移動アニメーション
        int moveAnimationNameHash;

        //動かなくていい時用のフラグ
        bool isSkipMove;

        public BaseballActionFieldingCatchStart()
        {
        }

        /// <summary>
        /// Plans everything in one pass: when the ball arrives, where the catch animation must
        /// start so its grab event meets the ball, and how long running takes. It then either
        /// rescales animation speed, moves the fielder forward, or places the fielder at the start
        /// point and skips running.
        /// </summary>
        public override void OnEnter()
        {
            Context.m_fPlayTime = 0f;

            startPosition = Context.behavior.transform.position;

            isSkipMove = false;

            // Default crossfade length FieldingCatch uses when entering the catch state; the
            // pitcher-liner skip path raises it to 0.2 s below.
            Context.property.fieldingSetting.duration = 0.1f;

            grabBallPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
            // battingToGrabSeconds is the time budget every later branch is measured against; each
            // subtraction below makes the catch start earlier.
            battingToGrabSeconds = BaseballPlaybackEngine.Instance.persistentData.ToFielderReachSeconds;

            //ランナータッチ両手間取り対応 ループで捕球位置に到達するため捕球モーションを早める
            battingToGrabSeconds -= BaseballPlaybackEngine.Instance.persistentData.runningCatchOnBaseDelay;

            var catchAnimationDelay = 0.0f;

            // Battery players lose the scene-switch wait. Other fielders lose
            // fieldingActionBeginSeconds unless the play is a bunt fly out, and only that case
            // sets catchAnimationDelay, which the stopped-ball branch reuses.
            if (Context.behavior.role == ConstBaseballScene.Role.Pitcher || Context.behavior.role == ConstBaseballScene.Role.Catcher)
            {
                //ハンドヘルドロゴ表示でのカバーリングに切り替わる時間分-する。
                battingToGrabSeconds -= BaseballPlaybackEngine.Instance.persistentData.currentPrecompiledData.waitTimeToChangeFieldingScene;
            }
            else if (!BaseballSceneQuery.IsBuntFlyOut(CurrentAtBatData))
            {
                //打球ごとにCatch開始時間を調整する
                catchAnimationDelay = BaseballPlaybackEngine.Instance.fieldingParameter.waitTimeData.fieldingActionBeginSeconds;
                battingToGrabSeconds -= catchAnimationDelay;
            }


            // Every role plays the shared catch state; FieldingCatch reads stateNameHash back when
            // it enters.
            var catchAnimationNameHash = ConstAnimatorStateName.FieldingSharedCatch;
            Context.property.fieldingSetting.stateNameHash = catchAnimationNameHash;
            moveAnimationNameHash = GetMoveAnimationNameHash();
            Context.property.GrabBallEvent = BaseballEventMessage.MessageType.GrabBall;
            // The glove GrabBall event is preferred; DirectGrabBall is used only when the clip
            // lacks GrabBall but has the bare-hand event. With neither, GrabBall stays selected.
            if (!HasEventFireSeconds(catchAnimationNameHash, BaseballEventMessage.MessageType.GrabBall))
            {
                if (HasEventFireSeconds(catchAnimationNameHash, BaseballEventMessage.MessageType.DirectGrabBall))
                {
                    Context.property.GrabBallEvent = BaseballEventMessage.MessageType.DirectGrabBall;
                }
            }

            // Placement, speed and facing all depend on this event info; when it is null, only the
            // crossfade and look-at at the end of OnEnter run.
            var eventInfo = GetEventInfo(catchAnimationNameHash);
            if (eventInfo != null)
            {
                var fireSeconds = EventFireSeconds(catchAnimationNameHash, Context.property.GrabBallEvent);
                // Turns the event time into a fraction of the clip: an event at 0.6 s in a 1.2 s
                // clip gives 0.5, which FieldingCatch uses for hand matching and to detect the
                // grab moment.
                Context.property.fieldingSetting.targetNormalizedTime = fireSeconds / eventInfo.length;
                // スタートアニメーション座標決定
                Vector3 catchDirection = Vector3.zero;
				// 打球座標ではなく、ホームとの位置関係で方向を決める
				if (Context.behavior.role == ConstBaseballScene.Role.Catcher)
				{
					// The catcher's direction runs from the ball to home; a moving fielder's runs
					// from the ball back toward the fielder; a standing fielder's runs from home
					// toward the ball.
					catchDirection = grabBallPosition.FlattenDirection(GetPosition(ConstBaseballScene.Area.Home));
				}
				else if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveType != BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.Stand)
				{
					catchDirection = grabBallPosition.FlattenDirection(Context.transform.position);
				}
				else
				{
					catchDirection = GetPosition(ConstBaseballScene.Area.Home).FlattenDirection(grabBallPosition);
				}

				Vector3 metadataMoveDistance = Vector3.zero;
				// The move distance comes from metadata for
				// fieldingInformation.catchAnimationName, not from the shared state. It stays zero
				// if the animation or its event is not found.
				BaseballAnimationParameter.AnimationInfo catchAnimationInfo = BaseballAnimationParameter.GetAnimationInfo(
					BaseballPlaybackEngine.Instance.animationParameter.animationInfoListFielder,
					BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.catchAnimationName);
				if (catchAnimationInfo != null)
				{
					BaseballAnimationParameter.EventInfo catchEventInfo = BaseballAnimationParameter.GetEventInfo(
						catchAnimationInfo,
						Context.property.GrabBallEvent.ToString());
					if (catchEventInfo != null)
					{
						metadataMoveDistance.z = catchEventInfo.moveDistance;
					}
				}
				// Kept as a field because OnUpdate uses its length as the arrival radius around
				// the ball in the non-Stand case.
				catchAnimationOffset = CalculationAnimationOffset(metadataMoveDistance, catchDirection);

				catchAnimationStartPosition = grabBallPosition + catchAnimationOffset;
				// Flattened so later distance checks and LookAt calls ignore ball height.
				catchAnimationStartPosition.y = 0;

				// Stays 1 unless a branch below rescales it; it is applied once, through
				// SetAnimationSpeed after the branches.
				float nomalMoveAnimationSpeed = 1.0F;
                Context.property.fieldingSetting.normalizedTime = 0;
				// Stand type: run to a point short of the catch start, play a stop clip, then
				// catch. The time budget must cover dash, stop clip and grab event.
				if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveType == BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.Stand)
				{
					stopDistance = 0;
					// If the stop clip has no metadata, stopDistance stays zero, and OnUpdate then
					// ends the run only on the time deadline.
					Context.property.fieldingSetting.moveStopAnimationNameHash = GetMoveStopAnimationNameHash(grabBallPosition);
					AnimationClip moveStopAnimation = GetAnimationClipToFilePathHash(Context.property.fieldingSetting.moveStopAnimationNameHash);
					BaseballAnimationParameter.AnimationInfo moveStopAnimationInfo = BaseballAnimationParameter.GetAnimationInfo(
						BaseballPlaybackEngine.Instance.animationParameter.animationInfoListFielder,
						moveStopAnimation.name);
					if (moveStopAnimationInfo != null)
					{
						stopDistance = moveStopAnimationInfo.moveDistance;
					}
					// The stop clip starts stopDistance back along the line from the catch start
					// toward the fielder, a point between the two.
					stopOffset = catchAnimationStartPosition.FlattenDirection(Context.transform.position) * stopDistance;
					stopAnimationStartPosition = catchAnimationStartPosition + stopOffset;
					stopAnimationStartPosition.y = 0;


					float stopDistance2 = Context.transform.position.FlattenMagnitude(stopAnimationStartPosition);
					m_fDashSeconds = stopDistance2 / BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveAnimationSpeed;
					var moveSeconds = m_fDashSeconds + moveStopAnimation.length + fireSeconds;
					// Example: 10 m at moveAnimationSpeed 5 is a 2 s dash. Adding a 0.8 s stop
					// clip and a 0.5 s grab event gives moveSeconds 3.3, so a 4 s budget leaves
					// waitSeconds 0.7 for FieldingCatchWait.
					var waitSeconds = battingToGrabSeconds - moveSeconds;
					Context.property.fieldingSetting.waitSeconds = waitSeconds;

					// On a liner to the pitcher the fielder is placed at the catch start facing
					// home and waits only until the grab event must begin.
					if (BaseballSceneQuery.IsPitcherLiner(CurrentAtBatData))
					{
						Context.transform.position = catchAnimationStartPosition;
						Context.transform.LookAt(GetPosition(ConstBaseballScene.Area.Home));
						Context.property.fieldingSetting.waitSeconds = battingToGrabSeconds - fireSeconds;
						m_fDashSeconds = 0;
						isSkipMove = true;
					}
					else if (waitSeconds < 0)
					{
						// 間に合わない場合は、移動距離を詰めて対処する
						if (m_fDashSeconds + waitSeconds > 0)
						{
							// If the dash can absorb the shortfall, the fielder is moved forward
							// by the distance it could not run and the dash shrinks. Example: dash
							// 2 s, waitSeconds -0.5 and speed 5 move the fielder 2.5 m closer and
							// leave a 1.5 s dash. waitSeconds stays negative, so MoveStop goes
							// straight to the catch.
							float seconds = Mathf.Abs(waitSeconds) * BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveAnimationSpeed;

							Context.transform.position += (stopAnimationStartPosition - Context.transform.position).normalized * seconds;
							m_fDashSeconds += waitSeconds;
						}
						else
						{
							// この処理はバントと合わせて見直し対象
							// 本来はホームとキャッチポジションの座標からカバーリングを判定した方がいい
							// (暫定でバントのランナー無し時の処理をこちらに回した)
							float waitTimeRatio = moveSeconds / battingToGrabSeconds;
							// アニメーション速度は1.7倍が上限なので、超える場合は即立ち状態にする
							if (battingToGrabSeconds > Mathf.Epsilon && waitTimeRatio < 1.7f)
							{
								// Speeds the animation up by the overrun, e.g. moveSeconds 3.3
								// over a 2.5 s budget gives 1.32. A ratio of 1.7 or more, or a
								// budget at or below epsilon, places the fielder directly instead.
								nomalMoveAnimationSpeed = waitTimeRatio;
							}
							else
							{
								Context.transform.position = catchAnimationStartPosition;
								Context.transform.LookAt(GetPosition(ConstBaseballScene.Area.Home));
								Context.property.fieldingSetting.waitSeconds = battingToGrabSeconds - fireSeconds;
								m_fDashSeconds = 0;
								isSkipMove = true;
							}
						}
					}
				}
				else
				{
					//停止状態から捕球点までの距離
                    float stopDistance2 = Context.transform.position.FlattenMagnitude(catchAnimationStartPosition);

					// Non-Stand: moveSeconds is just dash plus grab event, with no stop clip.
					m_fDashSeconds = stopDistance2 / BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveAnimationSpeed;
					var moveSeconds = m_fDashSeconds + fireSeconds;
					// A zero or negative budget places the fielder at the catch start at once, as
					// in the pitcher-liner case.
					if (battingToGrabSeconds < Mathf.Epsilon)
					{
						Context.transform.position = catchAnimationStartPosition;
						Context.transform.LookAt(GetPosition(ConstBaseballScene.Area.Home));
						Context.property.fieldingSetting.waitSeconds = battingToGrabSeconds - fireSeconds;
						m_fDashSeconds = 0;
						isSkipMove = true;
					}
					else
					{
						// 止まっているボールは速めに取りに行く
						if (BaseballPlaybackEngine.Instance.persistentData.currentPrecompiledData.battedDetail.catchStoppedBall)
						{
							// Only ever slows down: 2 s of movement in a 4 s budget gives speed
							// 0.5, and the deadline stretches to the budget minus
							// catchAnimationDelay. When already late, nothing changes and speed
							// stays 1.
							if (moveSeconds < battingToGrabSeconds)
							{
								nomalMoveAnimationSpeed = moveSeconds / battingToGrabSeconds;

								m_fDashSeconds = battingToGrabSeconds - catchAnimationDelay;
							}
						}
						else
						{
							// The speed can land above or below 1, stretching or compressing the
							// run so that arrival fits the budget.
							nomalMoveAnimationSpeed = moveSeconds / battingToGrabSeconds;

							//バントで、1塁か3塁の場合は速度を1.2倍までに抑える
							if (CurrentAtBatData.SwingType == ConstBaseballScene.SwingType.Bunt)
							{
								if (Context.behavior.role == ConstBaseballScene.Role.First ||
								   Context.behavior.role == ConstBaseballScene.Role.Third)
								{
									if (nomalMoveAnimationSpeed > 1.2f)
									{
										// Capping example: budget 2 s, dash 2.5 s and event 0.5 s
										// give speed 1.5. moveSeconds becomes 2.4 and the dash
										// 1.9, the fielder is moved forward by 0.6 s of running,
										// and speed becomes exactly 1.2. If the capped dash would
										// be zero or less, the old dash is restored and the speed
										// stays above 1.2.
										float preDashSeconds = m_fDashSeconds;

										moveSeconds = battingToGrabSeconds * 1.2f;
										m_fDashSeconds = moveSeconds - fireSeconds;

										if (m_fDashSeconds > 0)
										{
											float plusSeconds = preDashSeconds - m_fDashSeconds;

											float nextDistance = BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveAnimationSpeed * plusSeconds;

											// This shift heads toward the ball itself, not toward
											// the catch start.
											Context.transform.position += (Context.transform.position.FlattenDirection(grabBallPosition) * (nextDistance));

											nomalMoveAnimationSpeed = moveSeconds / battingToGrabSeconds;

										}
										else
										{
											m_fDashSeconds = preDashSeconds;
										}
									}
								}
							}
						}
					}
				}
				// 移動速度をきめる
				SetAnimationSpeed(nomalMoveAnimationSpeed);

				// 指定位置探索
				Vector3 distance = catchAnimationStartPosition - Context.behavior.transform.position;
				// Within about 0.71 m (squared 0.5) of the catch start, the fielder faces the
				// flattened ball position instead of the start point.
				distance.y = 0;
				// 地点付近.
				if (distance.sqrMagnitude < 0.5F)
				{
					var ball = grabBallPosition;
					ball.y = 0;
					Context.transform.LookAt(ball);
				}
				else
				{
					Context.transform.LookAt(catchAnimationStartPosition);
				}

				// Stored for BaseballActionFieldingCatchMoveStop, which matches the root to this
				// point.
				Context.property.fieldingSetting.startPosition = catchAnimationStartPosition;
			}


			// A skipped move on a pitcher liner plays no idle clip; the 0.2 s duration is used
			// when FieldingCatch crossfades into the catch. Other skips show idle until CatchWait
			// hands over.
			if (isSkipMove)
			{
				if (BaseballSceneQuery.IsPitcherLiner(CurrentAtBatData))
				{
					Context.property.fieldingSetting.duration = 0.2f;
				}
				else
				{
					animator.CrossFade(ConstAnimatorStateName.FieldingIdle, 0f);
				}
			}
			else
			{
				animator.CrossFade(moveAnimationNameHash, 0f);
			}


			// Paired with ResetLookAt in FieldingCatch.CatchBall.
			SetLookAt(BallBehavior);
		}

		/// <summary>
		/// Either distance or the dash deadline can end the run, so the catch still starts on time
		/// when the fielder has not covered the planned distance.
		/// </summary>
		public override void OnUpdate(float deltaTime)
		{
			var distance = 0.0F;
			if (isSkipMove)
			{
				ChangeState(BaseballActionState.FieldingCatchWait);
			}
			else if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveType == BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.Stand)
			{
				distance = Context.transform.position.FlattenMagnitude(catchAnimationStartPosition);
				// Stand: reaching stopDistance of the catch start or passing the deadline starts
				// the stop clip. On timeout the fielder is snapped to the stop start after the
				// state change is requested.
				if (distance < stopDistance)
				{
					ChangeState(BaseballActionState.FieldingCatchMoveStop);
				}
				else if (Context.m_fPlayTime >= m_fDashSeconds)
				{
					ChangeState(BaseballActionState.FieldingCatchMoveStop);
					Context.transform.position = stopAnimationStartPosition;
				}
			}
			else
			{
				distance = Context.transform.position.FlattenMagnitude(grabBallPosition);
				// Non-Stand arrival: within the offset radius of the ball, or past the deadline.
				if(distance < catchAnimationOffset.magnitude || Context.m_fPlayTime >= m_fDashSeconds)
				{
					// A fielder now farther from its start than the ball is has run past it, so it
					// is clamped onto the ball position.
					if((Context.transform.position - startPosition).sqrMagnitude > (grabBallPosition - startPosition).sqrMagnitude)
					{
						Context.transform.position = grabBallPosition;
					}

					if(BaseballSceneQuery.IsErrorCatch(CurrentAtBatData))
					{
						ChangeState(BaseballActionState.FieldingErrorCatch);
					}
					else
					{
						ChangeState(BaseballActionState.FieldingCatch);
					}

					// UI層へ位置補正済みだよってMessageを送る
					BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.GrabStartPositionArrival, CurrentAtBatData));
				}
				else if (moveAnimationNameHash != ConstAnimatorStateName.FieldingDashLoop)
				{
                    // Unit ground directions from the fielder toward the live ball and toward
                    // home.
                    Vector3 ballPos = Context.behavior.transform.position.FlattenDirection(BallBehavior.WorldPosition);
                    Vector3 homePos = Context.behavior.transform.position.FlattenDirection(GetPosition(ConstBaseballScene.Area.Home));

					// 2.0943951 rad is 120°, whose cosine is -0.5. When the two directions are
					// more than 120° apart, the fielder switches to the dash loop with a 0.2 s
					// blend; the hash check above keeps this to one switch.
					if(Vector3.Dot(homePos,ballPos)<Mathf.Cos(2.0943951F))
                    {
						moveAnimationNameHash = ConstAnimatorStateName.FieldingDashLoop;
						animator.CrossFade(ConstAnimatorStateName.FieldingDashLoop, 0.2f);
					}
				}
			}
		}
		public override void OnLeave()
		{

		}

		/// <summary>
		/// Chooses the stop clip by the approach angle to the ball-to-home line. Catchers and
		/// approaches within 45° of it use the front stop; the rest use a 90° stop whose side
		/// follows the cross product sign.
		/// </summary>
		int GetMoveStopAnimationNameHash(Vector3 grabBallPosition)
		{
			if(Context.behavior.role == ConstBaseballScene .Role .Catcher)
			{
				return ConstAnimatorStateName.FieldingJogStopFront;
			}

			Vector3 catcher_to_grab = Context.transform.position.FlattenDirection(grabBallPosition);						// 捕球者→打球
			Vector3 grab_to_home = grabBallPosition.FlattenDirection(GetPosition(ConstBaseballScene.Area.Home));		// 打球→ホーム

			// grab_to_homeと同じ向きだった場合
			float dot = Vector3.Angle(catcher_to_grab, grab_to_home);
			if (dot <= 45.0F)
			{
				return ConstAnimatorStateName.FieldingJogStopFront;
			}

			// Example with y up: fielder-to-ball +x and ball-to-home +z give
			// Cross((1,0,0),(0,0,1)) = (0,-1,0), so a thrower not marked Left gets 90L. A
			// left-hander swaps the operands, gets y = +1, and gets 90R.
			Vector3 cross = Vector3.Cross(catcher_to_grab, grab_to_home);
			// 左投げの場合
			if (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Left)
			{
				cross = Vector3.Cross(grab_to_home, catcher_to_grab);
			}
			if (cross.y >= 0.0F)
			{
				return ConstAnimatorStateName.FieldingJogStop90R;
			}

			return ConstAnimatorStateName.FieldingJogStop90L;
		}
	}


	public class BaseballActionFieldingCatchMove : BaseballActionState
	{
		public BaseballActionFieldingCatchMove()
		{
		}

		public override void OnEnter()
		{
		}

		public override void OnUpdate(float deltaTime)
		{
		}

		public override void OnLeave()
		{
		}
	}


	// 立ち止まる
	public class BaseballActionFieldingCatchMoveStop : BaseballActionState
	{
		public BaseballActionFieldingCatchMoveStop()
		{
		}

		/// <summary>
		/// The rotation facing home is found with a temporary LookAt, then the old rotation is
		/// restored, so the body turns only through MatchTarget while the stop clip plays. Catchers
		/// get no match target.
		/// </summary>
		public override void OnEnter()
		{
			animator.CrossFade(Context.property.fieldingSetting.moveStopAnimationNameHash, 0.01f);

			if(Context.behavior.role!=ConstBaseballScene.Role.Catcher)
			{
                Quaternion preQuaternion = Context.transform.rotation;

                Context.transform.LookAt(GetPosition(ConstBaseballScene.Area.Home));

                Quaternion targetRotation = Context.transform.rotation;

                Context.transform.rotation = preQuaternion;

				SetMatchTarget(Context.property.fieldingSetting.moveStopAnimationNameHash, () =>
				{
					// Pulls the root to the stored catch start, with position weighted by
					// Vector3Utility.plane and rotation fully, between 10% and 100% of the clip.
					animator.MatchTarget(Context.property.fieldingSetting.startPosition,
										 targetRotation,
										 AvatarTarget.Root,
										 new MatchTargetWeightMask(global::Vector3Utility.plane, 1.0f),
										 0.1f,
										 1.0f
										 );
				});
			}
		}

		public override void OnUpdate(float deltaTime)
		{
			// When the stop clip ends, ResetAnimationSpeed undoes CatchStart's scaling. A positive
			// waitSeconds means time to spare; otherwise the catch starts at once.
			if (!IsAnimating(Context.property.fieldingSetting.moveStopAnimationNameHash, 1.0F))
			{
				// モーションスピード調整をリセット
				ResetAnimationSpeed();
				if (Context.property.fieldingSetting.waitSeconds > 0)
				{
					ChangeState(BaseballActionState.FieldingCatchWait);
				}
				else if (BaseballSceneQuery.IsErrorCatch(CurrentAtBatData))
				{
					ChangeState(BaseballActionState.FieldingErrorCatch);
				}
				else
				{
					ChangeState(BaseballActionState.FieldingCatch);
				}
				
				// UI層へ位置補正済みだよってMessageを送る
				BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.GrabStartPositionArrival, CurrentAtBatData));

			}
		}

		public override void OnLeave()
		{
		}
	}

	// 待機（これが無いとタイミングを取るのが困難
	public class BaseballActionFieldingCatchWait : BaseballActionState
	{
		/// <summary>
		/// Time since entering, compared against waitSeconds from CatchStart.
		/// </summary>
		float countSeconds;

		public BaseballActionFieldingCatchWait()
		{
		}

		public override void OnEnter()
		{
			countSeconds = 0;

			// Only fly balls get a new animation here; other types keep whatever was already
			// playing.
			if (CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly)
			{
				animator.CrossFadeInFixedTime(ConstAnimatorStateName.FieldingCatchWait, 0.5f);
			}

		}

		public override void OnUpdate(float deltaTime)
		{
			countSeconds += deltaTime;
			// A waitSeconds of zero or less ends the wait on the first update.
			if (countSeconds >= Context.property.fieldingSetting.waitSeconds)
			{
				if (BaseballSceneQuery.IsErrorCatch(CurrentAtBatData))
				{
					ChangeState(BaseballActionState.FieldingErrorCatch);
				}
				else
				{
					ChangeState(BaseballActionState.FieldingCatch);
				}
			}
		}

		public override void OnLeave()
		{
		}
	}

	/// <summary>
	/// ハンドヘルド捕球
	/// </summary>
	public class BaseballActionFieldingCatch : BaseballActionState
	{
		/// <summary>
		/// Starts as the catch state and switches to FieldingSharedErrorThrow when the runner-look
		/// begins, so the grab and finish checks follow whichever clip is playing.
		/// </summary>
		int nameHash;

		/// <summary>
		/// 投げるアクションが入るかどうか
		/// </summary>
		bool isLastPlay;

		/// <summary>
		///  中継のアクションに入るかどうか
		/// </summary>
		bool isRelayAction;

		/// <summary>
		/// タグアップのアクションに入るかどうか
		/// </summary>
		bool isTagup;

		/// <summary>
		/// タグアップモーション演出を待つ時間
		/// </summary>
		float tagupWaitSeconds;


		/// <summary>
		/// Keeps CatchBall to one run, since OnUpdate and ReceiveEventMessage can both call it.
		/// </summary>
		bool isCatchFinish;

		/// <summary>
		/// ステートを遷移するかどうか
		/// </summary>
		bool isChangeState;

		/// <summary>
		/// ランナーの方を見るかどうか
		/// </summary>
		bool isCheckRunner;

		/// <summary>
		/// Facing for the runner-look match target, captured in OnEnter and read in the lambda.
		/// </summary>
		Quaternion m_qRotate;

		public BaseballActionFieldingCatch()
		{
		}

		public override void OnEnter()
		{
			// isLastPlay and isRelayAction start true; CatchBall sets their real values when the
			// ball is grabbed.
			isLastPlay = true;
			isRelayAction = true;
			isTagup = false;
			isCatchFinish = false;
			isCheckRunner = false;
			tagupWaitSeconds = 0;

			nameHash = Context.property.fieldingSetting.stateNameHash;
			// Enters the catch state using the normalizedTime (0) and duration (0.1 s, or 0.2 s
			// for a pitcher liner) that CatchStart set.
			animator.CrossFadeInFixedTime(nameHash,
										  Context.property.fieldingSetting.duration,
										  0,
										  Context.property.fieldingSetting.normalizedTime);
			Vector3 grabPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;

			// ベアハンドで捕球処理は特殊なので分ける
			if (Context.property.GrabBallEvent == BaseballEventMessage.MessageType.DirectGrabBall)
			{
				MatchBareTarget(nameHash,
								grabPosition,
								Context.property.fieldingSetting.targetNormalizedTime);
			}
			else
			{
				MatchGloveTarget(nameHash,
								 Context.property.fieldingSetting.normalizedTime,
								 Context.property.fieldingSetting.targetNormalizedTime);
			}

			// ピッチャーの場合は、ライナーの時は向きを変える
			// そうしないと当たる可能性が高い
			if (BaseballSceneQuery.IsPitcherLiner(CurrentAtBatData))
			{
				// For a pitcher liner, z is set to an absolute -5 rather than offset. A catcher on
				// a grounder looks 3 units further along -z.
				grabPosition.z = -5.0F;
			}
			else if (Context.behavior.role == ConstBaseballScene.Role.Catcher && CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder)
			{
				grabPosition.z -= 3.0F;
			}

			grabPosition.y = 0;

			Context.transform.LookAt(grabPosition);

			// タグアップモーション演出を待つかを判定する為、ロジック前に設定
			isChangeState = false;

			// Stopped balls skip speed fitting; CatchStart already timed them.
			if (!BaseballPlaybackEngine.Instance.persistentData.currentPrecompiledData.battedDetail.catchStoppedBall)
			{
				float playTime = Context.m_fPlayTime;

				if (Context.behavior.role != ConstBaseballScene.Role.Pitcher && Context.behavior.role != ConstBaseballScene.Role.Catcher)
				{
					// Non-battery fielders add fieldingActionBeginSeconds to the elapsed time,
					// matching the delay CatchStart takes off their budget.
					playTime += BaseballPlaybackEngine.Instance.fieldingParameter.waitTimeData.fieldingActionBeginSeconds;
				}

				// 捕球までの時間
				float catchSeconds = BaseballPlaybackEngine.Instance.persistentData.ToBattedPositionSeconds - playTime;

				//ランナータッチ両手間取り対応 ループで捕球位置に到達するため捕球モーションを早める
				catchSeconds -= BaseballPlaybackEngine.Instance.persistentData.runningCatchOnBaseDelay;

                var fireSeconds = EventFireSeconds(nameHash, Context.property.GrabBallEvent);
				if (catchSeconds > Mathf.Epsilon)
				{
					// 捕球モーションの時間に調整
					float offsetSpeed = fireSeconds / catchSeconds;

					SetAnimationSpeed(offsetSpeed);
				}
			}

			ConstBaseballCommon.PosId catchPlayerPosId = ConstBaseballCommon.PosId.None;
			if(CurrentAtBatData.fielderThrowingInfoList != null)
			{
				// Only the first throwing step is read; with a null list the catcher id stays
				// None.
				var firstStep = CurrentAtBatData.fielderThrowingInfoList[0];
				catchPlayerPosId = firstStep.m_catchPlayerPosId;
			}

			// ランナーがいるフライ捕球で送球しない時は、ランナーの方を向く
			if (isLastPlay && CurrentAtBatData.HasRunner && catchPlayerPosId == ConstBaseballCommon.PosId.None &&
			    CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly && CurrentAtBatData.OutCount < 2)
			{
				if (Context.behavior.role == ConstBaseballScene.Role.First ||
					Context.behavior.role == ConstBaseballScene.Role.Second ||
					Context.behavior.role == ConstBaseballScene.Role.Third ||
					Context.behavior.role == ConstBaseballScene.Role.Shortstop)
				{

					Vector3 runnerPos = Vector3.zero;
					// Only the lead runner counts, checked from third down to first. The look is
					// dropped when the ball was hit to the fielder who covers that runner's base.
					if (CurrentAtBatData.isExistRunner(3))
					{
						if (CurrentAtBatData.BattedResultInfo.BattedBallPosId != ConstBaseballCommon.PosId.Third)
						{
							isCheckRunner = true;
							runnerPos = GetCurrentBasePosition(ConstBaseballCommon.BaseId.Third);
						}
					}
					else if (CurrentAtBatData.isExistRunner(2))
					{
						if (CurrentAtBatData.BattedResultInfo.BattedBallPosId != ConstBaseballCommon.PosId.Second &&
							CurrentAtBatData.BattedResultInfo.BattedBallPosId != ConstBaseballCommon.PosId.Shortstop)
						{
							isCheckRunner = true;
							runnerPos = GetCurrentBasePosition(ConstBaseballCommon.BaseId.Second);
						}
					}
					else if (CurrentAtBatData.isExistRunner(1))
					{
						if (CurrentAtBatData.BattedResultInfo.BattedBallPosId != ConstBaseballCommon.PosId.First)
						{
							isCheckRunner = true;
							runnerPos = GetCurrentBasePosition(ConstBaseballCommon.BaseId.First);
						}
					}

					if (isCheckRunner)
					{
		                runnerPos.y = 0;

						// ここは仮対応：フォロースルー終了まで ------------------------------
						// targetNameHashを変更するとキャッチのアニメーションが変わるので
						// SetMatchTargetを使用して投球に備える。フォロースルー終了まで
						var diff = Context.transform.position.FlattenDirection(runnerPos);
						// 75度回転させる
						var lookAtOffset = 75f;
						// The runner direction is turned 75° about the vertical axis: positive for
						// right-handed throwers, negative otherwise.
						if (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right)
						{
							diff = Quaternion.AngleAxis(lookAtOffset, Vector3.up) * diff;
						}
						else
						{
							diff = Quaternion.AngleAxis(-lookAtOffset, Vector3.up) * diff;
						}
						m_qRotate = Quaternion.LookRotation(diff);

						// Matches rotation only (position weight zero) within the first 10% of
						// FieldingSharedErrorThrow, which OnUpdate crossfades into after the
						// catch.
						SetMatchTarget(ConstAnimatorStateName.FieldingSharedErrorThrow, () =>
						{
							animator.MatchTarget(Vector3.zero,
												 m_qRotate,
												 AvatarTarget.Root,
												 new MatchTargetWeightMask(Vector3.zero, 1.0f),
												 0.0f,
												 0.1f
												 );
						});
					}
				}
			}
		}

		public override void OnUpdate(float deltaTime)
		{
			// 捕球
			bool isGrab = !IsAnimating(nameHash, Context.property.fieldingSetting.targetNormalizedTime);
			// isGrab turns true once the clip passes targetNormalizedTime; isFinish turns true at
			// the end of the clip in nameHash.
			bool isFinish = !IsAnimating(nameHash, 1.0f);

			if (isTagup)
			{
				// 0.4 s after CatchBall starts the tag-up timer, isChangeState is set; it gates
				// the CatchBall call below.
				tagupWaitSeconds += deltaTime;
				if (tagupWaitSeconds >= 0.4f)
				{
					isChangeState = true;
				}
			}

			// Catch-to-throw: at the grab moment the state goes straight to Throw. With the
			// bare-hand flag the catch is registered first; otherwise only the speed is reset and
			// CatchBall is not called here.
			if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.isCatchToThrow)
			{
				// このままスロー処理になるケース
				if (isGrab)
				{
					// ベアハンド送球はボールを握ったままスロー処理に繋げる
					if ((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_BARED_CATCH_TO_THROW) != 0)
					{
						CatchBall();
					}
					else
					{
						ResetAnimationSpeed();
					}

					ChangeState(BaseballActionState.Throw);
				}
			}
			else if (isGrab)
			{
				ResetAnimationSpeed();

				if (!isChangeState)
				{
					CatchBall();
				}

				// After 70% of the catch clip, the state switches to the error-throw clip.
				// nameHash follows, so isFinish now tracks that clip's end.
				if (isCheckRunner && !IsAnimating(nameHash, 0.70f))
				{
					isCheckRunner = false;
					nameHash = ConstAnimatorStateName.FieldingSharedErrorThrow;
					animator.CrossFade(ConstAnimatorStateName.FieldingSharedErrorThrow, 0.1f);
				}

				// アニメーションが終了したら
				if (isFinish)
				{
					// 投げて終わる or 中継 or なんもなしで終わる
					if (isLastPlay)
					{
						// With no throw pending, the state goes to relay when allowed, else to
						// CatchEnd; a pending throw goes to Throw.
						if (isRelayAction)
						{
							ChangeState(BaseballActionState.FieldingFlyRelayIn);
						}
						else
						{
							ChangeState(BaseballActionState.FieldingCatchEnd);
						}
					}
					else
					{
						ChangeState(BaseballActionState.Throw);
					}
				}
			}
		}

		public override void OnLeave()
		{
			// Also covers exits that skip the grab-time reset, such as the catch-to-throw path.
			ResetAnimationSpeed();
		}

		/// <summary>
		/// 捕球処理。捕球後に投げるか、中継に入るかを判断する
		/// </summary>
		public void CatchBall()
		{
			// 重複させない
			if (isCatchFinish) return;

			// Grabs with the event chosen in CatchStart: bare hand or glove.
			if (Context.property.GrabBallEvent == BaseballEventMessage.MessageType.DirectGrabBall)
			{
				GrabBallDirectly(true);
			}
			else
			{
				GrabBall(true);
			}

			ResetLookAt(true);

			ResetAnimationSpeed();

			// 捕球完了時に捕球後の処理が行われるかどうか
			if (Context.property.ActionList.NeedsThrow)
			{
				// A false isLastPlay sends OnUpdate to Throw when the clip ends.
				isLastPlay = false;
			}
			else
			{
				isLastPlay = true;
			}

			// Relay defaults on; later conditions can only turn it off: a fine play, banRelay, any
			// runner (which also starts the tag-up timer) or an inning change.
			isRelayAction = true;

			if (CurrentAtBatData.isFinePlay())
			{
				isRelayAction = false;
			}

			// 中継に入れない属性を持っている場合
			if (Context.property.fieldingSetting.banRelay)
			{
				isRelayAction = false;
			}

			// ランナーがいてフライの処理
			if (CurrentAtBatData.HasRunner)
			{
				isRelayAction = false;
				isTagup = true;
				tagupWaitSeconds = 0;
			}

			if (CurrentAtBatData.IsInningChange)
			{
				isRelayAction = false;
			}

			// The out is signalled only for non-hit liners and flies; grounders and hits skip it.
			if (CurrentAtBatData.BattedResultInfo.BattedResultType != ConstBaseballCommon.BattedResultType.Hit)
			{
				switch (CurrentAtBatData.BattedResultInfo.BattedBallType)
				{
					case ConstBaseballCommon.BattedBallType.Liner:
					case ConstBaseballCommon.BattedBallType.Fly:
						{
							// アウトのケース
							SignalBatterResult(isLastPlay, 0.4f);
							// 捕球と同時にアウトコールする処理
							SignalCatchingFlyToAllPlayers();

							// 打球を捕ったらアウトを判定する処理
							BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballNotifyCallUmpireEventMessage(CurrentAtBatData.BattedResultInfo.BattedBallPosId, ConstBaseballCommon.RunnerResultType.FlyOut));
						}
						break;
				}
			}

			isCatchFinish = true;
		}

		public override void ReceiveEventMessage(BaseballEventMessage message)
		{
			// A thrown ball addressed to this role also completes the catch; isCatchFinish keeps
			// it to one.
			if (message.message == BaseballEventMessage.MessageType.CatchThrowingBall)
			{
				var msg = message as BaseballCatchThrowingBallEventMessage;
				if (msg != null && msg.receiver == Context.behavior.role)
				{
					CatchBall();
				}
			}
		}
	}
}
