/*
 * Shows a pitcher substitution. Enter sets the field of view and fixes the aperture at 2.0,
 * SetTarget turns to the object named by a pitcher-switch EventCamera message, and Update keeps
 * looking at it.
 */
using UnityEngine;
using Zentenix.Baseball;
using SwitchType = Zentenix.Baseball.ConstBaseballScene.SwitchType;

namespace Zentenix
{
	/// <summary>
	/// ピッチャー交代後のカメラ状態
	/// </summary>
	public class BaseballCameraPitcherSwitched : BaseballCameraState
	{
		public override void Enter()
		{
			Context.cameraComponent.fieldOfView = cameraState.fieldOfViewFrom;
			cameraState.aperture = 2.0f;
		}

		public override void Update(float deltaTime)
		{
			if (targetObject != null)
			{
				UpdateLookAt(targetObject.transform.position, this.cameraState.aperture);
			}

		}

		public override void Leave() { }

		public override void SetTarget(BaseballEventMessage message)
		{
			// The message type is checked before the cast, so other messages leave the current
			// target untouched.
			if (message.message == BaseballEventMessage.MessageType.EventCamera)
			{
				BaseballEventCameraEventMessage typeMessage = message as BaseballEventCameraEventMessage;

				if (typeMessage != null && typeMessage.switchType == SwitchType.Pitcher)
				{
					targetObject = BaseballObjectRepository.Instance.Get(typeMessage.target);
					if (targetObject != null)
					{
						Context.transform.LookAt(targetObject.transform.position, UnityEngine.Vector3.up);
					}
				}
			}
		}
	}
}
