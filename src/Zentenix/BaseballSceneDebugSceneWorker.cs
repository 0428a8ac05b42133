using UnityEngine;

namespace Zentenix
{
	public class BaseballSceneDebugSceneWorker : SceneWorker {
		
		public BaseballSceneDebugManager sceneManager;

		// Use this for initialization
		void Start () {
			// The UI root is kept inactive while it is re-parented and the manager is built, and
			// is activated only afterwards.
			GameObject uiRootObj = UnityExtention.FindChild( this.gameObject, "UI_Root_BaseballSceneDebug", true );

			uiRootObj.SetActive(false);

			Root = uiRootObj.GetComponent<UIRoot> ();

			if (this.gameObject.transform.parent != null) {
				UIRoot root = uiRootObj.GetComponent<UIRoot>();
			}

			uiRootObj.transform.parent = this.transform;
			

			// Built from Root, so the UIRoot component must exist on the found object.
			sceneManager = new BaseballSceneDebugManager (Root.gameObject);
			
			uiRootObj.SetActive(true);
			
		}
		
		// Update is called once per frame
		void Update () {
			sceneManager.Update ();
		}
	}
}
