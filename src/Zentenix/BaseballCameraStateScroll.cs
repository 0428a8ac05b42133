/*
 * Keeps the camera on the pitcher, easing lookAt toward the pitcher's current position every
 * frame.
 */
using UnityEngine;
using Zentenix.Baseball;
using Role = Zentenix.Baseball.ConstBaseballScene.Role;

namespace Zentenix
{
	public class BaseballCameraStateScroll : BaseballCameraState
	{
		private GameObject target;
		public override void Enter()
		{
			target = BaseballObjectRepository.Instance.Get( Role.Pitcher );
			lookAt = target.transform.position;
			Context.transform.LookAt(lookAt + BaseballCameraState.playerPositionOffset, UnityEngine.Vector3.up);
			LastFieldOfView(lookAt, cameraState.aperture);
		}

		public override void Update(float deltaTime)
		{
			// target is read without a check, so the pitcher object must exist for as long as this
			// state runs.
			lookAt = FollowTarget(target.transform.position, lookAt);
			UpdateLookAt(lookAt, cameraState.aperture);
		}

		public override void Leave() { }
	}
}
