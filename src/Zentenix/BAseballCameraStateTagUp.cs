/*
 * Runs the camera during a tag-up, with a mode held in currentStatus. It starts by following the
 * first fielder chosen for the at-bat, tracks an announced throw toward its destination without
 * passing it, and then idles, easing toward a fixed point. On StartTagupCamera, SetTarget cuts to
 * a first-side view of the lead runner; on EndTagupCamera it goes back to the fielder and to the
 * camera position type recorded in Enter. Enter must run first, because it records that type, the
 * height cap and the first target.
 */
using System.Collections.Generic;
using Zentenix.Baseball;
using CameraPositionType = Zentenix.Baseball.ConstBaseballScene.CameraPositionType;
using Role = Zentenix.Baseball.ConstBaseballScene.Role;

namespace Zentenix
{
	public class BAseballCameraStateTagUp : BaseballCameraState
	{
		private enum Status
		{
			None = -1,
			Idle,
			FollowBall,
			Throw,
			BaseOn
		}
		float aperture;						//!< 絞り.
		/// <summary>
		/// Straight-line length from throw origin to destination, taken when the throw is
		/// announced. Throw mode uses it to keep the target from passing the destination.
		/// </summary>
		float throwDistance;
		UnityEngine.Vector3 throwPositionFrom;
		UnityEngine.Vector3 throwPositionTo;
		UnityEngine.Vector3 originalPosition;

		CameraPositionType cameraType;
		float lookAtLimit_Height;

		Status currentStatus;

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
			targetObject = BaseballObjectRepository.Instance.Get(BaseballSceneQuery.GetFirstCatcherPosId(CurrentAtBatData));

			this.aperture = this.cameraState.aperture;

			LastFieldOfView(lookAt, this.aperture);

			// 注視点へ向ける.
			Context.transform.LookAt(lookAt, UnityEngine.Vector3.up);

			currentStatus = Status.FollowBall;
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

			switch (currentStatus)
			{
				case Status.Idle:		// 待ち.
					lookAt = FollowTarget(targetPosition, lookAt);
					break;

				case Status.Throw:		// 遠投中
					UnityEngine.Vector3 t = Vector3Utility.FlattenDirection(throwPositionFrom, targetObject.transform.position);

					targetPosition = targetObject.transform.position + t * BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.lookAtOffsetDistance;

					// If the offset target is farther from the origin than the destination, the
					// destination is used instead. Example: on a 30-unit throw, a target 32 units
					// out snaps to the destination; its height is then set to the origin's.
					if ((targetPosition - throwPositionFrom).magnitude > throwDistance)
					{
						targetPosition = throwPositionTo;
					}

					targetPosition.y = throwPositionFrom.y;

					if( targetPosition.y > lookAtLimit_Height )
					{
						targetPosition.y = lookAtLimit_Height;
					}

					lookAt = FollowTarget(targetPosition, lookAt);

					float distance = (lookAt - throwPositionTo).magnitude;

					// 移動量が少なくなったら停止.
					if (distance < BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.followBallStopDistance)
					{
						StopFollowBall(targetPosition);
					}
					break;

				// Handles FollowBall and BaseOn alike: the target's own position, with the height
				// capped.
				default:
					targetPosition = targetObject.transform.position;

					if( targetPosition.y > lookAtLimit_Height )
					{
						targetPosition.y = lookAtLimit_Height;
					}

					lookAt = FollowTarget(targetPosition, lookAt);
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
		/// カメラ追従対象設定.
		/// </summary>
		public override void SetTarget(BaseballEventMessage message)
		{

			switch (message.message)
			{
				case BaseballEventMessage.MessageType.StartTagupCamera:
					// Picks the object for the lead runner's base. A base outside these four cases
					// keeps the previous targetObject, which must not be null, because the next
					// step reads its position unchecked.
					switch (CurrentAtBatData.topRunnerBaseId)
					{
						case ConstBaseballCommon.BaseId.Home:
							targetObject = BaseballObjectRepository.Instance.Get(Role.Batter);
							break;
						case ConstBaseballCommon.BaseId.First:
							targetObject = BaseballObjectRepository.Instance.Get(Role.Runner1st);
							break;
						case ConstBaseballCommon.BaseId.Second:
							targetObject = BaseballObjectRepository.Instance.Get(Role.Runner2nd);
							break;
						case ConstBaseballCommon.BaseId.Third:
							targetObject = BaseballObjectRepository.Instance.Get(Role.Runner3rd);
							break;
					}
					lookAt = targetObject.transform.position;
					// The tag-up view uses the FirstSide camera position and a fixed aperture of
					// 2.0, independent of cameraState.
					Context.transform.position = CameraObserver.GetCameraPosition(CameraPositionType.FirstSide);
					aperture = 2.0f;
					return;
				case BaseballEventMessage.MessageType.EndTagupCamera:
					Context.transform.position = originalPosition;
					targetObject = BaseballObjectRepository.Instance.Get(BaseballSceneQuery.GetFirstCatcherPosId(CurrentAtBatData));
					if (targetObject != null)
					{
						lookAt = targetObject.transform.position;
					}
					// The camera returns to the position type recorded in Enter, and the aperture
					// returns to the camera state's value.
					Context.transform.position = CameraObserver.GetCameraPosition(cameraType);

					aperture = cameraState.aperture;
					return;
				case BaseballEventMessage.MessageType.CatchThrowingBall:
					// Only the receiver at the end of the recorded throw route narrows the
					// aperture to 80 percent and switches to Idle. The target object and
					// targetPosition are left as they were, so Idle eases toward the last stop
					// point.
					if (BaseballSceneQuery.GetPositionAreaType(CurrentAtBatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Outfield)
					{
						BaseballCatchThrowingBallEventMessage typedMessage = message as BaseballCatchThrowingBallEventMessage;
						List<BaseballSceneFielderThrowingInfoRawData> fielderThrowingInfoList = CurrentAtBatData.fielderThrowingInfoList;

						// 送球者が Role.Pitcher になっているかもしれないので、
						// 戻り経路の最終点のキャッチ者で判断する.
						if (typedMessage.receiver.ToPosId() == fielderThrowingInfoList[fielderThrowingInfoList.Count - 1].m_catchPlayerPosId)
						{
							aperture = cameraState.aperture * 0.8f;
							currentStatus = Status.Idle;
						}
					}
					return;
				case BaseballEventMessage.MessageType.NotifyThrowBall:
					{
						BaseballNotifyThrowBallEventMessage typedMessage = message as BaseballNotifyThrowBallEventMessage;
						targetObject = BaseballBehaviorBall.Behavior.Target;
						// The look point at announcement becomes the origin, so throwDistance is
						// measured from where the camera aims, not from the thrower.
						throwPositionFrom = lookAt;
						throwPositionTo = typedMessage.position;
						throwDistance = (throwPositionTo - throwPositionFrom).magnitude;
						aperture = correctApertureByAtBatData();
						currentStatus = Status.Throw;
					}
					return;
			}
		}

		/// <summary>
		/// 追従対象への運動を終了.
		/// </summary>
		/// <param name="position"> 停止する注視点		</param>
		private void StopFollowBall(UnityEngine.Vector3 position)
		{
			targetPosition = position;

			// The stop point's z is kept at or below 0: a z of 4 becomes 0, while -4 stays.
			if( targetPosition.z > 0.0f )
			{
				targetPosition.z = 0.0f;
			}

			currentStatus = Status.Idle;
		}
	}
}
