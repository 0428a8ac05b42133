/*
 * Concrete camera behaviours built on BaseballCameraState, each overriding Enter, a per-frame
 * Update(deltaTime) and Leave. The reposition, idle and debug states do nothing. The two rotation
 * states turn the camera, or a look-at pivot that carries it, at cameraState.followSpeed, and the
 * zoom state tracks the pivot at half aperture. The two ball-following states run a private status
 * machine: Enter picks a starting status from the current at-bat, SetTarget switches status on
 * throw, catch, home-in and home-run messages, and Update eases the look-at point toward the
 * current target with FollowTarget before UpdateLookAt applies it with the chosen aperture.
 */
using System.Collections.Generic;
using UnityEngine;
using CameraPositionType = Zentenix.Baseball.ConstBaseballScene.CameraPositionType;
using Role = Zentenix.Baseball.ConstBaseballScene.Role;
using BaseSituation = Zentenix.Baseball.ConstBaseballScene.BaseSituation;



namespace Zentenix
{
	/// <summary>
	/// All three hooks are empty, so this state adds no camera motion of its own.
	/// </summary>
	public class BaseballCameraStateReposition : BaseballCameraState
	{
		public override void Enter()
		{
			
		}

		// Update is called once per frame
		public override void Update(float deltaTime)
		{
			
		}

		public override void Leave()
		{
			
		}

	}

	/// <summary>
	/// Same empty hooks as the reposition state.
	/// </summary>
	public class BaseballCameraStateIdle : BaseballCameraState
	{
		public override void Enter()
		{
			
		}

		// Update is called once per frame
		public override void Update(float deltaTime)
		{
			
		}

		public override void Leave()
		{
			
		}

	}

	/// <summary>
	/// Same empty hooks as the reposition state.
	/// </summary>
	public class BaseballCameraStateDebug : BaseballCameraState
	{
		public override void Enter()
		{
			
		}

		// Update is called once per frame
		public override void Update(float deltaTime)
		{
			
		}

		public override void Leave()
		{
			
		}

	}

	public class BaseballCameraRotationLookAt : BaseballCameraState
	{
		public override void Enter()
		{
			
		}

		// Update is called once per frame
		public override void Update(float deltaTime)
		{
			// Multiplying on the right turns the camera about its own up axis by
			// followSpeed*deltaTime degrees; for example 30 at 0.5 s turns it 15 degrees.
			Context.transform.rotation *= Quaternion.AngleAxis(cameraState.followSpeed * deltaTime, Vector3.up);
		}
		
		public override void Leave()
		{
			
		}
	}

	public class BaseballCameraZoomUp : BaseballCameraState
	{
		/// <summary>
		/// Half the state's aperture, fixed when the state is entered and used on every Update.
		/// </summary>
		private float zoomAperture;
		public override void Enter()
		{
			cameraState = Context.cameraState;
			// For example, an aperture of 10 gives 5 for every later frame.
			zoomAperture = cameraState.aperture * 0.5f;
			// Chained assignment puts both the shared look-at object and the inherited lookAt
			// field at the stored start point.
			CameraObserver.lookAtObject.transform.position = lookAt = cameraState.lookAtFrom;
			// Enter applies the full aperture once, while every Update afterwards passes the
			// halved value.
			LastFieldOfView(cameraState.lookAtFrom, cameraState.aperture);
		}

		// Update is called once per frame
		public override void Update(float deltaTime)
		{
			UpdateLookAt(CameraObserver.lookAtObject.transform.position, zoomAperture);
			// Records the pivot position in lookAtFrom, the value these states read as their
			// starting point on Enter.
			cameraState.lookAtFrom = CameraObserver.lookAtObject.transform.position;
		}

		public override void Leave()
		{
			
		}

	}

	public class BaseballCameraRotationCamera : BaseballCameraState
	{
		public override void Enter()
		{
			cameraState = Context.cameraState;
			CameraObserver.lookAtObject.transform.position = lookAt = cameraState.lookAtFrom;
			LastFieldOfView(cameraState.lookAtFrom, cameraState.aperture);
			// With the camera parented to the pivot, rotating the pivot in Update carries the
			// camera around it. Leave undoes this.
			Context.transform.parent = CameraObserver.lookAtObject.transform;

		}

