/*
 * Runs the camera through an outfield play as a state machine held in currentStatus. It starts by
 * following the ball, switches to throw tracking when a throw is announced, and settles into Idle,
 * easing toward a fixed point once the throw nears its destination or the final receiver catches.
 * Play events reaching SetTarget switch modes, and Update falls back to Idle on its own when a
 * throw ends. After the chosen mode runs, Update always applies the look point and aperture
 * through UpdateLookAt. The class also asks the camera observer for new camera setups when the
 * focused batter stops on a base or the last runner scores.
 */
using System.Collections.Generic;
using Zentenix.Baseball;
using CameraPositionType = Zentenix.Baseball.ConstBaseballScene.CameraPositionType;
using Role = Zentenix.Baseball.ConstBaseballScene.Role;

namespace Zentenix
{
	public class BAseballCameraStateOutFieldPlay : BaseballCameraState
	{
		private enum Status
		{
			None = -1,
			Idle,
			FollowBall,
			Throw,
			ErrorThrow,
			HomeIn,
			HomeInLast,
		}

		float aperture;						//!< 絞り.
		float waitTime;						//!< 待ち時間.
		/// <summary>
		/// Set to 1 in Enter and passed by reference to _followBallProc, so any change it makes
		/// persists across frames.
		/// </summary>
		float lookCurrentPositionRate;		//!< ボールを見る運動の中で現在位置を線形補完する率.

		/// <summary>
		/// The look point when a throw was announced. Throw mode pins the target height to its y
		/// and takes the aim direction from it.
		/// </summary>
		UnityEngine.Vector3 throwPositionFrom;
		/// <summary>
		/// The destination from the throw message. Throw mode ends once lookAt comes within
		/// followBallStopDistance of it.
		/// </summary>
		UnityEngine.Vector3 throwPositionTo;
		/// <summary>
		/// Position of the current target, refreshed on CatchThrowingBall and handed to
		/// _followBallProc in FollowBall mode.
		/// </summary>
		UnityEngine.Vector3 catchPosition;

		/// <summary>
		/// Camera position type captured in Enter, used to put the camera back when HomeIn mode
		/// returns to following the ball.
		/// </summary>
		CameraPositionType cameraType;

		/// <summary>
		/// Counts announced throws whose batted ball went to the outfield. The reverse-direction
		/// guard in Throw applies only while the count is exactly 2.
		/// </summary>
		int m_nThrowTimes = 0;

		Status currentStatus;

		float lookAtLimit_Height;

		/// <summary>
		/// 開始.
		/// </summary>
		public override void Enter()
		{
			cameraType = CameraObserver.CurrentCamera.cameraType;

			// 注視対象初期化.
			lookAt = BaseballObjectRepository.Instance.Get(Role.Pitcher).transform.position;

			Context.cameraComponent.fieldOfView = this.cameraState.fieldOfViewFrom;

			this.lookAtLimit_Height = BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.lookAtHeightLimit;

			// フォローターゲット初期化.
			targetObject = BaseballBehaviorBall.Behavior.Target;

			// ステータス開始.
			currentStatus = Status.FollowBall;

			// 注視点へ向ける.
			Context.transform.LookAt(lookAt, UnityEngine.Vector3.up);

			// A home run uses the separate apertureHomerun parameter; any other result uses the
			// camera state's own aperture.
			if(CurrentAtBatData.isHomerun())
			{
				this.aperture = BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.apertureHomerun;
			}
			else
			{
				this.aperture = this.cameraState.aperture;
			}

			LastFieldOfView(lookAt, aperture);

			m_nThrowTimes = 0;

			// ボールを見る運動の初期化.
			this.lookCurrentPositionRate = 1.0f;
		}

