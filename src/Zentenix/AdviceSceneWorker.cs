/*
 * Builds the advice screen: loads the prefab through an AssetLoader, instantiates it hidden,
 * releases the loaded prefab and wraps the root in an AdviceSceneManager. Initialize then shows
 * the root and either reopens the manager with the cached server response, when the game id is
 * unchanged, or requests fresh analysis. Update and OnDestroy forward frame updates and disposal
 * to the manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtocolServiceDefine = Zentenix.ProtocolService.GetTeamPotentialCompareAnalysis;

namespace Zentenix
{
public class AdviceSceneWorker : SceneWorker
{
	AdviceSceneManager m_adviceSceneManager = null;

	//レスポンス.
	private ProtocolServiceDefine.Response m_Response = null;
	private long m_nGameId = -1;

	//------------------------------------------------------------
	//70.アドバイスシーン.
	//Start
	IEnumerator Start()
	{
		//================================================================================
		//アセット準備関連.

		//AssetLoaderを作る.
		AssetLoader loader = AssetLoader.Create();

		//プレハブ読み込み.
		yield return loader.LoadAsync<GameObject>(AssetLoader.Type.Advice, "ui_root_advice");

		//読み込んだプレハブを取得.
		GameObject scenePrefab = loader.GetAsset<GameObject>();

		//初期化.
		GameObject sceneRoot = GameObject.Instantiate<GameObject>(scenePrefab);
		// Kept hidden until Initialize has set up the UI.
		sceneRoot.SetActive(false);

		//使い終わったので破棄します.
		loader.UnLoad( AssetLoader.Type.Advice, "ui_root_advice" );

		//UIRootをとっておく.
		Root = sceneRoot.GetComponent<UIRoot>();

		//AdviceSceneManagerを作る.
		m_adviceSceneManager = new AdviceSceneManager(Root.gameObject);

		//初期化.
		Initialize();
}

	//終了時コールバック.
	public override void OnDestroy()
	{
		if( m_adviceSceneManager != null ) {
			Zentenix.AppUIControl.ExecuteDispose(m_adviceSceneManager);
			m_adviceSceneManager = null;
		}
		base.OnDestroy();
	}

	//毎フレーム呼び出し処理.
	public void Update()
	{
		float fDeltaTime = Time.deltaTime;

		if( m_adviceSceneManager != null )
		{
			Zentenix.AppUIControl.ExecuteFrameUpdate( m_adviceSceneManager, fDeltaTime );
		}
	}

//------------------------------------------------------------
//SceneWorker.

	//Adviceシーンワーカーを初期化.
	public void Initialize()
	{
		Root.gameObject.SetActive(true);
	
		//UI初期化.
		if( m_adviceSceneManager != null ) {
			m_adviceSceneManager.InitializeUI();
		}
		// A cached response is reused only for the same game id; a failed request leaves
		// m_Response null, so the next Initialize asks the server again.
		if( m_nGameId == ScoreBoardWorker.OpenGameId && m_Response != null) {
			// 前回と同じ試合.
			m_adviceSceneManager.requestOpen(m_Response);
		} else {
			// ゲームID保存.
			m_nGameId = ScoreBoardWorker.OpenGameId;
			m_Response = null;
			// チーム対比分析情報
			_requestGetTeamPotentialCompareAnalysis();
		}
	}

	// チーム対比分析情報.
	void _requestGetTeamPotentialCompareAnalysis()
	{
		ProtocolServiceDefine protocolServiceGetReport = new ProtocolServiceDefine();
	
		protocolServiceGetReport.request.gameId = m_nGameId;

		ProtocolManager.Request(protocolServiceGetReport, -1f);
		protocolServiceGetReport.onReceiveResponse += (s)=> {
			ProtocolServiceDefine.Response response = s.responseObject as ProtocolServiceDefine.Response;
			// On success the response is cached and handed to the manager; any other status shows
			// the error dialog and leaves nothing cached.
			if( response.status == (int)Zentenix.Define.ErrorCode.StatusCode.OK) {
				m_Response = response;
				m_adviceSceneManager.requestOpen(m_Response);
			} else {
				// エラー表示.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, null, false);
				m_Response = null;
			}
			return;
		};
	}
}
}
