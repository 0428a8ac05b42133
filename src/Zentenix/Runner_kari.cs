/*
 * Moves this object from first base through second and third to home, each point raised 1 unit,
 * spending 5 seconds of game time on each leg.
 */
using UnityEngine;

namespace Zentenix
{
	public class Runner_kari : MonoBehaviour
	{
		private int index;
		private float time;
		private Vector3 Speed;

		private Vector3[] PositionArray = new Vector3[4];
		
		// Use this for initialization
		public void Start ()
		{
			// Without an engine instance the positions stay zero vectors and Speed stays zero, so
			// Update holds the object at the origin.
			if (BaseballPlaybackEngine.Instance != null) {
				this.index = 0;
				
				var locations = BaseballPlaybackEngine.Instance.locations;
                Vector3 up = Vector3.up * 1f;
				PositionArray[0] = locations[Baseball.ConstBaseballScene.Area.FirstBase].position + up;
				PositionArray[1] = locations[Baseball.ConstBaseballScene.Area.SecondBase].position + up;
				PositionArray[2] = locations[Baseball.ConstBaseballScene.Area.ThirdBase].position + up;
				PositionArray[3] = locations[Baseball.ConstBaseballScene.Area.Home].position + up;
				
				// Dividing the leg by 5 makes Speed * time reach the next base when time hits 5.
				this.Speed = (this.PositionArray[this.index + 1] - this.PositionArray[this.index]) / 5.0f;
				this.transform.position = this.PositionArray[this.index];
				this.time = 0.0f;
			}
		}
		
		// Update is called once per frame
		void Update ()
		{
			transform.position = PositionArray[index] + Speed * time;
			time += Time.deltaTime;
			if (time >= 5.0f) {
				time = 0.0f;
				if (index < 2) {
					index++;
					this.Speed = (this.PositionArray[this.index + 1] - this.PositionArray[this.index]) / 5.0f;
					this.transform.position = this.PositionArray[this.index];
				} else {
					// On the last leg (index 2) time is pinned at 5, so every later frame places
					// the object at PositionArray[2] + Speed * 5, which is home.
					time = 5;
				}
			}
			
		}
	}
}
