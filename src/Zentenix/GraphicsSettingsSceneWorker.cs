/*
 * Loads the graphics settings UI prefab, places a copy in the scene, and hands it to a
 * GraphicsSettingsSceneManager. The worker then drives that manager every frame and disposes of it
 * on destroy. The manager field stays null until the Start coroutine finishes loading. When the
 * manager raises onBackToMain, the worker ends the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
/// <summary>
/// 描画設定シーン処理
/// </summary>
public class GraphicsSettingsSceneWorker : SceneWorker {
	/// <summary>
	/// シーン管理
	/// </summary>
	GraphicsSettingsSceneManager graphicsSettingsSceneManager;

	///	<summary>
	/// Constructor.
	/// </summary>
	public GraphicsSettingsSceneWorker() {}

	/// <summary>
	/// Start.
	/// </summary>
	IEnumerator Start() {
		//----------------------------------------------------------
		// Load UI resources.
		//----------------------------------------------------------
		var loader = AssetLoader.Create();
		yield return loader.LoadAsync<GameObject>( AssetLoader.Type.GraphicsSettings, "UI_Root_GraphicsSettings" );
		GameObject graphicsSettingsUiRoot = loader.GetAsset<GameObject>();
		GameObject graphicsSettingsScene = (GameObject)UnityEngine.Object.Instantiate( graphicsSettingsUiRoot );
		// Unloading comes only after Instantiate has made the scene copy, so the loaded prefab is
		// no longer needed.
		loader.UnLoadAll();

		Root = graphicsSettingsScene.GetComponent<UIRoot>();

		graphicsSettingsSceneManager = new GraphicsSettingsSceneManager(Root.gameObject);
		graphicsSettingsSceneManager.onBackToMain += OnBackToMain;
		// The handler is attached first, so closing the window always reaches OnBackToMain.
		graphicsSettingsSceneManager.Start();
	}

	/// <summary>
	/// Releases all resources used by the <see cref="GraphicsSettingsSceneWorker"/> object.
	/// </summary>
	public override void OnDestroy() {
		//----------------------------------------------------------
		// シーン終了処理
		//----------------------------------------------------------
		// シーン管理解放
		if( graphicsSettingsSceneManager != null ) {
			AppUIControl.ExecuteDispose( graphicsSettingsSceneManager );
			graphicsSettingsSceneManager = null;
		}
		base.OnDestroy();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update() {
		// The field is null while Start is still loading and after OnDestroy, so frames in those
		// gaps do nothing.
		if( graphicsSettingsSceneManager != null ) {
			AppUIControl.ExecuteFrameUpdate(graphicsSettingsSceneManager, Time.deltaTime);
		}
	}

	/// <summary>
	/// Subscribed in Start to the manager's onBackToMain, so closing the settings window ends this
	/// scene.
	/// </summary>
	public void OnBackToMain(object sender, object args) {
		TerminateScene();
	}
}
}
