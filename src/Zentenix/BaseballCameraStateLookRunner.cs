/*
 * Follows a runner: the batter on a home run, otherwise the lead runner from
 * BaseballSceneQuery.GetTopRunner, mapped from its current base to a role. Enter aims with the
 * player offset, and Update eases lookAt toward the runner while it exists.
 */
using UnityEngine;
using Zentenix.Baseball;
using Role = Zentenix.Baseball.ConstBaseballScene.Role;

namespace Zentenix
{
	public class BaseballCameraStateLookRunner : BaseballCameraState
	{
		private GameObject targetRunner;
		public override void Enter()
		{
			BaseballSceneAtBatData atBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;

			if (atBatData.isHomerun())
			{
				targetRunner = BaseballObjectRepository.Instance.Get(Role.Batter);
			}
			else
			{
				BaseballSceneRunnerActionInfoRawData topRunner = BaseballSceneQuery.GetTopRunner(atBatData);
				// The lookup must yield an object, because its transform is read next with no
				// check. A base outside these four cases leaves targetRunner as it was.
				switch (topRunner.m_currentBaseId)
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
			}


			lookAt = targetRunner.transform.position;

			Context.transform.LookAt(lookAt + BaseballCameraState.playerPositionOffset, Vector3.up);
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
