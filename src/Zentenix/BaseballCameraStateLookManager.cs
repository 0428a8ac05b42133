/*
 * Aims at a team manager during switch scenes and at the pitcher otherwise, then eases the look
 * point toward that object every frame.
 */
using UnityEngine;
using Zentenix.Baseball;
using Role = Zentenix.Baseball.ConstBaseballScene.Role;
using SceneType = Zentenix.Baseball.ConstBaseballScene.SceneType;
using SwitchType = Zentenix.Baseball.ConstBaseballScene.SwitchType;
using TeamSide = Zentenix.ConstBaseballCommon.TeamSide;

namespace Zentenix
{
	public class BaseballCameraStateLookManager : BaseballCameraState
	{
		private GameObject targetObj;

		public override void Enter()
		{
			BaseballSceneAtBatData atBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;

			Role idRole = Role.Pitcher;

			if (atBatData.SceneType == SceneType.Switch)
			{
				// Pitcher and fielder switches pick the manager on the at-bat's TeamSide; any
				// other switch type picks the other side's manager. Example: a runner switch with
				// TeamSide Home targets ManagerVisitor.
				if (atBatData.SwitchType == SwitchType.Pitcher || atBatData.SwitchType == SwitchType.Fielder)
				{
					if (atBatData.TeamSide == TeamSide.Home)
					{
						idRole = Role.ManagerHome;
					}
					else
					{
						idRole = Role.ManagerVisitor;
					}
				}
				else
				{
					if (atBatData.TeamSide == TeamSide.Home)
					{
						idRole = Role.ManagerVisitor;
					}
					else
					{
						idRole = Role.ManagerHome;
					}
				}
			}
			targetObj = BaseballObjectRepository.Instance.Get(idRole);
			if (targetObj != null)
			{
				lookAt = targetObj.transform.position;
			}
			else
			{
				// If no object is found, the aim falls back to the world origin plus the offset,
				// and Update does nothing.
				lookAt = UnityEngine.Vector3.zero;
			}

			Context.transform.LookAt(lookAt + BaseballCameraState.playerPositionOffset, Vector3.up);
		}

		public override void Update(float deltaTime)
		{
			if (targetObj != null)
			{
				lookAt = FollowTarget(targetObj.transform.position, lookAt);
				UpdateLookAt(lookAt, cameraState.aperture);
			}
		}

		public override void Leave() { }
	}
}
