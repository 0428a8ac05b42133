/*
 * Drives the information scene as a coroutine. It waits until ApplicationCore reports its data
 * ready, then loads and instantiates the UI root prefab and parents it under this object. It then
 * builds an InformationSceneManager on that root and opens its window. The root stays inactive
 * until the manager exists. Each frame forwards delta time to the manager, destroying the worker
 * disposes it, and the manager's onBackToMain ends the scene.
 */
using System.Collections;
using UnityEngine;
using Zentenix;

namespace Zentenix
{
	public class InformationSceneWorker : SceneWorker
	{
		InformationSceneManager m_InformationSceneManager = null;
		
		IEnumerator	Start ()
		{
			while (!ApplicationCore.dataReady)
			{
				yield return null;
			}

			var loader	= AssetLoader.Create ();
			yield return loader.LoadAsync<GameObject> (AssetLoader.Type.Information, "UI_Root_Information");
			var rootPrefab = loader.GetAsset<GameObject> ();
			var rootObject = Object.Instantiate<GameObject> (rootPrefab);
			rootObject.SetActive (false);
			// The prefab asset is released right after instantiation; only the instantiated copy
			// is used from here on.
			loader.UnLoad(AssetLoader.Type.Information,"UI_Root_Information");

			Root = rootObject.GetComponent<UIRoot> ();
			
			if (gameObject.transform.parent != null)
			{
	            rootObject.GetComponent<UIRoot>();
			}
			rootObject.transform.parent = transform;

	        m_InformationSceneManager = new InformationSceneManager(Root.gameObject);
	        m_InformationSceneManager.onBackToMain += OnBackToMain;
	        
	        rootObject.SetActive (true);

	        m_InformationSceneManager.Start();
	    }
	    //終了処理
	    public override void OnDestroy()
		{        
	        if (m_InformationSceneManager != null)
	        {
	            AppUIControl.ExecuteDispose(m_InformationSceneManager);
	        }

			base.OnDestroy ();
		}

		void	Update ()
		{
			var frameTime = Time.deltaTime;
	        // uiが存在しない状況でProtocol回ってくるケースも考えられるので、UIManager内でnull際い
	        if (m_InformationSceneManager != null)
	        {
	            AppUIControl.ExecuteFrameUpdate(m_InformationSceneManager, frameTime);
	        }
	    }

		public void OnBackToMain(object sender, object args)
		{
			TerminateScene();
		}
	}
}
