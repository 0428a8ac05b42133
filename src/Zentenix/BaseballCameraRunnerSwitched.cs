/*
 * Shows a runner substitution. Enter sets the field of view and a 2.0 aperture, a runner-switch
 * camera message makes the camera turn to a target, and Update keeps looking at that target each
 * frame while it exists.
 */
using UnityEngine;
using Zentenix.Baseball;
using SwitchType = Zentenix.Baseball.ConstBaseballScene.SwitchType;
using Role = Zentenix.Baseball.ConstBaseballScene.Role;

namespace Zentenix
{
	/// <summary>
	/// ランナー交代後のカメラ状態
	/// </summary>
	public class BaseballCameraRunnerSwitched : BaseballCameraState
	{
		public override void Enter()
		{
			Context.GetComponent<Camera>().fieldOfView = cameraState.fieldOfViewFrom;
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
			// The message is cast, and any other message type is ignored here.
			BaseballEventCameraEventMessage et = message as BaseballEventCameraEventMessage;

			if (et != null && et.switchType == SwitchType.Runner)
			{
				// The message's target is ignored: a runner switch always looks at the Batter role
				// object.
				targetObject = BaseballObjectRepository.Instance.Get(Role.Batter);
				if (targetObject != null)
				{
					Context.transform.LookAt(targetObject.transform.position, UnityEngine.Vector3.up);
				}
			}
		}
	}
}
