/*
 * Shows a fielder substitution. Enter sets the field of view and a 2.0 aperture, a fielder-switch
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
	/// 野手交代後のカメラ状態
	/// </summary>
	public class BaseballCameraFielderSwitched : BaseballCameraState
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

			if (et != null && et.switchType == SwitchType.Fielder)
			{
				// The message's own target is ignored: a fielder switch always looks at the
				// pitcher object.
				targetObject = BaseballObjectRepository.Instance.Get(Role.Pitcher);
				if (targetObject != null)
				{
					Context.transform.LookAt(targetObject.transform.position, UnityEngine.Vector3.up);
				}
			}
		}
	}
}
