/*
 * Shows a substituted batter. Enter sets the field of view and fixes the aperture at 2.0,
 * SetTarget picks the object named by a batter-switch camera message and turns to it, and Update
 * keeps looking at that object.
 */
using UnityEngine;
using Zentenix.Baseball;
using SwitchType = Zentenix.Baseball.ConstBaseballScene.SwitchType;

namespace Zentenix
{
	/// <summary>
	/// バッター交代後のカメラ状態
	/// </summary>
	public class BaseballCameraBatterSwitched : BaseballCameraState
	{
		public override void Enter()
		{
			Context.GetComponent<Camera>().fieldOfView = cameraState.fieldOfViewFrom;
			// Written into cameraState itself, so the 2.0 stays on that state object after Enter.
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

			if (et != null && et.switchType == SwitchType.Batter)
			{
				targetObject = BaseballObjectRepository.Instance.Get(et.target);
				if (targetObject != null)
				{
					Context.transform.LookAt(targetObject.transform.position, UnityEngine.Vector3.up);
				}
			}
		}
	}
}
