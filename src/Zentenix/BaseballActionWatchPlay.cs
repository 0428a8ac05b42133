/*
 * Drives an umpire while a play unfolds: on entry it places and turns the umpire by role (home,
 * first, second, third), steps them away from the batted ball's landing point and, for the
 * second-base umpire, away from the batted and thrown ball lines, then starts a watching
 * animation. OnUpdate goes back to a standing idle once that animation ends, or, after a wild
 * pitch, passed ball or uncaught third strike, waits for the home-plate umpire's animation and
 * calls safe when a runner has come home. A NotifyCallUmpire message aimed at this umpire stores
 * the result and switches to the call state.
 */
using Zentenix.Baseball;
using Zentenix.Define.Player;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 審判が動いているアクション
	/// </summary>
	public class BaseballActionWatchPlay : BaseballActionState
	{
		/// <summary>アクションステート</summary>
		private enum State
		{
			Idle, //..待機中
			Watch, //..見ている
			WatchErrorBall, //..見ている＞ボール
		}

		/// <summary>
		/// Set only by AvoidanceCatchBallPosition when it moves the umpire; the first and third
		/// branches of OnEnter read it afterwards to start their animation partway through.
		/// </summary>
		private bool m_bShortMove = false;
		/// <summary>
		/// Chosen in OnEnter and polled by OnUpdate; Idle stops all further work.
		/// </summary>
		private State currentState;

        public BaseballActionWatchPlay()
		{
		}

		public override void OnEnter()
		{
			m_bShortMove = false;

			BaseballSceneAtBatData atBatData = CurrentAtBatData;
			//このシーンが始まった段階ではランナーの位置等は次の状態に書き変わっている.
			int[] preSituation = atBatData.PreBaseSituation;
			int[] postSituation = atBatData.PostBaseSituation;
			SetWeightParameter(0.8f, 0.0f, 0.25f, 0.0f, 0.5f);

			// Watch is the default; only the home-plate branch may switch it to WatchErrorBall.
			currentState = State.Watch;
			
			Vector3 workBallPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
			switch(Context.behavior.role){
				case ConstBaseballScene.Role.Umpire:
					{
						// Play状態
						animator.CrossFade(ConstAnimatorStateName.UmpireBatted, 0.1f);

						Vector3 basePosition = GetCurrentBasePosition(ConstBaseballCommon.BaseId.Home);
						if( atBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly )
						{
							basePosition = workBallPosition;
						}
						// Dropped to ground height so a high fly ball does not tilt the computed
						// facing.
						basePosition.y = 0.0f;

						// LookAt only computes the target rotation here; the old rotation is put
						// back at once so the turn happens through MatchTarget during the
						// animation instead of snapping.
						Quaternion currentQuaternion = Context.transform.rotation;
						Context.transform.LookAt(basePosition);
						Quaternion targetQuaternion = Context.transform.rotation;
						Context.transform.rotation = currentQuaternion;

						SetMatchTarget(ConstAnimatorStateName.UmpireBatted,
							() => {
								// Matches rotation only (position weight zero, rotation weight 1)
								// between 0 and 0.6 of the animation's normalized time.
								animator.MatchTarget(Vector3.zero, targetQuaternion, AvatarTarget.Root, new MatchTargetWeightMask(Vector3.zero, 1.0f), 0.0f, 0.6f);
							}
						);

						// These error plays make OnUpdate wait for runners scoring on the loose
						// ball.
						switch( CurrentAtBatData.PitBatResult ){
						case ConstBaseballScene.PitBatType.WildPitch:		// ワイルドピッチ
						case ConstBaseballScene.PitBatType.PassedBall:		// パスボール
						case ConstBaseballScene.PitBatType.UncaughtThirdStrike:	//振り逃げ
							currentState = State.WatchErrorBall;
							break;
						}
					}
					break;

				case ConstBaseballScene.Role.UmpireFirst :
					{
						// A ball hit toward right puts the first-base umpire on the outside call
						// position, any other ball on the inside one.
						if(CurrentAtBatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Right){
							Context.transform.position = GetPosition(ConstBaseballScene.Area.UmpireCallPositionFirstOutSide);
						}else{
							Context.transform.position = GetPosition(ConstBaseballScene.Area.UmpireCallPositionFirstInSide);
						}
						// Has to run before the CrossFade below, because it is what can set
						// m_bShortMove.
						AvoidanceBall();

						// Play状態
						if(m_bShortMove)
						{
							// With no blend and a start at normalized time 0.3, the opening part
							// of the animation is skipped after a short avoidance step.
							animator.CrossFade(ConstAnimatorStateName.UmpireBaseBatted, 0.0f, 0, 0.3f);
						}else{
							animator.CrossFade(ConstAnimatorStateName.UmpireBaseBatted, 0.0f);
						}
						LookAtPosition(atBatData, ConstBaseballScene.Area.FirstBase);
					}
					break;

				case ConstBaseballScene.Role.UmpireSecond :
					{
						// Center-side position when index 1 or 2 of the pre-play situation, or
						// index 2 of the post-play one, is zero or more; left side when only index
						// 3 of the pre-play one is; otherwise the umpire keeps its current
						// position.
						if( preSituation[1] >= 0 ||
							preSituation[2] >= 0 ||
							postSituation[2] >= 0 )
						{
							// 右側(センター寄り)
							Context.transform.position = GetPosition(ConstBaseballScene.Area.UmpireSecondInSideRight);
						}
						else if( preSituation[3] >= 0 )
						{
							// 左側(レフト寄り)
							Context.transform.position = GetPosition(ConstBaseballScene.Area.UmpireSecondInSideLeft);
						}
						
						AvoidanceBall();

						switch( CurrentAtBatData.PitBatResult ){
						case ConstBaseballScene.PitBatType.WildPitch:		// ワイルドピッチ
						case ConstBaseballScene.PitBatType.PassedBall:		// パスボール
							// Note : その場でボールを注視する
							Context.transform.LookAt(workBallPosition);
							animator.CrossFade(ConstAnimatorStateName.UmpireStand, 0.1f);
							break;
						default:
							// Play状態
							animator.CrossFade(ConstAnimatorStateName.UmpireStand, 0.0f);
							LookAtPosition(atBatData,ConstBaseballScene.Area.SecondBase);
							break;
						}
					}
					break;

				case ConstBaseballScene.Role.UmpireThird :
					{
						Context.transform.position = GetPosition(ConstBaseballScene.Area.UmpireThirdOutSide);
						AvoidanceBall();

						// Play状態
						if(m_bShortMove)
						{
							animator.CrossFade(ConstAnimatorStateName.UmpireBaseBatted, 0.0f, 0, 0.3f);
						}else{
							animator.CrossFade(ConstAnimatorStateName.UmpireBaseBatted, 0.0f);
						}
						LookAtPosition(atBatData, ConstBaseballScene.Area.ThirdBase);
					}
					break;
			}
			SetLookAt(BallBehavior);
		}

		/// <summary>
		/// Turns the whole transform: toward the ball at the umpire's own height on a fly,
		/// otherwise toward the given area's position.
		/// </summary>
		private void LookAtPosition(BaseballSceneAtBatData atbatData, ConstBaseballScene.Area targetArea)
		{
			// フライの時は、ボールを追う
			// それ以外は指定の位置を見る
			if( atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly )
			{
				Vector3 workBallPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
				workBallPosition.y = Context.behavior.transform.position.y;
				Context.transform.LookAt(workBallPosition);
			}
			else
			{
				Context.transform.LookAt(GetPosition(targetArea));
			}
		}

		/// <summary>
		/// When the umpire stands closer than avoidanceBallDistance to the landing point on the
		/// ground plane, it is set at exactly that distance from the landing point along direction;
		/// e.g. landing at the origin, umpire 2 units out on x and a distance of 5 put the umpire 5
		/// units out on x, given direction points from umpire to landing.
		/// </summary>
		private void AvoidanceCatchBallPosition()
		{
			Vector3 batBallLanding = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
			batBallLanding.y = 0;
			Vector3 umpirePos = Context.transform.position;
			Vector3 direction = Vector3Utility.FlattenDirection(umpirePos, batBallLanding);
			float distance = Vector3Utility.FlattenMagnitude(umpirePos, batBallLanding);
			if(distance < BaseballPlaybackEngine.Instance.fieldingParameter.umpireData.avoidanceBallDistance)
			{
				Context.transform.position = batBallLanding - direction * BaseballPlaybackEngine.Instance.fieldingParameter.umpireData.avoidanceBallDistance;
				m_bShortMove = true;
			}
		}
		
		/// <summary>
		/// Projects the umpire onto the line from home toward the landing point: nearPos is home
		/// plus the umpire's distance from home along the ball's direction, and an umpire nearer
		/// than avoidanceBallDistance to that point is shifted by that full distance away from it.
		/// </summary>
		private void AvoidanceBattedBallLine()
		{
			//打球ラインとの交点から距離を判定する
			Vector3 batBallLanding = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
			Vector3 umpirePos = Context.transform.position;

			Vector3 batBallPosHome = GetCurrentBasePosition(ConstBaseballCommon.BaseId.Home);
			//ホームからボールの落下位置に向うベクトル
			Vector3 ball = Vector3Utility.FlattenDirection(batBallPosHome, batBallLanding);
			float ballDir = Vector3Utility.FlattenMagnitude(batBallPosHome, batBallLanding);
			Vector3 posDir = Vector3Utility.FlattenDirection(batBallPosHome, umpirePos);
			float posLen = Vector3Utility.FlattenMagnitude(batBallPosHome, umpirePos);
			//ホーム＋ボールの方向ベクトル＊審判の方向ベクトル
			Vector3 nearPos = batBallPosHome + posLen * ball;
			Vector3 dir = Vector3Utility.FlattenDirection(nearPos, umpirePos);
			float distance = Vector3Utility.FlattenMagnitude(nearPos, umpirePos);
			if(distance < BaseballPlaybackEngine.Instance.fieldingParameter.umpireData.avoidanceBallDistance)
			{
				Context.transform.position += dir * BaseballPlaybackEngine.Instance.fieldingParameter.umpireData.avoidanceBallDistance;
			}
		}

		/// <summary>
		/// Repeats the same projection for each recorded throw, from the thrower to the relay
		/// catcher or the target base's area; umpirePos keeps the position read before the loop
		/// even after a shift.
		/// </summary>
		private void AvoidanceThrowBallLine()
		{
			Vector3 batBallLanding = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
			Vector3 umpirePos = Context.transform.position;
			Vector3 batBallPosHome = GetCurrentBasePosition(ConstBaseballCommon.BaseId.Home);
			
			foreach(var throwInfo in CurrentAtBatData.fielderThrowingInfoList)
			{
				//送球者からベースなりフィールダーへの方向
				Vector3 throwStartPosition = GetFielderPosition(throwInfo.m_throwPlayerPosId);
				Vector3 throwEndPosition = Vector3.zero;
				if( throwInfo.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Relay )
				{
					throwEndPosition = GetFielderPosition(throwInfo.m_catchPlayerPosId);
				}
				else if( throwInfo.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid )
				{
					throwEndPosition = GetPosition(throwInfo.m_targetBaseId.ToBaseId().ToArea());
				}
				Vector3 ball = Vector3Utility.FlattenDirection(throwStartPosition, throwEndPosition);
				float ballDir = Vector3Utility.FlattenMagnitude(throwStartPosition, throwEndPosition);
				Vector3 posDir = Vector3Utility.FlattenDirection(throwStartPosition, umpirePos);
				float posLen = Vector3Utility.FlattenMagnitude(throwStartPosition, umpirePos);
				//送球の開始位置＋ボールの方向ベクトル＊審判の方向ベクトル
				Vector3 nearPos = throwStartPosition + posLen * ball;
				Vector3 dir = Vector3Utility.FlattenDirection(nearPos, umpirePos);
				float distance = Vector3Utility.FlattenMagnitude(nearPos, umpirePos);
				if(distance < BaseballPlaybackEngine.Instance.fieldingParameter.umpireData.avoidanceBallDistance)
				{
					Context.transform.position += dir * BaseballPlaybackEngine.Instance.fieldingParameter.umpireData.avoidanceBallDistance;
				}
			}
		}

		/// <summary>
		/// The landing-point check runs first for every role, then the two line checks for the
		/// second-base umpire only.
		/// </summary>
		private void AvoidanceBall()
		{
			//キャッチボール位置と被っているかチェック
			AvoidanceCatchBallPosition();

			//セカンドの打球、送球ラインと被っているかチェック
			if(Context.behavior.role == ConstBaseballScene.Role.UmpireSecond)
			{
				AvoidanceBattedBallLine();
				AvoidanceThrowBallLine();
			}
		}

		public override void OnUpdate(float deltaTime)
		{
			switch(currentState)
			{
				case State.Watch :
					// Both clips are checked because the home-plate umpire plays UmpireBatted and
					// the first and third umpires play UmpireBaseBatted.
					if(IsAnimationFinish(ConstAnimatorStateName.UmpireBatted) || IsAnimationFinish(ConstAnimatorStateName.UmpireBaseBatted))
					{
						animator.CrossFade(ConstAnimatorStateName.UmpireStand, 0.1f);
						ResetLookAt(true);
						currentState = State.Idle;
					}
					break;
				case State.WatchErrorBall :
					//打球は最後までみてから.
					if(IsAnimationFinish(ConstAnimatorStateName.UmpireBatted))
					{
						// While this returns null the umpire stays in WatchErrorBall and queries
						// again every frame.
						BaseballSceneRunnerActionInfoRawData statusData = BaseballSceneQuery.GetLastHomeInRunnerData(CurrentAtBatData);
						if(statusData != null)
						{
							// ランナーがホームに入っているので、セーフをコールする
							ChangeState(BaseballActionState.CallUmpire);
							// BaseId.Num is the id ReceiveEventMessage matches to the home-plate
							// umpire role.
							BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballNotifyCallUmpireEventMessage(ConstBaseballCommon.BaseId.Num, ConstBaseballCommon.RunnerResultType.Safe));
						}
					}
					break;
				case State.Idle :
				default :
					break;
			}
		}

		public override void OnLeave()
		{
			// Clears the head look-at set in OnEnter however the state ends.
			ResetLookAt(true);
		}

		public override void ReceiveEventMessage(BaseballEventMessage message)
		{
			if( message.message == BaseballEventMessage.MessageType.NotifyCallUmpire )
			{
				BaseballNotifyCallUmpireEventMessage workMessage = message as BaseballNotifyCallUmpireEventMessage;
				if(workMessage != null)
				{
					ConstBaseballScene.Role role = Context.behavior.role;
					// A valid base id picks the umpire by base, with Num meaning the home-plate
					// umpire; otherwise the catching fielder's position picks the umpire role.
					if(workMessage.baseId != ConstBaseballCommon.BaseId.Invalid)
					{
						if(
							(role == ConstBaseballScene.Role.UmpireFirst && workMessage.baseId == ConstBaseballCommon.BaseId.First) ||
							(role == ConstBaseballScene.Role.UmpireSecond && workMessage.baseId == ConstBaseballCommon.BaseId.Second) ||
							(role == ConstBaseballScene.Role.UmpireThird && workMessage.baseId == ConstBaseballCommon.BaseId.Third) ||
							(role == ConstBaseballScene.Role.Umpire && workMessage.baseId == ConstBaseballCommon.BaseId.Num) )
						{
							// Stored before ChangeState because the call state reads it on entry.
							Context.property.runnerResultType = workMessage.result;
							ChangeState(CallUmpire);
						}
					}
					else if(workMessage.catchPosId != ConstBaseballCommon.PosId.None)
					{
						ConstBaseballScene.Role targetRole = BaseballSceneQuery.GetUmpireRoleInPosId(workMessage.catchPosId);
						if(role == targetRole)
						{
							Context.property.runnerResultType = workMessage.result;
							ChangeState(CallUmpire);
						}	
					}	
				}			
			}
		}
	}
}
