/*
 * Keeps the list of UI scenes, drives each one every frame through ExecuteFrameUpdate, and
 * disposes them one at a time or all at once. Removing a single scene also schedules, on the
 * application core's coroutine runner, an end-of-frame garbage collection and unused-asset unload.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Zentenix
{
/// <summary>
/// UI用の処理を扱うクラス
/// </summary>
public class AppUISystem
{
	// シーンリスト
	private List<AppUIScene> m_sceneList = new List<AppUIScene>();

	public AppUISystem()
	{

	}

	/// <summary>
	/// 解放
	/// </summary>
	public void Dispose()
	{
        // シーンを破棄するときは AppUISystem.RemoveAllScenes() 関数にすべて委譲する。

	}

	/// <summary>
	/// 更新
	/// </summary>
	public void ExecuteFrameUpdate(float elapsedTime)
	{
		// UISceneの更新
		ExecuteUIScene(elapsedTime);
	}

	/// <summary>
	/// シーンの追加
	/// </summary>
	public void AddUIScene(AppUIScene scene)
	{
		this.m_sceneList.Add(scene);
	}

	/// <summary>
	/// シーンの削除
	/// 
	/// sceneObject 削除対象のオブジェクト
	/// </summary>
	public void RemoveUIScene(AppUIScene scene)
	{
		// Searches by reference. If the scene is absent, index ends at Count and nothing is
		// disposed, but the unload below is still scheduled.
		int index = 0;
		for (index = 0; index < this.m_sceneList.Count; index++)
		{
			if (this.m_sceneList[index] == scene)
			{
				break;
			}
		}

		if (index < this.m_sceneList.Count)
        {
            AppUIControl.ExecuteDispose(this.m_sceneList[index]);
            	this.m_sceneList.RemoveAt(index);
        }

		ApplicationCore.Instance.StopCoroutine( CoUnloadAppUISystemAssets()) ;
		ApplicationCore.Instance.StartCoroutine( CoUnloadAppUISystemAssets()) ;
	}

	/// <summary>
	/// シーンの取得
	/// </summary>
	public T GetUIScene<T>() where T:AppUIScene
	{
		foreach (AppUIScene scene in this.m_sceneList)
		{
			if (scene is T)
			{
				return (T)scene;
			}
		}
		return null;
	}

	/// <summary>
	/// UIシーンの更新
	/// </summary>
	private void ExecuteUIScene(float elapsedTime)
	{
		for (int index = 0; index < this.m_sceneList.Count; index++)
		{
            // Null entries are skipped.
            if (this.m_sceneList[index] != null) {
            	this.m_sceneList[index].ExecuteSystem(elapsedTime);
            }
		}
	}

    // Unloadを複数回呼び出さないように終わったらフレーム終了かすみに回収する
    IEnumerator CoUnloadAppUISystemAssets()
    {
        // Waiting for the end of the frame lets the collection and unload follow that frame's
        // work.
        yield return new WaitForEndOfFrame();

        // Unload直前に GC.Collect()を走らせることでメモリ確保負荷を軽減
        System.GC.Collect();
        yield return(Resources.UnloadUnusedAssets());
    }

    // シーンをクリアして再構築するときはこの関数をコールする
    public static void RemoveAllScenes()
    {
        AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
        // Does nothing when the core has no UI system.
        if(appUISystem != null) {
            appUISystem.InternalRemoveAllScenes();
        }
    }
    // 全てのUIシーンを破棄する。
    private void InternalRemoveAllScenes()
    {
        // Each scene is disposed through AppUIControl.ExecuteDispose before the list is cleared;
        // unlike RemoveUIScene, no asset unload is scheduled.
        for (int index = 0; index < this.m_sceneList.Count; index++)
        {
            AppUIControl.ExecuteDispose((this.m_sceneList[index]));
        }
        this.m_sceneList.Clear();
    }
}

/// <summary>
/// ダイアログ専用シーン
/// </summary>
public class AppUISystemDialog : AppUIDialog
{
	public AppUISystemDialog(AppUIControl parent, GameObject go) : base(parent, go)
	{
	}
}
}
