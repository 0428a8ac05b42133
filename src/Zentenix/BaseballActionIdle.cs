/*
 * Idle behaviour of one character in a baseball play: it waits for event messages and then picks
 * the next action state from the character's role and the current at-bat data. The constructor
 * fills two lookup tables. One maps each message type to a handler. The other maps each
 * batted-result type to a function that returns a state name. Some handlers change state at once.
 * Others set isFielding, so that OnUpdate waits out m_fFieldingDelaySecond and then calls
 * Fielding. Fielding tries, in order, a steal cover action, the role's action list, the
 * batted-result table and a fallback by role.
 */
using System;
using System.Collections.Generic;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// Result:待機状態
	/// </summary>
	public class BaseballActionIdle : BaseballActionState
	{
	    /// <summary>
	    /// Set only by ResponseFieldingBegin for roles whose fielding is deferred, and cleared by
	    /// OnEnter. OnUpdate clears it right after calling Fielding, so each setting leads to at
	    /// most one Fielding call.
	    /// </summary>
	    private bool isFielding = false;            // 待機処理フラグ
		/// <summary>
		/// Countdown in seconds before the deferred Fielding call. It is set on every OnEnter and
		/// reduced by OnUpdate while isFielding is true.
		/// </summary>
		private float m_fFieldingDelaySecond = 0f;	// 守備開始までの秒数

		/// <summary>
		/// 打った状態
		/// </summary>
		BaseballMessageResponse messageResponse = new BaseballMessageResponse();

		/// <summary>
		/// 打球速報の状態
		/// </summary>
		Dictionary<ConstBaseballCommon.BattedResultType, Func<BaseballSceneAtBatData, string>> battedResultResponse = new Dictionary<ConstBaseballCommon.BattedResultType, Func<BaseballSceneAtBatData, string>>()
		;

		/// <summary>
		/// Hit, Error, Fc and Out all share ResponseBattedResult. A batted-result type with no
		/// entry here makes Fielding skip the table step.
		/// </summary>
		public BaseballActionIdle()
		{
			messageResponse.Add( BaseballEventMessage.MessageType.PitchBegin,	ResponsePitchingBegin );
			messageResponse.Add( BaseballEventMessage.MessageType.FieldingBegin,ResponseFieldingBegin );
			messageResponse.Add( BaseballEventMessage.MessageType.ThrowingBegin,ResponseFieldingThrowingBegin );
			messageResponse.Add( BaseballEventMessage.MessageType.FieldingBeginOverview, ResponseFieldingBeginOverview );
			messageResponse.Add( BaseballEventMessage.MessageType.ForcedRunBegin, ResponseForcedRunBegin );
			messageResponse.Add( BaseballEventMessage.MessageType.HomerunBegin, ResponseHomerunBegin );

			battedResultResponse.Add( ConstBaseballCommon.BattedResultType.None,	ResponseBattedResultNone );
			battedResultResponse.Add( ConstBaseballCommon.BattedResultType.Hit,		ResponseBattedResult );
			battedResultResponse.Add( ConstBaseballCommon.BattedResultType.Error,	ResponseBattedResult );
			battedResultResponse.Add( ConstBaseballCommon.BattedResultType.Fc,		ResponseBattedResult );
			battedResultResponse.Add( ConstBaseballCommon.BattedResultType.Out,		ResponseBattedResult );
			battedResultResponse.Add( ConstBaseballCommon.BattedResultType.Foul,	ResponseBattedResultFoul );
		}

		/// <summary>
		/// Stateに入った時の処理
		/// </summary>
		public override void OnEnter()
		{
			// The role is read once here, and the runner switch below reads the same value again
			// from Context.
			BaseballSceneAtBatData atBatData = CurrentAtBatData;
			ConstBaseballScene.Role role = Context.behavior.role;

			// 状態を初期化
			isFielding = false;

			// When IsDoublePlaySecondOrShort holds, the delay is zero, so deferred fielding starts
			// on the first update after isFielding is set. Otherwise the configured
			// fieldingActionBeginSeconds is used.
			if (BaseballSceneQuery.IsDoublePlaySecondOrShort(atBatData)){
				m_fFieldingDelaySecond = 0f;
			}else{
				m_fFieldingDelaySecond = BaseballPlaybackEngine.Instance.fieldingParameter.waitTimeData.fieldingActionBeginSeconds;
			}

			switch( Context.behavior.role ){
			case ConstBaseballScene.Role.Runner1st:
			case ConstBaseballScene.Role.Runner2nd:
			case ConstBaseballScene.Role.Runner3rd:
			case ConstBaseballScene.Role.Batter:
				// Runners and the batter cache their runner action. When the query returns null,
				// currentBaseId and the animation speed keep their previous values. Running and
				// SendRunBegin later dereference this cached value.
				Context.property.runnerActionInfo = BaseballSceneQuery.GetRunnerAction( role, atBatData );
				if( Context.property.runnerActionInfo != null )
				{
					Context.property.currentBaseId = Context.property.runnerActionInfo.CurrentBaseId;

					// アニメーション速度をリセットする
					ResetAnimationSpeed();
				}
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Stateでの処理
		/// </summary>
		/// <param name="deltaTime">変位時間.</param>
		public override void OnUpdate( float deltaTime )
		{
			// Countdown example with a delay of 0.5 and frames of 0.2: 0.3, then 0.1, then -0.1.
			// Fielding runs on the third update. A delay that is already zero runs it on the first
			// update.
			if(isFielding)
			{
				if(m_fFieldingDelaySecond > 0f){
					m_fFieldingDelaySecond = m_fFieldingDelaySecond - deltaTime;
				}

				if(m_fFieldingDelaySecond <= 0f)
				{
					Fielding( CurrentAtBatData, Context.behavior.role );
					isFielding = false;
				}
			}
		}

		/// <summary>
		/// Stateから抜けるときの処理
		/// </summary>
		public override void OnLeave()
		{
		}

		/// <summary>
		/// 当たり判定の受信イベント
		/// </summary>
		public override void ReceiveEventMessage(BaseballEventMessage message)
		{
			// The handler for the message type runs first. Then, for runners and the batter, the
			// base position is updated for every message, whichever handler ran.
			messageResponse.Call( message );

			switch( Context.behavior.role ){
			case ConstBaseballScene.Role.Runner1st:
			case ConstBaseballScene.Role.Runner2nd:
			case ConstBaseballScene.Role.Runner3rd:
			case ConstBaseballScene.Role.Batter:
				SetRunnerBaseInPosition(message);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// 投球開始を受信したときのイベント
		/// </summary>
		private void ResponsePitchingBegin( BaseballEventMessage message )
		{
			BaseballSceneAtBatData atBatData = CurrentAtBatData;
			ConstBaseballScene.Role role = Context.behavior.role;

			// Only base runners react to the pitch by taking their lead through RunningStart; all
			// other roles stay in Idle.
			switch ( role )
			{
			case ConstBaseballScene.Role.Runner1st:
			case ConstBaseballScene.Role.Runner2nd:
			case ConstBaseballScene.Role.Runner3rd:
				RunningStart( atBatData, role );
				break;
			}
		}

		/// <summary>
		/// 打球すくい開始を受信したときのイベント
		/// </summary>
		private void ResponseFieldingBegin( BaseballEventMessage message )
		{
			BaseballSceneAtBatData atBatData = CurrentAtBatData;
			ConstBaseballScene.Role role = Context.behavior.role;

			// On a home run, infielders other than the pitcher and catcher, plus the outfielders,
			// go to home-run fielding, and the plate umpire watches. Every other role stays idle.
			// The return skips the normal per-role dispatch below.
			if( BaseballSceneQuery.IsHR(atBatData.BattedResultInfo) )
			{
				switch (role)
				{
				case ConstBaseballScene.Role.First:
				case ConstBaseballScene.Role.Second:
				case ConstBaseballScene.Role.Third:
				case ConstBaseballScene.Role.Shortstop:
				case ConstBaseballScene.Role.Left:
				case ConstBaseballScene.Role.Center:
				case ConstBaseballScene.Role.Right:
					ChangeState(BaseballActionState.FieldingHomeRun);
					break;
				case ConstBaseballScene.Role.Umpire:
					ChangeState(BaseballActionState.WatchPlay );
					break;
				}

				return;
			}

			switch ( role )
			{
			case ConstBaseballScene.Role.Pitcher:
				// The pitcher fields at once only when IsPitcherLiner holds; otherwise it stays
				// idle and is not deferred.
				if( BaseballSceneQuery.IsPitcherLiner( atBatData ) )
				{
					Fielding( atBatData, Context.behavior.role );
				}
				break;
            case ConstBaseballScene.Role.First:
            case ConstBaseballScene.Role.Third:
                // First and third basemen field at once only when the ball's fielder position maps
                // to their own role and IsBuntFlyOut holds. Otherwise they wait for the OnUpdate
                // countdown.
                if (RoleExtension.ToRole(atBatData.BattedResultInfo.BattedBallPosId) == role &&
                    BaseballSceneQuery.IsBuntFlyOut(atBatData))
                {
                    Fielding(atBatData, Context.behavior.role);
                }
                else
                {
                    this.isFielding = true;
                }
                break;
			case ConstBaseballScene.Role.Batter:
			case ConstBaseballScene.Role.UmpireFirst:
			case ConstBaseballScene.Role.UmpireSecond:
			case ConstBaseballScene.Role.UmpireThird:
			case ConstBaseballScene.Role.UmpireRight:
			case ConstBaseballScene.Role.UmpireLeft:
			case ConstBaseballScene.Role.Coach:
			case ConstBaseballScene.Role.Coach1st:
			case ConstBaseballScene.Role.Coach3rd:
				break;
			case ConstBaseballScene.Role.Runner1st:
			case ConstBaseballScene.Role.Runner2nd:
			case ConstBaseballScene.Role.Runner3rd:
				Running(atBatData, Context.behavior.role);
				break;
			// The catcher fields at once only for a steal on a pitch that was not batted and not a
			// squeeze. In every other case it stays idle.
			case ConstBaseballScene.Role.Catcher:
				// 盗塁処理
				if ( BaseballSceneQuery.GetStealBaseId(atBatData) != ConstBaseballCommon.BaseId.Invalid 
					&& atBatData.PitBatResult != ConstBaseballScene.PitBatType.Batted 
					&& atBatData.IsSqueezePlay == false)
				{
					Fielding( atBatData, Context.behavior.role );
				}
				break;
			case ConstBaseballScene.Role.Umpire:
				ChangeState(BaseballActionState.WatchPlay);
				break;
			default:
				// Remaining roles, such as the second baseman, the shortstop and the outfielders,
				// defer Fielding to the OnUpdate countdown.
				isFielding = true;
				break;
			}
		}

		/// <summary>
		/// 打球すくい開始(概要リプレイ)を受信したときのイベント
		/// </summary>
		private void ResponseFieldingBeginOverview( BaseballEventMessage message )
		{
			BaseballSceneAtBatData atBatData = CurrentAtBatData;
			ConstBaseballScene.Role role = Context.behavior.role;

			// In the overview replay of a home run, the field umpires watch. The pitcher gets its
			// character controller back and waits, and so does the catcher. Coaches and all other
			// roles stay idle.
			if( BaseballSceneQuery.IsHR(atBatData.BattedResultInfo) )
			{
				switch( role )
				{
				case ConstBaseballScene.Role.UmpireFirst:
				case ConstBaseballScene.Role.UmpireSecond:
				case ConstBaseballScene.Role.UmpireThird:
				case ConstBaseballScene.Role.UmpireLeft:
				case ConstBaseballScene.Role.UmpireRight:
					ChangeState(BaseballActionState.WatchPlay );
					break;
				case ConstBaseballScene.Role.Coach1st:
				case ConstBaseballScene.Role.Coach3rd:
					break;
				case ConstBaseballScene.Role.Pitcher:
					// ピッチャーの当たり判定を戻す
					Context.behavior.characterController.enabled = true;

					ChangeState(BaseballActionState.FieldingHomeRunWait);
					break;
				case ConstBaseballScene.Role.Catcher:
					ChangeState(BaseballActionState.FieldingHomeRunWait);
					break;
				default:
					break;
				}

				return;
			}

			switch ( role )
			{
			case ConstBaseballScene.Role.Pitcher:
				// The pitcher's controller is re-enabled only when Fielding reports true, meaning
				// a state was chosen or it is a backup.
				ResetLookAt( false );
				if( Fielding( atBatData, Context.behavior.role ) )
				{
					// ピッチャーの当たり判定を戻す
					Context.behavior.characterController.enabled = true;
				}
				break;
			case ConstBaseballScene.Role.Catcher:
				// スクイズをテレビタッチさせるように
				if(!BaseballSceneQuery.IsSqueezeToSafe(atBatData))
				{
					ChangeState(BaseballActionState.TouchPlaySqueeze);
				}
				else
				{
					Fielding( atBatData, Context.behavior.role );
				}
				break;
			case ConstBaseballScene.Role.Batter:
				if( atBatData.isBuntFailed() )
				{
					ChangeState(BaseballActionState.FieldingBuntFailed);
				}
				else
				{
					// Running and SendRunBegin both read Context.property.runnerActionInfo, so
					// this branch needs OnEnter to have found a runner action for the batter.
					Running(atBatData, Context.behavior.role);
                    SendRunBegin(Context.property.runnerActionInfo.CurrentBaseId);
                }
				break;
			case ConstBaseballScene.Role.UmpireFirst:
			case ConstBaseballScene.Role.UmpireSecond:
			case ConstBaseballScene.Role.UmpireThird:
			case ConstBaseballScene.Role.UmpireLeft:
			case ConstBaseballScene.Role.UmpireRight:
				ChangeState( BaseballActionState.WatchPlay );
				break;
			case ConstBaseballScene.Role.Coach:
				break;
			case ConstBaseballScene.Role.Coach1st:
			case ConstBaseballScene.Role.Coach3rd:
				ChangeState( BaseballActionState.WatchPlayCoach );
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// 走者が自動的に進塁(押し出し)を受信したときのイベント
		/// </summary>
		private void ResponseForcedRunBegin( BaseballEventMessage message )
		{
			BaseballSceneAtBatData atBatData = CurrentAtBatData;
			ConstBaseballScene.Role role = Context.behavior.role;

			switch ( role )
			{
			case ConstBaseballScene.Role.Batter:
				// Only a hit-by-pitch batter reacts. The destination is first base, the batter is
				// placed at the RunningStart location and the bat is dropped, and then the batter
				// walks there. The entry read for the role's own area is replaced at once, so only
				// RunningStart is applied.
				if (atBatData.PitBatResult == ConstBaseballScene.PitBatType.HitByPitch){
                    Context.property.SetMoveDestination( GetCurrentBasePosition( ConstBaseballCommon.BaseId.First) );

                    // 歩行位置初期化
                    BaseballLocationBasedService.Data locationData = BaseballPlaybackEngine.Instance.locations[ Context.behavior.locationArea ];
                    locationData = BaseballPlaybackEngine.Instance.locations[ ConstBaseballScene.Area.RunningStart ];
					Context.transform.position = locationData.position;
					Context.transform.rotation = locationData.rotation;

                    // バットが手から離れる
                    // バットを地面に落とす
                    Context.equipment.TossBat(UnityEngine.Vector3.zero);

					ChangeState(BaseballActionState.WalkToPoint);
                }
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// 守備移行状態に遷移
		/// </summary>
        private void ResponseFieldingThrowingBegin( BaseballEventMessage message )
		{
            // Messages of any other class, and timings other than Throwing, are ignored. Second,
            // third and shortstop wait on a steal only when they have a steal cover action.
            BaseballThrowingBeginEventMessage msg = message as BaseballThrowingBeginEventMessage;
            if(msg == null){
                return;
            }

            if(msg.timing == BaseballThrowingBeginEventMessage.Timing.Throwing)
            {
                BaseballSceneAtBatData atBatData = CurrentAtBatData;
                ConstBaseballScene.Role role = Context.behavior.role;

                switch (role)
                {
                case ConstBaseballScene.Role.Second:
                case ConstBaseballScene.Role.Third:
                case ConstBaseballScene.Role.Shortstop:
                    // 盗塁本塁カバーアクション の取得
                    Context.property.StealCoverAction = BaseballSceneQuery.GetStealCoverAction(Context.behavior.role, atBatData);
                    if (Context.property.StealCoverAction != null)
                    {
                        ChangeState(BaseballActionState.WaitOnSteal);
                    }
                    break;
                }
            }
		}

		/// <summary>
		/// 守備
		/// </summary>
        private bool Fielding( BaseballSceneAtBatData atbatData, ConstBaseballScene.Role role )
		{
			// 盗塁本塁カバーアクション の取得
			Context.property.StealCoverAction = BaseballSceneQuery.GetStealCoverAction(Context.behavior.role, atbatData);
			// Fielding returns false in only two cases: a steal cover action that needs no early
			// move, and a catcher during a squeeze with no state from the action list. Every other
			// path returns true, including a backup that leaves the state unchanged. When a cover
			// action exists, the shortstop moves early on a wild pitch or passed ball with a
			// runner on base 1. Left and center move early only when an ErrorOver throw names them
			// as its backup player.
			if( Context.property.StealCoverAction != null )
			{
				if (role == ConstBaseballScene.Role.Shortstop && atbatData.isExistRunner(1))
				{
					// ショートは盗塁刺殺のときに投球の時点で動く必要有り。
					if (atbatData.PitBatResult == ConstBaseballScene.PitBatType.WildPitch
						|| atbatData.PitBatResult == ConstBaseballScene.PitBatType.PassedBall)
					{
						ChangeFieldingAction();
						return true;
					}
				}
				else if (role == ConstBaseballScene.Role.Center
					|| role == ConstBaseballScene.Role.Left)
				{
					// センターとレフトは、バックアップする必要のあるエラーのときに投球時点で動く必要有り
					BaseballSceneFielderThrowingInfoRawData throwingInfo = atbatData.getThrowingInfo(ConstBaseballCommon.ThrowingResult.ErrorOver);
					if (throwingInfo != null
						&& throwingInfo.m_backupPlayerPosId == role.ToPosId())
					{
						ChangeState(BaseballActionState.FieldingErrorBackup);
						return true;
					}
				}
				return false;
			}

			// 打球のアクションリストを取得する
			BaseballActionList actionList = BaseballSceneQuery.GetActionList(Context.behavior.role, atbatData);
			Context.property.ActionList = actionList;
			if( actionList != null )
			{
				if (actionList.IsDoublePlay)
				{
					// ゲッツー処理のとき
					ChangeState( BaseballActionState.FieldingDP );
					return true;
				}

				// Cover takes the list's CoverPosition as its destination. A relay goes to
				// MoveToRelay. A side-error back toss, and any plain cover after the offsets
				// below, go to MoveToBase.
				if ( actionList.IsCover )
				{
					// 捕球地点の補正場所を決める
					Context.property.SetMoveDestination( actionList.CoverPosition );

					// カバー地点への移動状態の分岐
					if ( actionList.IsRelay )
					{
						// 中継の場合
						ChangeState( BaseballActionState.MoveToRelay );
					}
					else if ( actionList.IsSideError )
					{
						// バックトス送球の場合
						ChangeState( BaseballActionState.MoveToBase );
					}
					else
					{
						// カバーの場合
						if (BaseballSceneQuery.IsRunningCatchOnBase(atbatData, role))
						{
							// 走者と同じ位置にいる場合はオフセットする
							if (role == ConstBaseballScene.Role.Pitcher)
							{
								// When IsRunningCatchOnBase holds, only the pitcher, by (2.2, 0,
								// 1.3), and the second baseman, by (-5, 0, -1), are shifted; other
								// roles keep the cover point. The loose-play offset below applies
								// only when this check is false.
								Context.property.SetMoveDestination(Context.property.MoveDestination + new UnityEngine.Vector3(2.2f, 0f, 1.3f));
							}
							else if (role == ConstBaseballScene.Role.Second)
							{
								Context.property.SetMoveDestination(Context.property.MoveDestination + new UnityEngine.Vector3(-5f, 0f, -1f));
							}
						}
						else if (BaseballPlaybackEngine.Instance.persistentData.scenePlayingType == BaseballScenePersistentData.ScenePlayingType.LoosePlay)
						{
							Context.property.SetMoveDestination(Context.property.MoveDestination + BaseballScenePersistentData.vLoosePlayFielderOffset);
						}
						else if (role == ConstBaseballScene.Role.Catcher)
						{
							// The catcher scans the four runner slots. Any runner bound for 4 with
							// result Tout cancels the adjustment. With none, the catcher's
							// destination moves by (-0.4, 0, -0.15), but only when its touch clip
							// has the name compared below.
							bool exitWayOut = true;
							for (int i = 0; i < 4; ++i)
							{
								if (this.CurrentAtBatData.RunnerToGoList[i] == 4
								    && this.CurrentAtBatData.RunnerResultList[i] == ConstBaseballScene.RunnerResultType.Tout)
								{
									exitWayOut = false;
									break;
								}
							}

							if (exitWayOut)
							{
								string data = BaseballPlaybackEngine.Instance.persistentData.currentAnimationClipData.catcher[ConstAnimationClipName.C_TOUCH];

								if (string.IsNullOrEmpty(data) == false
								    && data.Equals("C_TAG_BLK_R2_2"))
								{
									Context.property.SetMoveDestination(Context.property.MoveDestination + new UnityEngine.Vector3(-0.4f, 0f, -0.15f));
								}
							}
						}

						ChangeState( BaseballActionState.MoveToBase );
					}

					return true;
				}

				// A backup reports true but stays in Idle without choosing a state.
				if ( actionList.IsBackup )
				{
					return true;
				}

				// 打球タイプによる処理分岐
				BaseballSceneBattedResultInfo battedInfo = atbatData.BattedResultInfo;
				string nextActionName = string.Empty;

				// A missing table entry, or a function returning null or empty, leaves
				// nextActionName empty, so control falls through to the role fallbacks below.
				if ( battedResultResponse.ContainsKey( battedInfo.m_battedResultType ) )
				{
					nextActionName = battedResultResponse[ battedInfo.m_battedResultType ].Invoke( atbatData );
				}

				// 次のアクションを実行
				if ( !string.IsNullOrEmpty( nextActionName ) )
				{
					ChangeState ( nextActionName );
					return true;
				}
			}

			// The catcher in a squeeze gets no fallback state and stays idle.
			if ( role == ConstBaseballScene.Role.Catcher && CurrentAtBatData.IsSqueezePlay )
			{
				return false;
			}

			if ( role == ConstBaseballScene.Role.Pitcher )
			{
				// A pitcher on a wild pitch or passed ball always switches. On an uncaught third
				// strike it switches only with a runner on base 3; otherwise the break falls
				// through to the batted-ball position check.
				switch ( atbatData.PitBatResult )
				{
				case ConstBaseballScene.PitBatType.WildPitch:
				case ConstBaseballScene.PitBatType.PassedBall:
					ChangeFieldingAction();
					return true;

				case ConstBaseballScene.PitBatType.UncaughtThirdStrike:
					if (CurrentAtBatData.isExistRunner(3))
					{
						ChangeFieldingAction();
						return true;
					}
					break;
				}

				// Balls to the catcher, first or third send the pitcher to ChangeFieldingAction,
				// where those positions put the pitcher on cover. Any other position makes the
				// pitcher look back.
				switch ( atbatData.BattedResultInfo.BattedBallPosId )
				{
				case ConstBaseballCommon.PosId.Catcher:		// 捕志望
				case ConstBaseballCommon.PosId.First:		// 1滋望
				case ConstBaseballCommon.PosId.Third:		// 3滋望
					ChangeFieldingAction();
					break;
				default:
					ChangeState( BaseballActionState.PitcherLookBack );
					break;
				}
			}
			else
			{
				ChangeFieldingAction();
			}

			return true;
		}

		/// <summary>
		/// 打球先からアクション内容を変更する
		/// </summary>
		private void ChangeFieldingAction()
		{
			// The state is chosen from the fielder position of the batted ball and this
			// character's role. For example, a ball to the shortstop sends Second and Third to
			// FieldingActionCover and everyone else to FieldingAction. Positions with no case, and
			// roles with no case, fall to FieldingAction.
			switch ( CurrentAtBatData.BattedResultInfo.BattedBallPosId )
			{
			case ConstBaseballCommon.PosId.Pitcher:
				switch ( Context.behavior.role )
				{
				case ConstBaseballScene.Role.First:			// 1滋手
				case ConstBaseballScene.Role.Third:			// 3滋手
					ChangeState(BaseballActionState.FieldingActionCover);
					break;
				default:
					ChangeState(BaseballActionState.FieldingAction);
					break;
				}
				break;
			case ConstBaseballCommon.PosId.Catcher:
				switch ( Context.behavior.role )
				{
				case ConstBaseballScene.Role.Pitcher:		// ピッチャー
				case ConstBaseballScene.Role.First:			// 1滋手
				case ConstBaseballScene.Role.Third:			// 3滋手
					ChangeState(BaseballActionState.FieldingActionCover);
					break;
				default:
					ChangeState(BaseballActionState.FieldingAction);
					break;
				}
				break;
			case ConstBaseballCommon.PosId.First:
				switch ( Context.behavior.role )
				{
				case ConstBaseballScene.Role.Pitcher:		// ピッチャー
				case ConstBaseballScene.Role.Second:		// 2滋手
					ChangeState(BaseballActionState.FieldingActionCover);
					break;
				default:
					ChangeState(BaseballActionState.FieldingAction);
					break;
				}
				break;
			case ConstBaseballCommon.PosId.Second:
				switch ( Context.behavior.role )
				{
				case ConstBaseballScene.Role.Shortstop:		// 遊摸
					ChangeState(BaseballActionState.FieldingActionCover);
					break;
				default:
					ChangeState(BaseballActionState.FieldingAction);
					break;
				}
				break;
			case ConstBaseballCommon.PosId.Shortstop:
				switch ( Context.behavior.role )
				{
				case ConstBaseballScene.Role.Second:		// 2滋手
				case ConstBaseballScene.Role.Third:			// 3滋手
					ChangeState(BaseballActionState.FieldingActionCover);
					break;
				default:
					ChangeState(BaseballActionState.FieldingAction);
					break;
				}
				break;
			case ConstBaseballCommon.PosId.Third:
				switch ( Context.behavior.role )
				{
				case ConstBaseballScene.Role.Pitcher:
				case ConstBaseballScene.Role.Shortstop:		// 遊摸
					ChangeState(BaseballActionState.FieldingActionCover);
					break;
				default:
					ChangeState(BaseballActionState.FieldingAction);
					break;
				}
				break;
			case ConstBaseballCommon.PosId.Right:
				switch ( Context.behavior.role )
				{
				case ConstBaseballScene.Role.Second:		// 2滋手
					if ( CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly )
					{
						ChangeState(BaseballActionState.FieldingActionFly);
					}
					else
					{
						ChangeState(BaseballActionState.FieldingActionTryCatch);
					}
					break;
				case ConstBaseballScene.Role.First:			// 1滋手
					ChangeState(BaseballActionState.FieldingActionTryCatch);
					break;
				default:
					ChangeState(BaseballActionState.FieldingAction);
					break;
				}
				break;
			case ConstBaseballCommon.PosId.Center:
				switch ( Context.behavior.role )
				{
				case ConstBaseballScene.Role.Second:		// 2滋手
					// On a fly to center, the second baseman and the shortstop split the field by
					// the ball's x coordinate: x < 0 goes to Second and x >= 0 goes to Shortstop,
					// so x = 0 belongs to the shortstop. The other one changes no state and stays
					// idle.
					if ( CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly )
					{
						if ( BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition.x < 0f )
						{
							ChangeState(BaseballActionState.FieldingActionFly);
						}
					}
					else
					{
						ChangeState(BaseballActionState.FieldingActionTryCatch);
					}
					break;
				case ConstBaseballScene.Role.Shortstop:		// 遊摸
					if ( CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly )
					{
						if ( BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition.x >= 0f )
						{
							ChangeState(BaseballActionState.FieldingActionFly);
						}
					}
					else
					{
						ChangeState(BaseballActionState.FieldingActionTryCatch);
					}
					break;
				default:
					ChangeState(BaseballActionState.FieldingAction);
					break;
				}
				break;
			case ConstBaseballCommon.PosId.Left:
				switch ( Context.behavior.role )
				{
				case ConstBaseballScene.Role.Shortstop:		// 遊摸
					if ( CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly )
					{
						ChangeState(BaseballActionState.FieldingActionFly);
					}
					else
					{
						ChangeState(BaseballActionState.FieldingActionTryCatch);
					}
					break;
				case ConstBaseballScene.Role.Third:			// 3滋手
					ChangeState(BaseballActionState.FieldingActionTryCatch);
					break;
				default:
					ChangeState(BaseballActionState.FieldingAction);
					break;
				}
				break;
			default:
				ChangeState(BaseballActionState.FieldingAction);
				break;
			}
		}

		/// <summary>
		/// 走塁
		/// </summary>
		private void Running( BaseballSceneAtBatData atbatData, ConstBaseballScene.Role role )
		{
			// The state depends on the cached runner action's type, which must be non-null. Types
			// not listed leave the state unchanged. Start and Steal run to the base when the pitch
			// was batted, and otherwise go to the steal run.
			switch ( Context.property.runnerActionInfo.m_actionType )
			{
			case ConstBaseballCommon.RunnerActionType.TagUp:
				// タッチアップ
				ChangeState( BaseballActionState.WaitTagup );
				break;
			case ConstBaseballCommon.RunnerActionType.Go:
				// 塁間
				ChangeState( BaseballActionState.RunToBase );
				break;
			case ConstBaseballCommon.RunnerActionType.Start:
			case ConstBaseballCommon.RunnerActionType.Steal:
				if ( atbatData.PitBatResult == ConstBaseballScene.PitBatType.Batted )
				{
					// スタート:投球でバットに当たっている場合は、打球開始
					ChangeState( BaseballActionState.RunToBase );
				}
				else
				{
					// 盗塁開始
					ChangeState( BaseballActionState.RunToSteal );
				}
				break;
			case ConstBaseballCommon.RunnerActionType.Stay:
			case ConstBaseballCommon.RunnerActionType.Back:
				// 戻る
				ChangeState( BaseballActionState.RunToWait );
				break;
			}
		}

		/// <summary>
		/// 待機状態からスタート(リード)アクションを取得して変更
		/// </summary>
		private void RunningStart( BaseballSceneAtBatData atbatData, ConstBaseballScene.Role role )
		{
            if(role == ConstBaseballScene.Role.Batter)
            {
                // The batter does not start from a foul-zone ball. Otherwise it is placed at the
                // RunningStart location, and the entry read for its own area is replaced.
                if (atbatData.BattedResultInfo.IsFoulZone)
                {
                    // 打球判定ゾーンがファールゾーンの場合、スタートしない
                    return;
                }

                // バッターはスタート地点に移動する
			    BaseballLocationBasedService.Data locationData = BaseballPlaybackEngine.Instance.locations[ Context.behavior.locationArea ];
			    locationData = BaseballPlaybackEngine.Instance.locations[ ConstBaseballScene.Area.RunningStart ];
			    Context.transform.position = locationData.position;
			    Context.transform.rotation = locationData.rotation;

            }

            // The runner action is queried fresh here, not taken from the cached property. A null
            // result changes no state.
            BaseballSceneRunnerActionInfoRawData data = BaseballSceneQuery.GetRunnerAction( Context.behavior.role, atbatData );

			// The base number counts from Runner1st, which gives 1. The other runner roles give 2
			// and 3 only if they directly follow Runner1st in the Role enum.
			int currentBaseId = (int)role - (int)ConstBaseballScene.Role.Runner1st + 1;
			if ( data != null )
			{
				switch ( data.ActionType )
				{
				case ConstBaseballCommon.RunnerActionType.Go:
					// A Go runner on a bunt whose result is Safe runs straight on; any other Go
					// takes a normal lead.
					if( atbatData.IsBatterBunt() && data.ResultType == ConstBaseballCommon.RunnerResultType.Safe )
					{
						// バントヒットになる場合は初期化直後にツータッチするように
						ChangeState ( BaseballActionState.LeadToRun );
					}
					else
					{
						ChangeState ( BaseballActionState.RunnerLead );
					}
					break;
				case ConstBaseballCommon.RunnerActionType.Stay:
				case ConstBaseballCommon.RunnerActionType.Back:
					// A strikeout with 2 outs, 3 balls and 2 strikes, and this runner's base
					// filled, makes a staying runner run on the pitch. In a squeeze, the
					// third-base runner stops and the others return. A liner gets a dash back, and
					// any other ball a normal return.
					if ( CurrentAtBatData.PitBatResult == ConstBaseballScene.PitBatType.StrikeOut
						&& CurrentAtBatData.OutCount == 2
						&& CurrentAtBatData.BallCount == 3
						&& CurrentAtBatData.StrikeCount == 2
						&& CurrentAtBatData.isFilledToBaseId( currentBaseId )
						)
					{
						// 盗塁失敗ではなく三振アニメーションして走りだす
						ChangeState ( BaseballActionState.LeadToRun );
					}
					else if ( CurrentAtBatData.IsSqueezePlay )
					{
						// スクイズやセーフティバント場合
						if (role == ConstBaseballScene.Role.Runner3rd)
						{
							// ３塁ランナーは何もせずに待機
							ChangeState ( BaseballActionState.RunWaitStop );
						}
						else
						{
							ChangeState ( BaseballActionState.LeadToReturn );
						}
					}
					else if ( atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Liner )
					{
						// ライナーのとき
						ChangeState( BaseballActionState.LeadToReturnDash );
					}
					else
					{
						// 帰塁処理(フライアップ)
						ChangeState ( BaseballActionState.LeadToReturn );
					}
					break;
				case ConstBaseballCommon.RunnerActionType.Start:
				case ConstBaseballCommon.RunnerActionType.Steal:
					// 盗塁する場合は走塁速度変更
					Context.property.runningSpeed = BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos[(int)Context.property.runnerActionInfo.m_currentBaseId].runSpeedRate;
					SetAnimationSpeed( Context.property.runningSpeed );

					ChangeState ( BaseballActionState.LeadToRun );
					break;
				}
			}
		}

		/// <summary>
		/// 打球速報の何もヒットしなかったとき
		/// </summary>
		private string ResponseBattedResultNone( BaseballSceneAtBatData data )
		{
			// 捕志望
			switch ( data.PitBatResult )
			{
			// Wild pitches, passed balls and uncaught third strikes all start the passed-ball
			// handling. Strikes, balls, strikeouts and walks throw on a steal unless it is a
			// squeeze. Null sends Fielding to its role fallbacks.
			case ConstBaseballScene.PitBatType.WildPitch:				// ワイルドピッシ
			case ConstBaseballScene.PitBatType.PassedBall:				// パスボール
			case ConstBaseballScene.PitBatType.UncaughtThirdStrike:		// 振り逃げ
				// 暴投I球のボール処理モーシ
				return BaseballActionState.PassballBegin;

			case ConstBaseballScene.PitBatType.Strike:					// ストラ`ク
			case ConstBaseballScene.PitBatType.Ball:					// ボ`ル
			case ConstBaseballScene.PitBatType.StrikeOut:				// 三振
			case ConstBaseballScene.PitBatType.Walk:					// フォ`ボ`ル
				// 盗塁May助
				if ( data.IsSqueezePlay )
				{
					return null;
				}
				else
				{
					return BaseballActionState.ThrowSteal;
				}
			default:
				return null;
			}
		}

		/// <summary>
		/// 打球速報のゴロとフライのとき
		/// </summary>
		private string ResponseBattedResult( BaseballSceneAtBatData data )
		{
			// The state name comes from the current batted-ball data; without that data, null is
			// returned.
			if ( CurrentBattedBallData != null )
			{
				return CurrentBattedBallData.stateName;
			}

			return null;
		}

		/// <summary>
		/// 打球速報のエラー
		/// </summary>
		private string ResponseBattedResultError( BaseballSceneAtBatData data )
		{
			// Liner and fly errors both go to MoveToCatchFly and a grounder error goes to Walk.
			// Any other ball type returns null.
			if ( data.BattedResultInfo.m_battedBallType == ConstBaseballCommon.BattedBallType.Liner )
			{
				// ライナーエラー
				return BaseballActionState.MoveToCatchFly;
			}

			if ( data.BattedResultInfo.m_battedBallType == ConstBaseballCommon.BattedBallType.Fly )
			{
				// フライエラー
				return BaseballActionState.MoveToCatchFly;
			}

			if ( data.BattedResultInfo.m_battedBallType == ConstBaseballCommon.BattedBallType.Grounder )
			{
				// ゴロエラー
				return BaseballActionState.Walk;
			}

			return null;
		}

		/// <summary>
		/// 打球速報の併殺打
		/// </summary>
		private string ResponseBattedResultFc( BaseballSceneAtBatData data )
		{
			// Returns BeLazy for every input, ignoring the data.
			return BaseballActionState.BeLazy;
		}

		/// <summary>
		/// 打球速報のファウル
		/// </summary>
		private string ResponseBattedResultFoul( BaseballSceneAtBatData data )
		{
			// キャッチャーの場合
			if ( Context.behavior.role == ConstBaseballScene.Role.Catcher )
			{
				// 捕球に移行するために打球判定のデータを利用
				if ( CurrentBattedBallData != null )
				{
					// Only the catcher can take the batted-ball state on a foul, and only when
					// that data exists. Every other case returns BeLazy.
					return CurrentBattedBallData.stateName;
				}
			}

			return BaseballActionState.BeLazy;
		}

		/// <summary>
		/// HRBeginの受信処理
		/// </summary>
		private void ResponseHomerunBegin(BaseballEventMessage message)
		{
			// On a home run, the batter goes to Homerun3rd, the runners go to HomerunStay and the
			// third-base coach watches. All other roles stay idle.
			switch ( Context.behavior.role )
			{
			case ConstBaseballScene.Role.Batter:
				// バッターの場合
				ChangeState( BaseballActionState.Homerun3rd );
				break;
			case ConstBaseballScene.Role.Runner1st:
			case ConstBaseballScene.Role.Runner2nd:
			case ConstBaseballScene.Role.Runner3rd:
				// ランナーの場合
				ChangeState( BaseballActionState.HomerunStay );
				break;
			case ConstBaseballScene.Role.Coach3rd:
				// 3塁コーチャーの場合
				ChangeState( BaseballActionState.WatchPlayCoach );
				break;
			default:
				break;
			}
		}
    }
}