		/// <summary>
		/// 更新.
		/// </summary>
		/// <param name="deltaTime"> 経過時間		</param>
		public override void Update(float deltaTime)
		{
			// ボールがなくなったら無視.
			if (targetObject == null)
			{
				return;
			}

			// Snapshot of the previous look point, which the Throw guard needs to measure this
			// frame's movement.
			UnityEngine.Vector3 beforeLookAt = lookAt;

			switch (currentStatus)
			{
				case Status.Idle:		// 待ち.
					lookAt = FollowTarget(targetPosition, this.lookAt);
					break;

				case Status.FollowBall:	// ボールを見る.
					_followBallProc( deltaTime, ref lookCurrentPositionRate, catchPosition );
					break;

				case Status.Throw:		// 遠投中
					// A direction from the throw origin toward the ball, from
					// Vector3Utility.FlattenDirection. It is scaled by lookAtOffsetDistance and
					// added to the ball's position to offset the target from the ball.
					UnityEngine.Vector3 t = Vector3Utility.FlattenDirection(throwPositionFrom, targetObject.transform.position);

					targetPosition = targetObject.transform.position + t * BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.lookAtOffsetDistance;

					// The target keeps the height the look point had when the throw began, so the
					// ball's arc does not tilt the camera. That height is still capped below.
					targetPosition.y = throwPositionFrom.y;

					if( targetPosition.y > lookAtLimit_Height )
					{
						targetPosition.y = lookAtLimit_Height;
					}

					lookAt = FollowTarget(targetPosition, lookAt);

					// The distance is measured from the eased look point, not the ball, so Idle
					// waits for the camera to catch up. Example: with a stop distance of 1, a look
					// point 0.8 from the destination stops following.
					float distance = (lookAt - throwPositionTo).magnitude;

					// 移動量が少なくなったら停止.
					if (distance < BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.followBallStopDistance)
					{
						StopFollowBall(targetPosition);
					}

					// On the second outfield throw, a step pointing against the observer's
					// ThrowingDirection (negative dot product) is undone. If lookAt did not move,
					// normalized gives a zero vector, the dot product is 0 and nothing is undone.
					if( m_nThrowTimes == 2 )
					{
						UnityEngine.Vector3 move = ( lookAt - beforeLookAt ).normalized;

						// 遠投中入れ替わらないように、逆方向になったら戻す
						if( UnityEngine.Vector3.Dot( move , BaseballCameraObserver.Instance.ThrowingDirection ) < 0.0f )
						{
							lookAt = beforeLookAt;
						}
					}
					break;

				case Status.ErrorThrow:
					targetPosition = targetObject.transform.position;

					if( targetPosition.y > lookAtLimit_Height )
					{
						targetPosition.y = lookAtLimit_Height;
					}

					lookAt = FollowTarget(targetPosition, lookAt);
					break;

				case Status.HomeIn:
					// ボールを追従.
					targetPosition = targetObject.transform.position;
					lookAt = FollowTarget(targetPosition, lookAt);

					// 次のボールが設定されているか. 時間超えたら.
					if (waitTime <= 0)
					{
						targetObject = BaseballBehaviorBall.Behavior.Target;
						lookAt = targetObject.transform.position;
						Context.transform.position = CameraObserver.GetCameraPosition(cameraType);
						aperture = cameraState.aperture;
						currentStatus = Status.FollowBall;
					}

					waitTime -= deltaTime;
					break;
			}

			// カメラ更新.
			UpdateLookAt(lookAt, this.aperture);

		}

		/// <summary>
		/// 終了.
		/// </summary>
		public override void Leave() { }

		/// <summary>
		/// Swapping the camera state mid-play resets the field of view to the new state's start
		/// value. The aperture field is not re-read here.
		/// </summary>
		public override void SetCameraState(BaseballCameraMonoBehavior.CameraState data)
		{
			this.cameraState = data;
			Context.cameraComponent.fieldOfView = this.cameraState.fieldOfViewFrom;
		}

