/*
 * Camera states for base-running plays: each subclass of BaseballCameraState sets a starting
 * look-at point, aim and field of view in Enter, and Update then passes lookAt with
 * cameraState.aperture to UpdateLookAt, in several states after moving it with FollowTarget.
 * Points come from BaseballPlaybackEngine.Instance.locations, the ball behavior, or actors fetched
 * from BaseballObjectRepository by role. The two stealing states switch to tracking the ball after
 * a delay when the at-bat data flags IsErrorThrowOver. The force-in state picks a runner from the
 * at-bat's runner list and can be retargeted by a camera event message. Enter must run before
 * Update, since Update reads the fields Enter fills.
 */
using UnityEngine;
using Zentenix.Define.Baseball;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// 盗塁後方（地面主観）
	/// </summary>
	public class BaseballCameraStealingSecond : BaseballCameraState
	{
		/// <summary>
		/// Seconds since Enter, advanced only while bErrorOver is set; it delays the switch of
		/// targetPosition to the ball.
		/// </summary>
		private float fPlayTime;
		/// <summary>
		/// Copied from the at-bat data once at Enter, so the branch Update takes is fixed for the
		/// life of the state.
		/// </summary>
		private bool bErrorOver;
		
		override public void Enter()
		{
			bErrorOver = CurrentAtBatData.IsErrorThrowOver;
			fPlayTime = 0;
			// Multiplies rather than assigns, so the cameraState speed compounds: entering twice
			// on the same cameraState leaves 0.7 × 0.7 = 0.49 of the starting speed.
			cameraState.followSpeed *= 0.7f;
			
			if (BaseballPlaybackEngine.Instance != null)
			{
				// lookAt starts on the ball while targetPosition is second base, so Update moves
				// the view from the ball toward the base.
				lookAt = BaseballBehaviorBall.Behavior.WorldPosition;
			}
			else
			{
				lookAt = Vector3.zero;
			}
			targetPosition = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.SecondBase].position;
			transform.LookAt (lookAt, Vector3.up);
			// Unity's fieldOfView is the vertical angle in degrees; 10 gives a narrow, zoomed
			// view.
			Context.GetComponent<Camera>().fieldOfView = 10.0f;
		}
		
		override public void Update(float deltaTime)
		{
			// エラー用特殊カメラ
			if (bErrorOver)
			{
				fPlayTime += deltaTime;
				// Ball tracking starts only after 0.8 seconds; at 60 fps (deltaTime about 0.0167)
				// that is roughly the 49th frame.
				if (fPlayTime > 0.8f)
				{
					// ベースボールボールのBehaviourが取得できていることが確実1秒以内
					if (BaseballBehaviorBall.Behavior != null)
					{
						if (BaseballBehaviorBall.Behavior.Target != null) {
							var mtrx = BaseballBehaviorBall.Behavior.Target.transform;
							Vector3 ballpos = mtrx.position;
							// The test reads the previous targetPosition, not the ball: the first
							// update needs second base's z above -50, and once a ball position
							// with z at or below -50 has been taken, the test fails and
							// targetPosition freezes at that point.
							if (targetPosition.z > -50)
							{
								targetPosition = ballpos;
							}
						}
					}
				}
			}

			// Runs every frame whatever bErrorOver is; without the error flag targetPosition stays
			// at second base.
			lookAt = FollowTarget(targetPosition, lookAt);
			UpdateLookAt(lookAt, cameraState.aperture);
		}
		
		override public void Leave()
		{
		}
		
		override public void SetTarget(BaseballEventMessage message)
		{
		}
	}


	/// <summary>
	/// 盗塁（三塁カメラ）
	/// </summary>
	public class BaseballCameraStealingThird : BaseballCameraState
	{
		private bool bErrorOver;
		private float fPlayTime;
		
		override public void Enter()
		{
			bErrorOver = CurrentAtBatData.IsErrorThrowOver;
			fPlayTime = 0f;
			
			if (BaseballPlaybackEngine.Instance != null)
			{
				lookAt = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.ThirdBase].position;
			}
			else
			{
				lookAt = Vector3.zero;
			}
			// Target and look-at start equal at third base; without the error flag Update never
			// calls FollowTarget, so the view holds on third base.
			targetPosition = lookAt;
			transform.LookAt (lookAt, Vector3.up);
			// Starting view of 6 degrees, widened to 9 once the error branch passes 0.3 seconds.
			Context.GetComponent<Camera>().fieldOfView = 6.0f;
		}


		
		override public void Update(float deltaTime)
		{
			// エラー用特殊カメラ
			if (bErrorOver)
			{
				fPlayTime += deltaTime;
				// The 0.3 second delay gates the ball tracking, the wider field of view (set again
				// every frame after that) and the FollowTarget call.
				if (fPlayTime > 0.3f)
				{
					// ベースボールボールのBehaviourが取得できていることが確実1秒以内
					if (BaseballBehaviorBall.Behavior != null)
					{
						if (BaseballBehaviorBall.Behavior.Target != null) {
							
							var mtrx = BaseballBehaviorBall.Behavior.Target.transform;
							Vector3 ballpos = mtrx.position;
							
							// The ball position is copied only while fPlayTime is between 0.3 and
							// 1.2 seconds; after that targetPosition keeps the last copied
							// position while FollowTarget keeps moving toward it.
							if (fPlayTime < 1.2f)
							{
								targetPosition = ballpos;
							}
						}
					}
					
					Context.GetComponent<Camera>().fieldOfView = 9.0f;
					lookAt = FollowTarget(targetPosition, lookAt);
				}	
			}
			UpdateLookAt(lookAt, cameraState.aperture);
		}
		
		override public void Leave()
		{
		}
		
		override public void SetTarget(BaseballEventMessage message)
		{
		}
	}



	/// <summary>
	/// 盗塁失敗（ニ塁→三塁）
	/// </summary>
	public class BaseballCameraSecondToThird : BaseballCameraState
	{
		/// <summary>
		/// Fixed FollowTarget goal for the whole state; with lookAt starting at second base, the
		/// view travels from second toward third.
		/// </summary>
		private Vector3 nextBase;
		
		override public void Enter()
		{
			if (BaseballPlaybackEngine.Instance != null)
			{
				lookAt   = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.SecondBase].position;
				nextBase = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.ThirdBase].position;
			}
			else
			{
				lookAt = Vector3.zero;
			}
			transform.LookAt (lookAt, Vector3.up);
			Context.GetComponent<Camera>().fieldOfView = 6.0f;
		}
		override public void Update(float deltaTime)
		{
			// Eases lookAt toward the next base each frame; the direction comes from the bases
			// set in Enter.
			lookAt = FollowTarget(nextBase, lookAt);
			UpdateLookAt(lookAt, cameraState.aperture);
		}
		override public void Leave()
		{
		}
	}


	/// <summary>
	/// 盗塁失敗（ニ塁←三塁）
	/// </summary>
	public class BaseballCameraThirdToSecond : BaseballCameraState
	{
		/// <summary>
		/// Mirror of the second-to-third state: lookAt starts at third base and this holds second
		/// base as the goal.
		/// </summary>
		private Vector3 nextBase;
		
		override public void Enter()
		{
			if (BaseballPlaybackEngine.Instance != null)
			{
				lookAt   = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.ThirdBase].position;
				nextBase = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.SecondBase].position;
			}
			else
			{
				lookAt = Vector3.zero;
			}
			transform.LookAt (lookAt, Vector3.up);
			Context.GetComponent<Camera>().fieldOfView = 6.0f;
		}
		override public void Update(float deltaTime)
		{
			lookAt = FollowTarget(nextBase, lookAt);
			UpdateLookAt(lookAt, cameraState.aperture);
		}
		override public void Leave()
		{
		}
	}


	/// <summary>
	/// 暴投
	/// </summary>
	public class BaseballCameraWildPitch : BaseballCameraState
	{
		/// <summary>
		/// Catcher object from the repository; Update does nothing while it is null.
		/// </summary>
		private GameObject target;
		
		override public void Enter()
		{
			target = BaseballObjectRepository.Instance.Get(ConstBaseballScene.Role.Catcher);
			// lookAt is set once here and Update never moves it, so the camera holds on where the
			// catcher stood at Enter.
			lookAt = target.transform.position;
			// Takes the starting angle from cameraState rather than the fixed angles the other
			// states use.
			Context.GetComponent<Camera>().fieldOfView = cameraState.fieldOfViewFrom;
		}
		
		override public void Update(float deltaTime)
		{
			if (target != null)
			{
				UpdateLookAt(lookAt, cameraState.aperture);
			}
		}
		
		override public void Leave()
		{
		}
		
		override public void SetTarget(BaseballEventMessage message)
		{
		}
	}

	/// <summary>
	/// 走塁（フォースイン表示）
	/// </summary>
	public class BaseballCameraForceIn : BaseballCameraState
	{
		private GameObject target;
		
		override public void Enter()
		{
			var current = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
			Context.GetComponent<Camera>().fieldOfView = 6.0f;

			foreach(var runnerInfo in current.runnerActionInfoList)
			{
				// Only runners whose target base is BaseId.Num count; when several match, each
				// overwrites target, so the last one in runnerActionInfoList wins.
				if (runnerInfo.m_targetBaseId == ConstBaseballCommon.BaseId.Num)
				{
					switch(runnerInfo.m_currentBaseId)
					{
					// currentBaseId Home maps to the Batter role and First, Second, Third to the
					// matching runner roles; any other value leaves target unchanged.
					case ConstBaseballCommon.BaseId.Home:
						target = BaseballObjectRepository.Instance.Get(ConstBaseballScene.Role.Batter);	
						break;
					case ConstBaseballCommon.BaseId.First:
						target = BaseballObjectRepository.Instance.Get(ConstBaseballScene.Role.Runner1st);
						break;
					case ConstBaseballCommon.BaseId.Second:
						target = BaseballObjectRepository.Instance.Get(ConstBaseballScene.Role.Runner2nd);
						break;
					case ConstBaseballCommon.BaseId.Third:
						target = BaseballObjectRepository.Instance.Get(ConstBaseballScene.Role.Runner3rd);
						break;
					}
				}
			}

			lookAt = target.transform.position;
		}
		
		override public void Update(float deltaTime)
		{
			if (target != null)
			{
				// Follows the target's live position every frame, unlike the wild pitch state,
				// which holds a fixed point.
				lookAt = FollowTarget(target.transform.position, lookAt);
				UpdateLookAt(lookAt, cameraState.aperture);
			}
		}
		
		override public void Leave()
		{
		}
		
		override public void SetTarget(BaseballEventMessage message)
		{
			// Only camera event messages retarget this state, and the camera is turned to the new
			// target at once; if the repository returns null for the role, target becomes null and
			// Update stops moving the camera.
			var evMsg = message as BaseballEventCameraEventMessage;
			if (evMsg != null)
			{
				target = BaseballObjectRepository.Instance.Get(evMsg.target);
				if (target != null)
				{
					transform.LookAt (target.transform.position, Vector3.up);
				}				
			}
		}
	}
}
