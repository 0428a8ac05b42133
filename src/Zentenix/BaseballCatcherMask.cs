/*
 * Catcher mask prop that stays parked high above the field until Cast throws it: Cast places it,
 * makes its Rigidbody non-kinematic and stores a force and torque, and the next FixedUpdate
 * applies them once. Reset makes the body kinematic and parks it again. Start registers the object
 * under the CatcherMask role and then calls Reset; until Start has fetched the Rigidbody, Cast and
 * Reset have no effect.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix {
	/// <summary>
	/// BaseballCatcherMask :CatcherMaskオブジェクトのマスターEditor:。
	/// </summary>
	public class BaseballCatcherMask : MonoBehaviour 
	{
		private MeshRenderer maskRenderer;
		private Rigidbody    maskRigidBody;	
		/// <summary>
		/// Set by Cast and cleared after one FixedUpdate, so force and torque are applied once per
		/// Cast and not on every physics step.
		/// </summary>
		private bool         isApply;
		private Vector3      castForce;
		private Vector3      castTorque;
		
		//--初期化-----------------------------------------
		void Start () {
			maskRenderer  = GetComponent<MeshRenderer>();
			maskRigidBody = GetComponent<Rigidbody>();			
			
			if (BaseballObjectRepository.Instance != null)
			{
				BaseballObjectRepository.Instance.Register(ConstBaseballScene.Role.CatcherMask, this.gameObject);		
			}
			Reset();
		}
		
		void Update () 
		{
		}
		
		void FixedUpdate() 
		{
			if (this.isApply)
			{
				maskRigidBody.AddForce(this.castForce);
				maskRigidBody.AddTorque(this.castTorque);
				
				isApply = false;
			}	
		}
		
		
		//-----------------
		public void Setup(ProceduralMaterial material)
		{
			if (maskRenderer != null)
			{
				maskRenderer.sharedMaterial = material;
			}
		}

		//-----------------
		public void Cast(Vector3 position, Quaternion rotation, Vector3 force, Vector3 torque)
		{
			if (maskRigidBody != null)
			{
				this.transform.position = position;
				this.transform.rotation = rotation;
				maskRigidBody.isKinematic = false;
				this.castForce  = force;
				this.castTorque = torque;
				isApply = true;
			}
		}
		
		//-----------------
		public void Reset()
		{
			if (maskRigidBody != null)
			{
				isApply = false;
				maskRigidBody.isKinematic = true;	
				this.transform.position = new Vector3(0, 10000, 0);
				this.transform.rotation = Quaternion.identity;
			}
		}		
	}
}
