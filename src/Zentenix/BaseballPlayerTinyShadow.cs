/*
 * Places a small shadow mesh under a player and hides it when the player is inactive or parked
 * high above the field. IsUpdating applies the activeListener check and then the height check.
 * LateUpdate moves the shadow only when IsUpdating returns true.
 */
using UnityEngine;
using Zentenix.Baseball;


namespace Zentenix
{
	public class BaseballPlayerTinyShadow : MonoBehaviour
	{
		/// <summary>
		/// A target at or above this height counts as parked, so its shadow is hidden.
		/// </summary>
		private const float STANDBY_POS_Y = 1000.0f;

		private GameObject targetObj;

		private BaseballBehavior targetBehavior;

		private MeshRenderer meshRenderer;



		void Awake()
		{
			meshRenderer = GetComponent<MeshRenderer>();
		}



		void Start()
		{

		}



		void LateUpdate()
		{
			if (IsUpdating() == false)
				return;

			if (targetObj != null)
			{
				if (targetBehavior.role == ConstBaseballScene.Role.ManagerHome ||
					targetBehavior.role == ConstBaseballScene.Role.ManagerVisitor)
				{
					// Managers use their root position as is, rather than the spine position
					// flattened to the ground.
					transform.position = targetBehavior.transform.position;
				}
				else
				{
					Vector3 objPos = targetObj.transform.position;
					transform.position = new Vector3(objPos.x, 0, objPos.z);
				}
			}
		}



		private bool IsUpdating()
		{
			bool isUpdating = false;

			if (targetBehavior != null)
			{
				if (targetBehavior.activeListener == true)
				{
					if (meshRenderer != null && !meshRenderer.enabled)
						meshRenderer.enabled = true;

					isUpdating = true;
				}
				else
				{
					if (meshRenderer != null && meshRenderer.enabled)
						meshRenderer.enabled = false;

					isUpdating = false;
				}
			}

			// This check overrides the first one: with activeListener true but y at 1000, the
			// renderer is turned off and false is returned; with activeListener false but y at 0,
			// it is turned back on.
			if (targetBehavior != null)
			{
				if (targetBehavior.transform.position.y < STANDBY_POS_Y)
				{
					if (meshRenderer != null && !meshRenderer.enabled)
						meshRenderer.enabled = true;

					isUpdating = true;
				}
				else
				{
					if (meshRenderer != null && meshRenderer.enabled)
						meshRenderer.enabled = false;

					isUpdating = false;
				}
			}

			return isUpdating;
		}



		private void SetTarget(BaseballBehavior target)
		{
			targetBehavior = target;
			SetProperty(targetBehavior.gameObject);

		}



		private void SetProperty(GameObject target)
		{
			targetObj = null;

			if (target != null)
				targetObj = target.FindChild("Character_Spine", true);
		}
	}
}
