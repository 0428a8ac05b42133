/*
 * Keeps one camera active per layer when several NGUI cameras exist. A camera's layer is the
 * layerNo of its UICameraUnion, or else its GameObject layer; a camera without the component
 * counts as priority 0. On enable, the first other camera on the same layer is compared: the
 * higher Priority stays active and the loser's GameObject is deactivated and stored in the static
 * disableList. On disable, the highest-priority other camera on that layer is reactivated.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
	//NGUI別カメラ同時現実の場合GUIの反応がおかしくなるのでそれの回避
	// 優先度の設定でUI反応カメラの切り分け可能
	public class UICameraUnion : MonoBehaviourExtends
	{
		public int Priority = 0;
		private static List<Camera> disableList = new List<Camera>();

		/// <summary>
		/// Captured once in Awake, so layer changes made later do not affect the comparisons.
		/// </summary>
		public int layerNo{ get; private set; }
		public override void Awake(){
			base.Awake();
			layerNo = this.gameObject.layer;
		}
		void Start () {}
		void Update () {}

		void OnDestroy(){
			Camera camera = GetComponent<Camera>();
			if( camera != null ){
				disableList.Remove(camera);
			}
		}

		void OnEnable () 
		{
			Camera unionCamera = GetComponent<Camera>();
			if( unionCamera == null ){
				return;
			}
			 
			List<Camera> cameraList = new List<Camera>( Camera.allCameras );

			foreach( Camera camera in cameraList ){

				int targetLayer = this.GetTargetCameraLayer(camera);
				if( unionCamera != camera && targetLayer == this.layerNo )
				{
					// On equal priority this camera loses and deactivates itself.
					if( this.Priority > this.GetTargetPriority(camera) ){
						disableList.Add( camera );
						camera.gameObject.SetActive(false);
					}
					else {
						disableList.Add( unionCamera );
						this.gameObject.SetActive(false);
					}
					return;
				}
			}
		}
		void OnDisable () 
		{
			Camera disableCamera = GetComponent<Camera>();
			if( disableCamera == null ){
				return;
			}

			Camera maxPriorityCamera = null;
			// A camera with priority at or below -10000 is never chosen.
			int maxPriority = -10000;

			List<Camera> cameraList = new List<Camera>( Camera.allCameras );
			// Camera.allCameras lists only enabled cameras, so deactivated ones are added back
			// from disableList to be candidates.
			cameraList.AddRange( disableList );

			foreach( Camera camera in cameraList ){

				if(!camera){
					continue;
				}

				int targetLayer = this.GetTargetCameraLayer(camera);
				if( disableCamera != camera && !!camera.gameObject && targetLayer == this.layerNo )
				{
					int priority = this.GetTargetPriority(camera);
					if( priority > maxPriority )
					{
						maxPriorityCamera = camera;
						maxPriority = priority;
					}
				}
			}

			if( maxPriorityCamera != null ){
				maxPriorityCamera.gameObject.SetActive(true);
			}
		}

		private int GetTargetPriority( Camera targetCamera){

			int returnPriority = 0;
			UICameraUnion union = targetCamera.GetComponent<UICameraUnion>();
			if( union != null ){
				returnPriority = union.Priority;
			}
			return returnPriority;
		}

		private int GetTargetCameraLayer( Camera targetCamera){

			UICameraUnion union = targetCamera.GetComponent<UICameraUnion>();
			return union != null ? union.layerNo : targetCamera.gameObject.layer;
		}
	}
}
