using System;
using System.Collections;
using UnityEngine;
using Zentenix;

/// <summary>
/// AssetBundleManagerが進める読み込み操作の基底クラス.
/// AssetBundleManager.Update calls Update() every frame until it returns false; a coroutine
/// that yields the operation waits until IsDone() is true.
/// </summary>
public abstract class AssetBundleLoadOperation : IEnumerator
{
	public object Current
	{
		get { return null; }
	}

	public bool MoveNext()
	{
		return !IsDone();
	}

	public void Reset()
	{
	}

	/// <summary>
	/// 更新処理.
	/// </summary>
	/// <returns> 処理がまだあるならばtrueを返す. </returns>
	public abstract bool Update();

	/// <summary>
	/// 終了判定.
	/// </summary>
	public abstract bool IsDone();

	/// <summary>
	/// The download error of the bundle ("code:text"), or null when there is none.
	/// </summary>
	public virtual string DownloadingError()
	{
		return null;
	}

	/// <summary>
	/// The engine's operation behind this one (for its progress), or null when there is none.
	/// </summary>
	public virtual AsyncOperation GetAsyncOperation()
	{
		return null;
	}
}

/// <summary>
/// AssetBundleをダウンロードしてから、その中のアセットを読み込む操作.
/// </summary>
public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
{
	protected string m_AssetBundleName;
	protected string m_AssetName;
	protected string m_DownloadingError;
	protected Type m_Type;
	protected AssetBundleRequest m_Request = null;

	public AssetBundleLoadAssetOperationFull(string bundleName, string assetName, Type type)
	{
		m_AssetBundleName = bundleName;
		m_AssetName = assetName;
		m_Type = type;
	}

	/// <summary>
	/// The asset once the request has finished, otherwise null.
	/// </summary>
	public override T GetAsset<T>()
	{
		if (m_Request != null && m_Request.isDone)
		{
			return m_Request.asset as T;
		}
		return null;
	}

	/// <summary>
	/// Waits for the bundle, then starts the asset request. False once the request is started or
	/// the download has failed.
	/// </summary>
	public override bool Update()
	{
		if (m_Request != null || m_DownloadingError != null)
		{
			return false;
		}

		LoadedAssetBundle bundle = MonoBehaviourSingleton<AssetBundleManager>.Instance.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
		if (m_DownloadingError != null)
		{
			return false;
		}
		if (bundle == null)
		{
			return true;
		}
		if (bundle.m_AssetBundle == null)
		{
			// The download finished but gave no bundle.
			m_DownloadingError = AssetBundleManager.DownloadingErrorMainAssetEmpty;
			return false;
		}

		m_Request = bundle.m_AssetBundle.LoadAssetAsync(m_AssetName, m_Type);
		return false;
	}

	public override bool IsDone()
	{
		if (m_Request == null && m_DownloadingError != null)
		{
			return true;
		}
		return m_Request != null && m_Request.isDone;
	}

	public override string DownloadingError()
	{
		return m_DownloadingError;
	}
}

/// <summary>
/// AssetBundleをダウンロードしてから、その中のシーンを読み込む操作.
/// </summary>
public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
{
	protected string m_AssetBundleName;
	protected string m_LevelName;
	protected bool m_IsAdditive;
	protected string m_DownloadingError;
	protected AsyncOperation m_Request;

	public AssetBundleLoadLevelOperation(string assetbundleName, string levelName, bool isAdditive)
	{
		m_AssetBundleName = assetbundleName;
		m_LevelName = levelName;
		m_IsAdditive = isAdditive;
	}

	/// <summary>
	/// Waits for the bundle, then starts the scene load. False once the load is started or the
	/// download has failed.
	/// </summary>
	public override bool Update()
	{
		if (m_Request != null || m_DownloadingError != null)
		{
			return false;
		}

		LoadedAssetBundle bundle = MonoBehaviourSingleton<AssetBundleManager>.Instance.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
		if (m_DownloadingError != null)
		{
			return false;
		}
		if (bundle == null)
		{
			return true;
		}

		m_Request = m_IsAdditive ? Application.LoadLevelAdditiveAsync(m_LevelName) : Application.LoadLevelAsync(m_LevelName);
		return false;
	}

	public override bool IsDone()
	{
		if (m_Request == null && m_DownloadingError != null)
		{
			return true;
		}
		return m_Request != null && m_Request.isDone;
	}

	public override AsyncOperation GetAsyncOperation()
	{
		return m_Request;
	}

	public override string DownloadingError()
	{
		return m_DownloadingError;
	}
}