		// Update is called once per frame
		public override void Update(float deltaTime)
		{
			UpdateLookAt(CameraObserver.lookAtObject.transform.position, cameraState.aperture);
			// Turns the pivot by followSpeed*deltaTime degrees each frame.
			CameraObserver.lookAtObject.transform.Rotate(CameraObserver.lookAtObject.transform.up, cameraState.followSpeed * deltaTime);

			cameraState.lookAtFrom = CameraObserver.lookAtObject.transform.position;
		}

		public override void Leave()
		{
			// Reparents under the observer's object, not under whatever parent the camera had
			// before Enter.
			Context.transform.parent = CameraObserver.gameObject.transform;
		}

	}

	public class BaseballCameraStateLookAtball : BaseballCameraState
	{
		/// <summary>
		/// Selects what Update tracks. It is set in Enter and SetTarget, and by the Throw and
		/// HomeIn branches of Update.
		/// </summary>
		private enum Status
		{
			None = -1,
			Idle,
			FollowBall,
			Throw,
			ErrorThrow,
			HomeIn,
			HomeInLast,
			Homerun,
			HomerunStandIn,
		}
		private float 										aperture;
		private float										waitTime;
		/// <summary>
		/// throwPositionFrom is the look-at point when a throw is announced and throwPositionTo is
		/// the throw's destination from the message. ballPosition is the ball's position frozen
		/// when the home-run UI appears.
		/// </summary>
		private Vector3 throwPositionFrom, throwPositionTo, ballPosition;
		private BaseballPlaybackEngine	playBackEngine;
		private CameraPositionType	cameraType;
		private Status currentStatus = Status.Idle;
		/// <summary>
		/// 高さの制限
		/// </summary>
		private float lookAtLimit_Height;

