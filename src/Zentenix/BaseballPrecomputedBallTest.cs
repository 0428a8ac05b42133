/*
 * Test harness for precomputed ball flight. Each frame advances the ball controller; pressing
 * Space reads the Start and Target objects, finds a bounce point by raycasting along a direction
 * turned by degree, and launches the ball from Start through that point to Target with param.
 */
using Zentenix;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class BaseballPrecomputedBallTest : MonoBehaviour 
	{
		private BaseballPrecomputedBallController ballController;
		
		public BaseballAbstractBall.MovementParameter param;
		[SerializeField] private bool right;
		[SerializeField] private float degree; 

		private void Start()
		{
			GameObject ball_models = GameObject.Find("Ball_models");
			this.ballController = new BaseballPrecomputedBallController(ball_models);
		}
		
		private void Update()
		{
			this.ballController.Movement(Time.deltaTime);
			if(Input.GetKeyDown(KeyCode.Space) == true)
			{
				Debug.Log("exec");
				Vector3 start = GameObject.Find("Start").transform.position;
				Vector3 target = GameObject.Find("Target").transform.position;
				Vector3 reflection = this.GetReflectionPosition(start, target, this.right, this.degree);
				List<Vector3> waypoints = new List<Vector3>();
				waypoints.Add(reflection);
				waypoints.Add(target);
				this.ballController.Batted(start, waypoints, param);
			}
		}

		/// <summary>
		/// right rotates the direction by -degree about Y, otherwise +degree; the first raycast hit
		/// becomes the bounce point, and with no hit target is returned, so both waypoints equal
		/// target.
		/// </summary>
		private Vector3 GetReflectionPosition(Vector3 start, Vector3 target, bool right, float degree)
		{
			Vector3 dir = (target - start).normalized;
			dir = right == true ? Quaternion.Euler(0f, -degree, 0f) * dir : Quaternion.Euler(0f, degree, 0f) * dir;
			RaycastHit hit;
			if(Physics.Raycast(start, dir, out hit))
			{
				return hit.point;
			}
			return target;
		}
	}
}
