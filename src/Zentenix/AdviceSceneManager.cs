using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// トレーニング アドバイスシーン
	/// </summary>
	/// <remarks>
	/// アドバイスシーンのマネージャークラスです
	/// </remarks>
	public class AdviceSceneManager : AppUIScene
	{
		private AdviceWindow m_AdviceWindow;
		private Phase m_nPhase;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="go">自パネル</param>
		public AdviceSceneManager(GameObject go) : base(go) { }

		/// <summary>
		/// UIの初期化
		/// </summary>
		/// <remarks>
		/// UI(ウィンドウ)の設置がすべてなので AdviceWindow を１つインスタンスするだけの
		/// 簡単なお仕事です
		/// </remarks>
		public void InitializeUI()
		{
			// ウィンドウの初期化
			if (m_AdviceWindow == null)
			{
				GameObject goNode;
				// The window is built once and only if the panel exists; otherwise requestOpen
				// drops every response.
				if ((goNode = GetPanelSetObject("Panel_Set_Advice")) != null)		// アドバイスウィンドウ
				{
					m_AdviceWindow = new AdviceWindow(this, goNode);

					m_AdviceWindow.onOpenStart += OnOpenStart;
					m_AdviceWindow.onClose += OnClose;
				}
			}
		}

		/// <summary>
		/// アドバイスウィンドウを開くよう支持
		/// </summary>
		public void requestOpen(ProtocolService.GetTeamPotentialCompareAnalysis.Response response)
		{
			if(m_AdviceWindow == null) { return; }

			// データセット
			m_AdviceWindow.setAnalysisParam(response);

			// データセット後準備完了状態なら開ける
			if (m_nPhase == Phase.None || m_nPhase == Phase.Idle)
			{
				// A request while Open only replaces the data, and one while Idle opens again with
				// it.
				m_nPhase = Phase.Open;
			}
		}

		/// <summary>
		/// ウィンドウを開き始めた時の処理
		/// </summary>
		/// <remarks>
		/// スキップを非表示にします
		/// </remarks>
		private void OnOpenStart(object sender, object args)
		{
			// Hidden here and shown again in OnClose, so both handlers must stay subscribed
			// together.
			MonoBehaviourSingleton<EventSkipHelper>.Instance.Hide();
		}

		/// <summary>
		/// ウィンドウを閉じた後始末
		/// </summary>
		/// <remarks>
		/// スキップを再表示します
		/// </remarks>
		private void OnClose(object sender, object args)
		{
			MonoBehaviourSingleton<EventSkipHelper>.Instance.Show();
		}

		/// <summary>
		/// マネージャー生存フェーズ
		/// </summary>
		private enum Phase
		{
			None = 0,	// ウィンドウを開いてもいいよ状態
			Open = 1,	// ウィンドウオープンリクエスト
			Idle = 2,	// ウィンドウ表示中
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		/// <param name="elapsedTime">経過時間</param>
		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);

			switch (m_nPhase)
			{
				case Phase.None:
					{
						// ウィンドウを開いてもいいよ状態
					}
					break;
				case Phase.Open:
					{
						// ウィンドウリクエスト
						if (m_AdviceWindow != null)
						{
							// The open happens on the next Update after the request, once the data
							// is set.
							m_AdviceWindow.requestOpen();
							m_nPhase = Phase.Idle;      // ウィンドウ表示中
						}
					}
					break;
				case Phase.Idle:
					{
						// ウィンドウ表示中
					}
					break;
			}
		}
	}
}
