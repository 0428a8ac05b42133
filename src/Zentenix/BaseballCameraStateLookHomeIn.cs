/*
 * Picks one runner from the current at-bat data and aims the camera at that player when the state
 * is entered. Each Update then passes the runner's position to FollowTarget, along with the
 * look-at kept from the previous frame.
 */
using UnityEngine;
using Zentenix.Baseball;
using Role = Zentenix.Baseball.ConstBaseballScene.Role;

namespace Zentenix
{
	/// <summary>
	/// Camera state that frames the first runner whose target base is BaseId.Num.
	/// </summary>
	public class BaseballCameraStateLookHomeIn : BaseballCameraState
	{
		private GameObject targetRunner;
		public override void Enter()
		{
			BaseballSceneAtBatData atBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
			BaseballSceneRunnerActionInfoRawData targetRunnerInfo = null;
			foreach (BaseballSceneRunnerActionInfoRawData info in atBatData.runnerActionInfoList)
			{
				// The loop stops at the first match, so list order decides which runner is framed
				// when several share this target base.
				if (info.TargetBaseId == ConstBaseballCommon.BaseId.Num)
				{
					targetRunnerInfo = info;
					break;
				}
			}

			// If no runner matches, nothing is aimed and Update does nothing, because targetRunner
			// stays null.
			if (targetRunnerInfo != null)
			{
				// Home maps to the batter role, and the other three bases map to their runner
				// roles.
				switch (targetRunnerInfo.CurrentBaseId)
				{
					case ConstBaseballCommon.BaseId.Home:
						targetRunner = BaseballObjectRepository.Instance.Get(Role.Batter);
						break;
					case ConstBaseballCommon.BaseId.First:
						targetRunner = BaseballObjectRepository.Instance.Get(Role.Runner1st);
						break;
					case ConstBaseballCommon.BaseId.Second:
						targetRunner = BaseballObjectRepository.Instance.Get(Role.Runner2nd);
						break;
					case ConstBaseballCommon.BaseId.Third:
						targetRunner = BaseballObjectRepository.Instance.Get(Role.Runner3rd);
						break;
				}
				lookAt = targetRunner.transform.position;

				// The offset is applied only to this first aim, and lookAt keeps the runner's raw
				// position.
				Context.transform.LookAt(lookAt + BaseballCameraState.playerPositionOffset , Vector3.up);
			}
		}

		public override void Update(float deltaTime)
		{
			if (targetRunner != null)
			{
				lookAt = FollowTarget(targetRunner.transform.position, lookAt);
				UpdateLookAt(lookAt, cameraState.aperture);
			}
		}

		public override void Leave() { }
	}
}
