using UnityEngine;

namespace Zentenix
{
	public class BaseballBenchAnimator : MonoBehaviour
	{
		[SerializeField]
		private int animationType = 0;

		// Use this for initialization
		void Start()
		{
			// GetComponent returns null when this object has no Animator, so the bench action is
			// simply not started.
			var animator = this.GetComponent<Animator>();
			if (animator != null) {
				// The ActionType integer is set before the Action trigger so the transition it
				// fires already sees the chosen type.
				animator.SetInteger("ActionType", this.animationType);
				animator.SetTrigger("Action");
			}
		}
	
		// Update is called once per frame
		void Update()
		{
		}

	}
}
