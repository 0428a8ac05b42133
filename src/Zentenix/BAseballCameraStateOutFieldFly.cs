/*
 * Aims the camera at an outfield fly by looking at the ball object from BaseballBehaviorBall,
 * replacing the look point's height each frame with a fixed fielding parameter. Enter starts the
 * aim at the pitcher and takes the ball as target. SetTarget re-reads the ball when a throw
 * begins, stops following on a caught fly by clearing the target, and switches to a fielder on an
 * error or at the end of camera movement. While targetObject is null, Update does nothing until a
 * later message sets it again.
 */
using Zentenix.Baseball;
using Role = Zentenix.Baseball.ConstBaseballScene.Role;

namespace Zentenix
{
	public class BAseballCameraStateOutFieldFly : BaseballCameraState
	{
		float aperture;						//!< 絞り.

		/// <summary>
		/// 開始.
		/// </summary>
		public override void Enter()
		{
			// 注視対象初期化.
			lookAt = BaseballObjectRepository.Instance.Get(Role.Pitcher).transform.position;

			Context.cameraComponent.fieldOfView = this.cameraState.fieldOfViewFrom;
			
			// フォローターゲット初期化.
			targetObject = BaseballBehaviorBall.Behavior.Target;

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

			UnityEngine.Vector3 ballPos = targetObject.transform.position;
			// The height is replaced, not clamped: a ball at y 20 with a parameter of 2 gives a
			// look point at y 2. The camera therefore tracks only the ball's x and z.
			ballPos.y = BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.lookOffsetHeightFly;
			// lookAt jumps straight to the ball each frame; it is not eased through FollowTarget.
			lookAt = ballPos;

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
				case BaseballEventMessage.MessageType.ThrowingBegin:
					targetObject = BaseballBehaviorBall.Behavior.Target;
					break;

				// 外野フライ捕球.
				case BaseballEventMessage.MessageType.NotifyCatchFly:
					targetPosition = lookAt;
					// Clearing the target freezes the camera, because Update returns early. Update
					// in this class never reads targetPosition.
					targetObject = null;
					break;
				// エラー送球
				case BaseballEventMessage.MessageType.NotifyError:
					{
						BaseballNotifyErrorEventMessage typedMessage = message as BaseballNotifyErrorEventMessage;
						if (typedMessage != null && typedMessage.info != null)
						{
							// Writes into cameraState, so each error halves followSpeed again: 8,
							// then 4, then 2.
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
	}
}
