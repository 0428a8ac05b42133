/*
 * Controls the camera blur Animation. It is stopped at start and whenever the right mouse button
 * goes down, and onClickBlurAnimation resets iterations to 0 and plays the "Camerablur" clip.
 */
using UnityEngine;

namespace Zentenix
{
	public class BlurEffectTest : MonoBehaviour
	{
		public int DefaultiIerations;

		public float iterations;

		private void Start()
		{
			iterations = 0f;
			base.GetComponent<Animation>().Stop();
		}

		private void Update()
		{
			if (Input.GetMouseButtonDown(1))
			{
				base.GetComponent<Animation>().Stop();
			}
			if (base.GetComponent<Animation>().IsPlaying("Camerablur"))
			{
			}
		}

		public void onClickBlur()
		{
		}

		public void onClickBlurAnimation()
		{
			iterations = 0f;
			base.GetComponent<Animation>().Play("Camerablur");
		}
	}
}
