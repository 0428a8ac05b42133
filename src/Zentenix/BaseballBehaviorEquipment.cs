/*
 * Gives a piece of player equipment, handled as the bat during cleanup, physics behaviour that can
 * be detached and thrown. Toss calls Disconnect to unparent the object and make its Rigidbody
 * dynamic. It then queues a force that FixedUpdate applies once on the next physics step. The
 * component listens on the Player message layer while its GameObject is active. On TerminateProps,
 * a detached instance becomes the cached bat in the asset cache and is frozen at the standby
 * position.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix {
	public class BaseballBehaviorEquipment : MonoBehaviour, IBaseballMessageBehavior {
		/// <summary>
		/// Set by Toss and cleared after a single application, so each toss pushes the object
		/// exactly once.
		/// </summary>
		private bool isApplyForce;
		private Vector3 applyForce;

		//---------------------------------------------------------------
		void Start() {
			if(BaseballMessageManager.Instance != null) {
				BaseballMessageManager.Instance.Register(BaseballMessageManager.Layer.Player, this);
			} else {
				Debug.LogError("not found BaseballMessageManager.");
			}
			// Only Z-axis rotation is locked, so a tossed object can still spin around X and Y.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ;
		}

		//---------------------------------------------------------------
		void Update() {
		}

		//---------------------------------------------------------------
		void FixedUpdate() {
			if(this.isApplyForce) {
				// The force is applied inside FixedUpdate so it lands on a physics step rather
				// than a rendered frame.
				GetComponent<Rigidbody>().AddForce(applyForce);
				isApplyForce = false;
			}
		}

		//---------------------------------------------------------------
		void OnDestroy() {
			if(BaseballMessageManager.Instance != null) {
				BaseballMessageManager.Instance.Unregister(this);
			}
		}

		//---------------------------------------------------------------
		public bool activeListener { get { return this.gameObject.activeSelf; } }

		//---------------------------------------------------------------
		public void Disconnect() {
			transform.parent = null;
			if(GetComponent<Rigidbody>() != null) {
				GetComponent<Rigidbody>().isKinematic = false;
			}
		}

		//---------------------------------------------------------------
		public void Toss(Vector3 force) {
			Disconnect();
			this.isApplyForce = true;
			this.applyForce = force;
		}

		//---------------------------------------------------------------
		public void ReceiveEventMessage(BaseballEventMessage message) {
			// Only equipment that has been detached from its parent takes part in the cleanup.
			if(message.message == BaseballEventMessage.MessageType.TerminateProps && transform.parent == null) {
				// バットを片付ける処理
				if(BaseballPlaybackEngine.Instance.assetCache.BatInstance != null && BaseballPlaybackEngine.Instance.assetCache.BatInstance != this.gameObject) {
					GameObject.Destroy(BaseballPlaybackEngine.Instance.assetCache.BatInstance);
					BaseballPlaybackEngine.Instance.assetCache.BatInstance = null;
				}
				BaseballPlaybackEngine.Instance.assetCache.BatInstance = this.gameObject;
				// Kinematic mode and the cleared force keep a pending toss from moving the parked
				// object.
				GetComponent<Rigidbody>().isKinematic = true;
				this.isApplyForce = false;
				this.applyForce = Vector3.zero;
				transform.position = ConstBaseballScene.StandByPosition;
				transform.rotation = Quaternion.identity;
			}
		}
	}
}
