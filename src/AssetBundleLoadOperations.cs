using UnityEngine;

/// <summary>
/// レベル読み込みの模擬を行うクラス.
/// </summary>
public class AssetBundleLoadLevelSimulationOperation : AssetBundleLoadOperation
{
	public AssetBundleLoadLevelSimulationOperation()
	{
	}

	public override bool Update()
	{
		// False: no further work is pending.
		return false;
	}

	public override bool IsDone()
	{
		return true;
	}
}

/// <summary>
/// assetbundleをLoadするための操作を表現する基底クラス.
/// </summary>
public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation {
	public abstract T GetAsset<T>() where T : UnityEngine.Object;
}


/// <summary>
/// Loadの模擬を行うクラス.
/// </summary>
public class AssetBundleLoadAssetOperationSimulation : AssetBundleLoadAssetOperation
{
	Object m_SimulatedObject;

	public AssetBundleLoadAssetOperationSimulation( Object simulatedObject )
	{
		m_SimulatedObject = simulatedObject;
	}

	/// <summary>
	/// 更新処理.
	/// </summary>
	/// <returns> 処理がまだあるならばtrueを返す. </returns>
	public override bool Update()
	{
		// Nothing to wait for; the object was provided up front.
		return false;
	}
	/// <summary>
	/// 終了判定.
	/// </summary>
	public override bool IsDone()
	{
		return true;
	}

	/// <summary>
	/// アセットを取得する.
	/// </summary>
	public override T GetAsset<T>()
	{
		// Returns null when the stored object is not of type T.
		return m_SimulatedObject as T;
	}
}

/// <summary>
/// マニフェスト.
/// </summary>
public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
{
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public AssetBundleLoadManifestOperation(string bundleName, string assetName, System.Type type) : base(bundleName, assetName, type)
	{

	}

	/// <summary>
	/// 更新処理.
	/// </summary>
	/// <returns> 処理がまだあるならばtrueを返す. </returns>
	public override bool Update()
	{
		//親クラスのものを呼び出します.
		base.Update();

		//ロードが完了したら、Manifestをセットする.
		if (m_Request != null && m_Request.isDone)
		{
			// Runs once the request has finished, publishing the manifest to the
			// AssetBundleManager.
			Zentenix.MonoBehaviourSingleton<AssetBundleManager>.Instance.AssetBundleManifestObject = GetAsset<AssetBundleManifest>();

			return false;
		}

		// True while the manifest request is still loading.
		return true;
	}
}

/// <summary>
/// LoadしたAssetBundleを管理するクラス.
/// </summary>
public class LoadedAssetBundle
{
	/// <summary>
	/// AssetBundle.
	/// </summary>
	public AssetBundle m_AssetBundle;

	/// <summary>
	/// 参照カウント.
	/// </summary>
	public int m_ReferencedCount;

	public LoadedAssetBundle(AssetBundle assetBundle)
	{
		m_AssetBundle = assetBundle;
		// Starts at 1 because the load itself counts as the first reference.
		m_ReferencedCount = 1;
	}
}
