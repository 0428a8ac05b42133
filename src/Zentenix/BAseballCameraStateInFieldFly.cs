/*
 * Drives the camera during an infield fly. Enter starts the look point at the pitcher and picks as
 * target the fielder that BaseballSceneQuery.GetFirstCatcherPosId returns for the current at-bat.
 * Update then moves the look point toward that fielder each frame, with the height capped.
 * SetTarget reacts to play events: a caught fly hands control to the Idle camera state, while an
 * error or the end of camera movement switches to another fielder. Enter must run before Update,
 * because it sets the target, the height cap and the aperture that every frame reuses.
 */
using Zentenix.Baseball;
using Role = Zentenix.Baseball.ConstBaseballScene.Role;

namespace Zentenix
{
	public class BAseballCameraStateInFieldFly : BaseballCameraState
	{
		#region public 関数.

		float aperture;						//!< 絞り.

		/// <summary>
		/// World height cap for the look target, read once in Enter. Only values above it are
		/// lowered, so a target below the cap passes unchanged.
		/// </summary>
		float lookAtLimit_Height;

		/// <summary>
		/// 開始.
		/// </summary>
		public override void Enter()
		{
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

			targetPosition = targetObject.transform.position;
			// Example: with a cap of 3 and the fielder at y 5, the target becomes y 3, so the
			// camera does not tilt up past the cap.
			if (targetPosition.y > lookAtLimit_Height)
			{
				targetPosition.y = lookAtLimit_Height;
			}

			// FollowTarget's result replaces lookAt and is fed back next frame, so the look point
			// carries over between frames, starting from the pitcher position set in Enter.
			lookAt = FollowTarget(targetPosition, lookAt);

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
				// 内野フライ捕球
				case BaseballEventMessage.MessageType.NotifyCatchFly:
					// The look point is frozen into targetPosition before the switch to Idle;
					// targetObject is left unchanged.
					targetPosition = lookAt;
					CameraObserver.ChangeCameraState(BaseballCameraObserver.CameraStateName.Idle);
					break;
				// エラー送球
				case BaseballEventMessage.MessageType.NotifyError:
					{
						BaseballNotifyErrorEventMessage typedMessage = message as BaseballNotifyErrorEventMessage;
						if (typedMessage != null && typedMessage.info != null)
						{
							// The halving writes into cameraState itself, so repeated NotifyError
							// messages compound: a followSpeed of 8 becomes 4, then 2.
							cameraState.followSpeed *= 0.5f;
							// If the repository returns null for this role, Update returns early
							// on every frame until another message sets a target.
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

		#endregion public 関数.
	}
}