		/// <summary>
		/// カメラ追従対象設定.
		/// </summary>
		public override void SetTarget(BaseballEventMessage message)
		{
			switch (message.message)
			{
				// 送球開始.
				case BaseballEventMessage.MessageType.NotifyThrowBall:
					{
						BaseballNotifyThrowBallEventMessage typeMessage = message as BaseballNotifyThrowBallEventMessage;
						// typeMessage.position is read with no null check, so a NotifyThrowBall
						// message must arrive as BaseballNotifyThrowBallEventMessage.
						currentStatus = Status.Throw;
						targetObject = BaseballBehaviorBall.Behavior.Target;
						// The current look point becomes the throw origin, which fixes the height
						// that Throw mode holds.
						throwPositionFrom = lookAt;
						throwPositionTo = typeMessage.position;
						aperture = correctApertureByAtBatData();

						if (BaseballSceneQuery.GetPositionAreaType(CurrentAtBatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Outfield )
						{
							m_nThrowTimes++;
						}
					}
					break;
				// 守備者の捕球.
				case BaseballEventMessage.MessageType.CatchThrowingBall:
					// The receiver is compared with the last entry of fielderThrowingInfoList,
					// which must not be empty. Only that final catcher narrows the aperture to 80
					// percent (2.0 becomes 1.6), becomes the target, and puts the camera in Idle.
					// Earlier catches in the relay leave the mode unchanged.
					if (BaseballSceneQuery.GetPositionAreaType(CurrentAtBatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Outfield )
					{
						BaseballCatchThrowingBallEventMessage typedMessage = message as BaseballCatchThrowingBallEventMessage;

						List<BaseballSceneFielderThrowingInfoRawData> fielderThrowingInfoList = CurrentAtBatData.fielderThrowingInfoList;

						// 送球者が Role.Pitcher になっているかもしれないので、
						// 戻り経路の最終点のキャッチ者で判断する.
						if (typedMessage.receiver.ToPosId() == fielderThrowingInfoList[fielderThrowingInfoList.Count - 1].m_catchPlayerPosId)
						{
							aperture = cameraState.aperture * 0.8f;
							targetObject = BaseballObjectRepository.Instance.Get(typedMessage.receiver.ToPosId().ToRole());
							if (targetObject != null)
							{
								targetPosition = targetObject.transform.position;
								catchPosition = targetObject.transform.position;
							}
							currentStatus = Status.Idle;
						}

					}

					// Runs for every catch, outfield or not, so catchPosition follows whatever the
					// current target is even when the mode stays the same.
					if (targetObject != null)
					{
						catchPosition = targetObject.transform.position;
					}
					break;

				case BaseballEventMessage.MessageType.StopOnBase:
					// A new camera is requested only when IsFocusBatter holds. A stop at first
					// base gets its own situation; any other base uses the general one.
					if( IsFocusBatter( CurrentAtBatData ) )
					{
						BaseballActionProperty targetBase_ActionProperty = message.data as BaseballActionProperty;
						ConstBaseballCommon.BaseId baseId = targetBase_ActionProperty.runnerActionInfo.TargetBaseId;
						if(baseId == ConstBaseballCommon.BaseId.First)
						{
							CameraObserver.SetCamera( CurrentAtBatData, BaseballCameraObserver.Situation.StopOnBaseRunner1st );
						}
						else
						{
							CameraObserver.SetCamera( CurrentAtBatData, BaseballCameraObserver.Situation.StopOnBaseRunner );
						}
					}
					break;

				// 走者HomeIn
				case BaseballEventMessage.MessageType.HomeIn:
					{
						BaseballSceneAtBatData atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
						BaseballActionProperty homeIn_ActionProperty = message.data as BaseballActionProperty;
						// The HomeIn camera is requested only when the at-bat has no throw to home
						// and this runner is the last one scoring, so earlier runners do not
						// trigger it.
						if (BaseballSceneQuery.CheckThrowBallToBase( atbatData, ConstBaseballCommon.TargetBaseId.Home ) == false)
						{
							if( BaseballSceneQuery.IsLastHomeinRunner(atbatData, homeIn_ActionProperty.runnerActionInfo.CurrentBaseId) )
							{
								CameraObserver.SetCamera( CurrentAtBatData, BaseballCameraObserver.Situation.HomeIn );
							}
						}
					}

					break;
				// エラー送球
				case BaseballEventMessage.MessageType.NotifyError:
					{
						BaseballNotifyErrorEventMessage typedMessage = message as BaseballNotifyErrorEventMessage;
						if (typedMessage != null && typedMessage.info != null)
						{
							// Halves followSpeed inside cameraState, so the effect compounds with
							// each error.
							cameraState.followSpeed *= 0.5f;
							targetObject = BaseballObjectRepository.Instance.Get(typedMessage.info.m_catchPlayerPosId.ToRole());
						}
					}
					break;
				// 打球捕球.
				case BaseballEventMessage.MessageType.TerminateCameraMovement:
					{
						BaseballTerminateCameraMovementEventMessage typedMessage = message as BaseballTerminateCameraMovementEventMessage;
						if (typedMessage != null)
						{
							targetObject = BaseballObjectRepository.Instance.Get( typedMessage.role );
							
						}
					}
					break;
			}
		}

		/// <summary>
		/// 追従対象への運動を終了.
		/// </summary>
		/// <param name="position"> 停止する注視点		</param>
		private void StopFollowBall(UnityEngine.Vector3 position)
		{
			// The caller passes the last throw target, so Idle keeps easing toward that point
			// instead of the ball.
			targetPosition = position;
			currentStatus = Status.Idle;
			return;
		}
	}
}
