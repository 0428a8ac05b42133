/*
 * Frames the batter: Enter fixes the look point at the batter once, and Update reapplies that same
 * point every frame.
 */
using UnityEngine;
using Zentenix.Baseball;
using Role = Zentenix.Baseball.ConstBaseballScene.Role;

namespace Zentenix
{
	public class BaseballCameraIntroBatter : BaseballCameraState
	{
		private GameObject target;
		public override void Enter()
		{
			target = BaseballObjectRepository.Instance.Get( Role.Batter );
			lookAt = target.transform.position;
			// The player offset is added only to this initial aim, not to the point used for the
			// view.
			Context.transform.LookAt(lookAt + BaseballCameraState.playerPositionOffset, Vector3.up);
			LastFieldOfView(lookAt, cameraState.aperture);
		}

		public override void Update(float deltaTime)
		{
			UpdateLookAt(lookAt, cameraState.aperture);
		}

		public override void Leave() { }
	}
}