		public override void Enter()
		{
			playBackEngine = BaseballPlaybackEngine.Instance;
			cameraType = CameraObserver.CurrentCamera.cameraType;
			// Starts the look-at point at the pitcher, so FollowTarget eases from there toward the
			// ball.
			lookAt = BaseballObjectRepository.Instance.Get(Role.Pitcher).transform.position;
			Context.cameraComponent.fieldOfView = cameraState.fieldOfViewFrom;
			lookAtLimit_Height =  BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.lookAtHeightLimit;
			
			// Without at-bat data, the status keeps its current value (Idle for a new instance)
			// and targetObject is left unchanged.
			if (CurrentAtBatData != null) {
				targetObject = Zentenix.BaseballBehaviorBall.Behavior.Target;
				if (CurrentAtBatData.isHomerun ()) {
					currentStatus = Status.Homerun;
				} else {
					currentStatus = Status.FollowBall;
				}
			}
			Context.transform.LookAt (lookAt, Vector3.up);
			// Must come after the status choice, because the aperture depends on the status.
			SetApertureToState (currentStatus);
			CameraObserver.SetEnabledDepthOfField(CameraObserver.CurrentCamera.camera, false);

			// Without at-bat data there is no batted ball to choose the next camera state from.
			if (CurrentAtBatData == null) { return; }
			// A fly with tag-up goes to TagUp, an infield fly to InFieldFly and any other fly to
			// OutFieldFly. Non-fly balls split into InFieldPlay or OutFieldPlay by the area of the
			// batted-ball position.
			if (CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly)
			{
                if(CurrentAtBatData.IsTagUpPlay)
                {
                    CameraObserver.ChangeCameraState(BaseballCameraObserver.CameraStateName.TagUp);
                }
                else if (BaseballSceneQuery.GetPositionAreaType(CurrentAtBatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Infield)
				{
					CameraObserver.ChangeCameraState (BaseballCameraObserver.CameraStateName.InFieldFly);
				} else
				{
					CameraObserver.ChangeCameraState (BaseballCameraObserver.CameraStateName.OutFieldFly);
				}
			}
			else
			{
				if (BaseballSceneQuery.GetPositionAreaType(CurrentAtBatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Infield)
				{
					CameraObserver.ChangeCameraState (BaseballCameraObserver.CameraStateName.InFieldPlay);
				} else
				{
					CameraObserver.ChangeCameraState (BaseballCameraObserver.CameraStateName.OutFieldPlay);
				}
			}
		}
		/// <summary>
		/// FollowBall widens the aperture only for a non-fly ball outside the outfield with runners
		/// on base; for example, an aperture of 8 becomes 12. Homerun uses the fixed
		/// apertureHomerun from the fielding parameters, and every other status uses the state's
		/// aperture.
		/// </summary>
		private void SetApertureToState(Status status)
		{
			switch (status) {
			case Status.FollowBall:
				if (BaseballSceneQuery.GetPositionAreaType (CurrentAtBatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Outfield) {
					aperture = cameraState.aperture;
				} else if (CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly) {
					aperture = cameraState.aperture;
				} else {
					var baseSituation = Zentenix.BaseballSceneQuery.GetBaseSituation (CurrentAtBatData);
					switch (baseSituation) {
					case BaseSituation.Bases_Empty:
						aperture = cameraState.aperture;
						break;
					default:
						aperture = cameraState.aperture * 1.5f;
						break;
					}
				}
				break;
			case Status.Homerun:
				aperture = BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.apertureHomerun;
				break;
			default:
				aperture = cameraState.aperture;
				break;
			}
		}

		// Update is called once per frame
		public override void Update(float deltaTime)
		{
			// With no target, nothing moves, including the UpdateLookAt call at the end.
			if(targetObject == null) { return; }

			switch(currentStatus)
			{
			case Status.Idle:
				// Eases toward a fixed targetPosition, set either by StopFollowBall or by the
				// catch handler.
				lookAt = FollowTarget(targetPosition, lookAt);
				break;
				
			case Status.FollowBall:
				targetPosition = targetObject.transform.position;
				// Only the height is clamped. With a limit of 10, a ball at y 25 gives a target at
				// y 10 that still follows the ball's x and z.
				if(targetPosition.y > lookAtLimit_Height)
				{
					targetPosition.y = lookAtLimit_Height;
				}
				lookAt = FollowTarget(targetPosition, lookAt);
				break;

			case Status.Throw:
				// The target is the ball shifted by lookAtOffsetDistance along the direction
				// FlattenDirection gives from the throw start to the ball. Its height is then held
				// at the throw start's height, capped by the limit.
				var baseDirection = Vector3Utility.FlattenDirection(throwPositionFrom, targetObject.transform.position);
				targetPosition = targetObject.transform.position + baseDirection * BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.lookAtOffsetDistance;
				targetPosition.y = throwPositionFrom.y;
				if(targetPosition.y > lookAtLimit_Height)
				{
					targetPosition.y = lookAtLimit_Height;
				}
				lookAt = FollowTarget(targetPosition, lookAt);
				float range = (lookAt - throwPositionTo).magnitude;
				// Once the eased look-at point comes within followBallStopDistance of the throw's
				// destination, the view is pinned there in Idle.
				if (range < BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.followBallStopDistance)
				{
					StopFollowBall(targetPosition);
				}
				break;

			case Status.ErrorThrow:
				targetPosition = targetObject.transform.position;
				if(targetPosition.y > lookAtLimit_Height)
				{
					targetPosition.y = lookAtLimit_Height;
				}
				lookAt = FollowTarget(targetPosition, lookAt);
				break;

			case Status.HomeIn:
				targetPosition = targetObject.transform.position;
				lookAt = FollowTarget(targetPosition, lookAt);
				// The check runs before the decrement, so a waitTime of 0 switches on the first
				// frame. The switch re-targets the ball, snaps both the look-at point and the
				// camera to this camera type's position, and resumes FollowBall.
				if(waitTime <= 0)
				{
					targetObject = Zentenix.BaseballBehaviorBall.Behavior.Target;
					lookAt = targetObject.transform.position;
					Context.transform.position = CameraObserver.GetCameraPosition(cameraType);
					aperture = cameraState.aperture;
					currentStatus = Status.FollowBall;
				}
				waitTime -= deltaTime;
				break;

			case Status.HomeInLast:
				targetPosition = targetObject.transform.position;
				lookAt = FollowTarget(targetPosition, lookAt);
				break;

			case Status.Homerun:
				// Looks at the ball's x and z at the fixed lookOffsetHeightFly height, set
				// directly without easing.
				if (Zentenix.BaseballBehaviorBall.Behavior.Target != null) {
					Vector3 tempPos = Zentenix.BaseballBehaviorBall.Behavior.Target.transform.position;
					tempPos.y = BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.lookOffsetHeightFly;
					lookAt = tempPos;
				}
				break;
			case Status.HomerunStandIn:
				// Eases toward the position captured when the home-run UI appeared, so the ball
				// itself is no longer followed.
				lookAt = FollowTarget(ballPosition, lookAt);
				break;
			}
			UpdateLookAt(lookAt, aperture);
		}

		public override void Leave()
		{
			
		}


		/// <summary>
		/// Resets the field of view right away; the aperture chosen on Enter is not recomputed.
		/// </summary>
		public override void SetCameraState(BaseballCameraMonoBehavior.CameraState data)
		{
			cameraState = data;
			Context.cameraComponent.fieldOfView = cameraState.fieldOfViewFrom;
		}

		public override void SetTarget (BaseballEventMessage message)
		{
			switch (message.message) {
			case BaseballEventMessage.MessageType.NotifyThrowBall:
				var throwBallMsg = message as BaseballNotifyThrowBallEventMessage;
				currentStatus = Status.Throw;
				targetObject = Zentenix.BaseballBehaviorBall.Behavior.Target;
				// The throw starts from the current look-at point rather than the ball, and the
				// Throw branch keeps this point's height.
				throwPositionFrom = lookAt;
				throwPositionTo = throwBallMsg.position;
				aperture = correctApertureByAtBatData ();
				break;

			case BaseballEventMessage.MessageType.CatchThrowingBall:
				// Reacts only to outfield balls, and only when the receiver is the last catcher in
				// the fielder throwing list. The view is then pinned on that fielder at 0.8 of the
				// aperture, for example 10 becomes 8.
				if (BaseballSceneQuery.GetPositionAreaType (CurrentAtBatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Outfield) {
					var catchMsg = message as BaseballCatchThrowingBallEventMessage;
					List<BaseballSceneFielderThrowingInfoRawData> fielderThrowingInfo = CurrentAtBatData.fielderThrowingInfoList;
					if (catchMsg.receiver.ToPosId () == fielderThrowingInfo [fielderThrowingInfo.Count - 1].m_catchPlayerPosId) {
						aperture = cameraState.aperture * 0.8f;
						targetObject = BaseballObjectRepository.Instance.Get (catchMsg.receiver.ToPosId ().ToRole ());
						if (targetObject != null) {
							targetPosition = targetObject.transform.position;
						}
						currentStatus = Status.Idle;

					}
				}
				break;

			case BaseballEventMessage.MessageType.NotifyCatchFly:
				// Catching a fly freezes the view at the current look-at point.
				StopFollowBall (this.lookAt);
				break;

			case BaseballEventMessage.MessageType.StopOnBase:
				// Only when IsFocusBatter holds: a stop at first base selects the
				// StopOnBaseRunner1st camera, and any other base selects StopOnBaseRunner.
				if (IsFocusBatter(CurrentAtBatData)) {
					var actionInfo = message.data as BaseballActionProperty;
					var targetBase = actionInfo.runnerActionInfo.TargetBaseId;
					switch (targetBase) {
					case ConstBaseballCommon.BaseId.First:
						CameraObserver.SetCamera(CurrentAtBatData, BaseballCameraObserver.Situation.StopOnBaseRunner1st);
						break;
					default:
						CameraObserver.SetCamera(CurrentAtBatData, BaseballCameraObserver.Situation.StopOnBaseRunner);
						break;
					}
				}
				break;

			case BaseballEventMessage.MessageType.HomeIn:
				// Skipped for fly balls. The home-in camera is set only when no throw to home is
				// recorded and this runner is the last one scoring.
				if (CurrentAtBatData.BattedResultInfo.BattedBallType != ConstBaseballCommon.BattedBallType.Fly) {
					BaseballActionProperty homeInActionInfo = message.data as BaseballActionProperty;

					//守備記録が無いときには、ホーム送球演出に入らない
					if (!BaseballSceneQuery.CheckThrowBallToBase (CurrentAtBatData, ConstBaseballCommon.TargetBaseId.Home)) {
						//ホームに還ってくる人が1人のとき、
						if (BaseballSceneQuery.IsLastHomeinRunner (CurrentAtBatData, homeInActionInfo.runnerActionInfo.CurrentBaseId)) {
							CameraObserver.SetCamera (CurrentAtBatData, BaseballCameraObserver.Situation.HomeIn);
						}
					}
				}
				break;
			case BaseballEventMessage.MessageType.ShowHomerunUI:
				currentStatus = Status.HomerunStandIn;
				// Captured once here, so HomerunStandIn stays on this point even while the ball
				// moves on.
				ballPosition = Zentenix.BaseballBehaviorBall.Behavior.Target.transform.position;
				break;
			case BaseballEventMessage.MessageType.TerminateCameraMovement:
				BaseballTerminateCameraMovementEventMessage terminateCameraMovementEventMessage = message as BaseballTerminateCameraMovementEventMessage;
				if (terminateCameraMovementEventMessage != null)
				{
					// The status is left unchanged. If Get returns null, Update stops early until
					// a new target is set.
					targetObject = BaseballObjectRepository.Instance.Get(terminateCameraMovementEventMessage.role);
				}
				break;

			default:
				break;
			}
		}
		/// <summary>
		/// Pins the target at the given point and switches to Idle, which then only eases toward
		/// it.
		/// </summary>
		private void StopFollowBall(Vector3 position)
		{
			targetPosition = position;
			currentStatus = Status.Idle;
		}

	}

	/// <summary>
	/// 内野飛球、内野ゴロのボール追従演出
	/// </summary>
	public class BAseballCameraStateInFieldPlay : BaseballCameraState
	{
		/// <summary>
		/// Unlike the look-at-ball state, this state has no home-run statuses, leaves FollowBall to
		/// the base _followBallProc, and does not change to another state from Enter.
		/// </summary>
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
		private float 										aperture;
		private float										waitTime;
		/// <summary>
		/// Set to 1 on Enter and passed by ref to _followBallProc, which may change it from frame
		/// to frame.
		/// </summary>
		private float										lookCurrentPositionRate;
		/// <summary>
		/// catchPosition starts at the batted-ball position stored in persistent data and moves to
		/// the catcher's position when a throw is caught.
		/// </summary>
		private Vector3 throwPositionFrom, throwPositionTo, catchPosition;
		private CameraPositionType	cameraType;
		private Status currentStatus = Status.Idle;
		/// <summary>
		/// 高さの制限
		/// </summary>
		private float lookAtLimit_Height;
		

		public override void Enter()
		{
			cameraType = CameraObserver.CurrentCamera.cameraType;
			lookAt = BaseballObjectRepository.Instance.Get(Role.Pitcher).transform.position;
			Context.cameraComponent.fieldOfView = cameraState.fieldOfViewFrom;
			lookAtLimit_Height =  BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.lookAtHeightLimit;

			if (CurrentAtBatData != null) {
				targetObject = Zentenix.BaseballBehaviorBall.Behavior.Target;
				currentStatus = Status.FollowBall;
			}
			// Always the base aperture here, with no runner or home-run adjustment.
			aperture = cameraState.aperture;
			LastFieldOfView(lookAt, aperture);
			lookCurrentPositionRate = 1f;
			catchPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
		}
		
		// Update is called once per frame
		public override void Update(float deltaTime)
		{

			if(targetObject == null) { return; }
			
			switch(currentStatus)
			{
			case Status.Idle:
				lookAt = FollowTarget(targetPosition, lookAt);
				break;

			case Status.FollowBall:
				_followBallProc(deltaTime, ref lookCurrentPositionRate, catchPosition);
				break;
			
			// Unlike the look-at-ball state, there is no look-ahead offset: the target is the ball
			// itself at the throw start's height, capped by the limit.
			case Status.Throw:
				targetPosition = targetObject.transform.position;
				targetPosition.y = throwPositionFrom.y;
				if(targetPosition.y > lookAtLimit_Height)
				{
					targetPosition.y = lookAtLimit_Height;
				}
				lookAt = FollowTarget(targetPosition, lookAt);
				float range = (lookAt - throwPositionTo).magnitude;
				if (range < BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.followBallStopDistance)
				{
					StopFollowBall(targetPosition);
				}
				break;

			case Status.HomeIn:
				targetPosition = targetObject.transform.position;
				lookAt = FollowTarget(targetPosition, lookAt);
				if(waitTime <= 0)
				{
					targetObject = Zentenix.BaseballBehaviorBall.Behavior.Target;
					lookAt = targetObject.transform.position;
					Context.transform.position = CameraObserver.GetCameraPosition(cameraType);
					aperture = cameraState.aperture;
					currentStatus = Status.FollowBall;
				}
				waitTime -= deltaTime;
				break;

			}
			// Applied every frame for every status that has a target.
			UpdateLookAt(lookAt, aperture);

		}
		
		public override void Leave()
		{
			
		}
		
		
		public override void SetCameraState(BaseballCameraMonoBehavior.CameraState data)
		{
			cameraState = data;
			Context.cameraComponent.fieldOfView = cameraState.fieldOfViewFrom;
		}
		
		public override void SetTarget (BaseballEventMessage message)
		{
			switch (message.message) {
			case BaseballEventMessage.MessageType.NotifyThrowBall:
				var throwBallMsg = message as BaseballNotifyThrowBallEventMessage;
				currentStatus = Status.Throw;
				targetObject = Zentenix.BaseballBehaviorBall.Behavior.Target;
				throwPositionFrom = lookAt;
				throwPositionTo = throwBallMsg.position;
				aperture = correctApertureByAtBatData ();
				break;
			
			case BaseballEventMessage.MessageType.CatchThrowingBall:
				if (BaseballSceneQuery.GetPositionAreaType (CurrentAtBatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Outfield) {
					var catchMsg = message as BaseballCatchThrowingBallEventMessage;
					List<BaseballSceneFielderThrowingInfoRawData> fielderThrowingInfo = CurrentAtBatData.fielderThrowingInfoList;
					if (catchMsg.receiver.ToPosId () == fielderThrowingInfo [fielderThrowingInfo.Count - 1].m_catchPlayerPosId) {
						aperture = cameraState.aperture * 0.8f;
						targetObject = BaseballObjectRepository.Instance.Get (catchMsg.receiver.ToPosId ().ToRole ());
						if (targetObject != null) {
							targetPosition = targetObject.transform.position;
						}
						currentStatus = Status.Idle;
							
					}
				}

				// Runs for every catch message. For non-outfield balls the block above leaves the
				// target unchanged, so catchPosition takes that target's position.
				if (targetObject != null) {
					catchPosition = targetObject.transform.position;
				}

				break;
			case BaseballEventMessage.MessageType.StopOnBase:
				if (IsFocusBatter(CurrentAtBatData)) {
					var actionInfo = message.data as BaseballActionProperty;
					var targetBase = actionInfo.runnerActionInfo.TargetBaseId;
					switch (targetBase) {
					case ConstBaseballCommon.BaseId.First:
						CameraObserver.SetCamera(CurrentAtBatData, BaseballCameraObserver.Situation.StopOnBaseRunner1st);
						break;
					default:
						CameraObserver.SetCamera(CurrentAtBatData, BaseballCameraObserver.Situation.StopOnBaseRunner);
						break;
					}
				}
				break;
				
			case BaseballEventMessage.MessageType.HomeIn:
				if (CurrentAtBatData.BattedResultInfo.BattedBallType != ConstBaseballCommon.BattedBallType.Fly) {
					// The two checks read the at-bat from the playback engine's scene data, while
					// SetCamera is passed CurrentAtBatData.
					BaseballSceneAtBatData atBat = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
					BaseballActionProperty actionInfo = message.data as BaseballActionProperty;

					//守備記録が無いときには、ホーム送球演出に入らない
					if (!BaseballSceneQuery.CheckThrowBallToBase (atBat, ConstBaseballCommon.TargetBaseId.Home)) {
						//ホームに還ってくる人が1人のとき、
						if (BaseballSceneQuery.IsLastHomeinRunner (atBat, actionInfo.runnerActionInfo.CurrentBaseId)) {
							CameraObserver.SetCamera (CurrentAtBatData, BaseballCameraObserver.Situation.HomeIn);
						}
					}
				}

				break;
			
			case BaseballEventMessage.MessageType.TerminateCameraMovement:
				BaseballTerminateCameraMovementEventMessage terminateCameraMovementEventMessage = message as BaseballTerminateCameraMovementEventMessage;
				if (terminateCameraMovementEventMessage != null)
				{
					targetObject = BaseballObjectRepository.Instance.Get(terminateCameraMovementEventMessage.role);
				}
				break;
			default:
				break;
			}
		}
		/// <summary>
		/// Same pinning as in the look-at-ball state: the target is fixed and the status becomes
		/// Idle.
		/// </summary>
		private void StopFollowBall(Vector3 position)
		{

			targetPosition = position;
			currentStatus = Status.Idle;
		}
		
	}
}
