/*
 * Aims four projectors away from four tagged lights toward a player, so each projector points the
 * way that light would cast the player's shadow. Start requires exactly four objects tagged
 * "Projector Light" and otherwise deactivates every projector. LateUpdate first lets IsUpdating
 * sync projector activity with the target's activeListener flag. It then turns projector i to face
 * horizontally from light i toward the target and places this object at the target's ground
 * position raised by height.
 */
using UnityEngine;


namespace Zentenix
{
	public class BaseballPlayerProjector4 : MonoBehaviour
	{
		/// <summary>
		/// プロジェクター
		/// </summary>
		[SerializeField]
		private GameObject[] projector;
		
		/// <summary>
		/// プロジェクターの高さ
		/// </summary>
		[SerializeField]
		private float height;
		
		/// <summary>
		/// ライト
		/// </summary>
		private GameObject[] lightObject;
		
		/// <summary>
		/// 初期化に成功したかどうか
		/// </summary>
		private bool	initializeSuccess	= false;

		private GameObject targetObj;

		private BaseballBehavior targetBehavior;



		void Start()
		{
			lightObject = GameObject.FindGameObjectsWithTag("Projector Light");
			// LateUpdate indexes lights and projectors 0 to 3, so the projector array is paired
			// with the found lights by index.
			if(lightObject.Length != 4)
			{
				Debug.LogError("not found projector light.");
				initializeSuccess = false;
			}else{
				initializeSuccess = true;
			}
			
			if(initializeSuccess == false)
			{
				foreach(GameObject p in projector)
				{
					p.gameObject.SetActive(false);
				}
			}
			
		}
		
		void LateUpdate()
		{
			if (IsUpdating() == false)
				return;

			if(targetObj != null && initializeSuccess){
			
				Vector3 pos = targetObj.transform.position;
				for(int i = 0; i < 4; i++)
				{
					Transform light = lightObject[i].transform;
					Vector3 dir = (pos - light.position).normalized;
					// Only yaw is kept: a light at (0, 10, 0) and a target at (5, 0, 0) give
					// (0.45, 0, 0), which faces +x.
					dir.y = 0;
					projector[i].transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
				}
				
				transform.position = new Vector3(pos.x, 0, pos.z) + Vector3.up * height;
				
			}
		}



		private bool IsUpdating()
		{
			if (targetBehavior != null)
			{
				if (targetBehavior.activeListener == true)
				{
					for (int i = 0; i < projector.Length; i++)
					{
						if (!projector[i].activeSelf)
							projector[i].SetActive(true);
					}

					return true;
				}
				else
				{
					for (int i = 0; i < projector.Length; i++)
					{
						if (projector[i].activeSelf)
							projector[i].SetActive(false);
					}

					return false;
				}
			}

			// Without a target this still returns true, but LateUpdate then does nothing because
			// targetObj is null.
			return true;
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
			{
				if (BaseballPlatform.IsMobile)
					targetObj = target.FindChild("Character_Spine", true);
				else
					targetObj = target.FindChild("Uniform", true);
			}
		}
	}
}
