/*
 * Keeps ground projectors tracking a player model each frame. SetTarget stores the player's
 * BaseballBehavior, and SetProperty looks up the body parts to follow. LateUpdate then calls
 * IsUpdating, which shows or hides the projectors to match the target's activeListener flag, and
 * moves them only when that returns true. In dual mode the separate right and left projector
 * objects each sit above a toe bone; otherwise this object itself follows a body part flattened to
 * the ground.
 */
using UnityEngine;


namespace Zentenix
{
	public class BaseballPlayerProjector : MonoBehaviour
	{
		[SerializeField]
		private bool dualProjector = false;
		
		[SerializeField]
		private GameObject rightProjector;

		[SerializeField]
		private GameObject leftProjector;

		private Projector mainProjector;

		private GameObject rightToeBase;

		private GameObject leftToeBase;

		private GameObject targetObj;

		private BaseballBehavior targetBehavior;

		/// <summary>
		/// Added to every followed position, so projectors sit one unit above the toe bone or one
		/// unit above ground level.
		/// </summary>
		private Vector3 offset = Vector3.up * 1f;



		void Awake()
		{
			mainProjector = GetComponent<Projector>();
		}



		void Start()
		{
		}



		void LateUpdate()
		{
			// This runs before positioning each frame because it also switches projector
			// visibility on or off.
			if (!IsUpdating())
				return;

			if (dualProjector)
			{
				if (rightProjector != null && rightToeBase != null)
					rightProjector.transform.position = rightToeBase.transform.position + offset;

				if (leftProjector != null && leftToeBase != null)
					leftProjector.transform.position = leftToeBase.transform.position + offset;
			}
			else
			{
				if (targetObj != null)
				{
					Vector3 objPos = targetObj.transform.position;
					// Height is dropped before the offset is added, e.g. a target at (3, 1.2, -5)
					// puts the projector at (3, 1, -5).
					transform.position = new Vector3(objPos.x, 0, objPos.z) + offset;
				}
			}
		}



		private bool IsUpdating()
		{
			if (targetBehavior != null)
			{
				if (targetBehavior.activeListener == true)
				{
					if (mainProjector != null && !mainProjector.enabled)
						mainProjector.enabled = true;

					if (rightProjector != null && !rightProjector.activeSelf)
						rightProjector.SetActive(true);

					if (leftProjector != null && !leftProjector.activeSelf)
						leftProjector.SetActive(true);

					return true;
				}
				else
				{
					if (mainProjector != null && mainProjector.enabled)
						mainProjector.enabled = false;

					if (rightProjector != null && rightProjector.activeSelf)
						rightProjector.SetActive(false);

					if (leftProjector != null && leftProjector.activeSelf)
						leftProjector.SetActive(false);

					return false;
				}
			}

			// With no target the current visibility is left untouched and nothing moves.
			return false;
		}



		private void SetTarget(BaseballBehavior target)
		{
			targetBehavior = target;
			SetProperty(targetBehavior.gameObject);

		}



		private void SetProperty(GameObject target)
		{
			// All three are cleared first, so a null target or the other mode leaves no stale
			// references behind.
			rightToeBase = null;
			leftToeBase = null;
			targetObj = null;

			if (dualProjector)
			{
				if (target != null)
				{
					rightToeBase = target.FindChild("Character_RightToeBase", true);
					leftToeBase = target.FindChild("Character_LeftToeBase", true);
				}
			}
			else
			{
				if (target != null)
				{
					// Mobile follows the spine bone, and other platforms follow the child named
					// Uniform.
					if (BaseballPlatform.IsMobile)
						targetObj = target.FindChild("Character_Spine", true);
					else
						targetObj = target.FindChild("Uniform", true);
				}
			}
		}
	}
}
